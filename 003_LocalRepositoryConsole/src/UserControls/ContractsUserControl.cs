/*
 * Form view control that lists the repository's contracts in an upper grid and, in tabs below, the
 * operations and endpoints of the selected one, plus a generated-types tab that exists only after
 * a successful compile. LoadContracts fills the grid sorted by name and selects the first row. A
 * mouse click selects a row, reloads the lower tabs only when the contract changes, and raises
 * selection events for the hosting view. The selected row's Id cell, a Guid kept as a string, is
 * the shared key that delete, endpoint listing and compile read through SelectedContract.
 * Initialize must be called before loading, since the repository is reached through the view's
 * snap-in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;
using System.Xml.Schema;
using Microsoft.ManagementConsole;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Lists the repository contracts. For the selected contract it shows its operations, its
    /// endpoints and, after a compile, the generated CLR types.
    /// </summary>
    public class ContractsUserControl : UserControl, IFormViewControl
    {
        #region Private
        private IContainer components = null;
        private FormView view = null;
        private SplitContainer splitContainer1;
        private DataGridView dataGridViewContracts;
        private TabControl tabControlContract;
        private TabPage tabPageOperations;
        private TabPage tabPageEndpoints;
        private TabPage tabPageGeneratedTypes;
        private OperationsUserControl operationsUserControl1;
        private DataGridView dataGridViewEndpoints;
        private TextBox textBoxGeneratedTypes;
        /// <summary>
        /// Id string of the contract whose operations and endpoints are shown; compared on each
        /// click to skip reloading the same contract, and reset to null on each load.
        /// </summary>
        private string selectedId = null;
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The generated-types page is built here but not added to the tab control; CompileContract
        /// adds it after a successful compile.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.dataGridViewContracts = new DataGridView();
            this.tabControlContract = new TabControl();
            this.tabPageOperations = new TabPage();
            this.tabPageEndpoints = new TabPage();
            this.tabPageGeneratedTypes = new TabPage();
            this.operationsUserControl1 = new OperationsUserControl();
            this.dataGridViewEndpoints = new DataGridView();
            this.textBoxGeneratedTypes = new TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewContracts)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEndpoints)).BeginInit();
            this.tabControlContract.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dataGridViewContracts);
            this.splitContainer1.Panel2.Controls.Add(this.tabControlContract);
            this.splitContainer1.Size = new Size(793, 536);
            this.splitContainer1.SplitterDistance = 160;
            // 
            // dataGridViewContracts
            // 
            this.dataGridViewContracts.AllowUserToAddRows = false;
            this.dataGridViewContracts.AllowUserToDeleteRows = false;
            this.dataGridViewContracts.AllowUserToResizeRows = false;
            this.dataGridViewContracts.BackgroundColor = SystemColors.Window;
            this.dataGridViewContracts.GridColor = SystemColors.ControlLight;
            this.dataGridViewContracts.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "ColumnSelect", HeaderText = "Select", Width = 43, Visible = false });
            this.dataGridViewContracts.Columns.Add("ColumnName", "Name");
            this.dataGridViewContracts.Columns.Add("ColumnNamespace", "Namespace");
            this.dataGridViewContracts.Columns.Add("ColumnVersion", "Version");
            this.dataGridViewContracts.Columns.Add("ColumnConfigurationName", "ConfigurationName");
            this.dataGridViewContracts.Columns.Add("ColumnSessionMode", "SessionMode");
            this.dataGridViewContracts.Columns.Add("ColumnProtectionLevel", "ProtectionLevel");
            this.dataGridViewContracts.Columns.Add("ColumnDescription", "Description");
            this.dataGridViewContracts.Columns.Add("ColumnCreatedDT", "CreatedDT");
            this.dataGridViewContracts.Columns.Add("ColumnSourceUrl", "SourceUrl");
            this.dataGridViewContracts.Columns.Add("ColumnId", "Id");
            this.dataGridViewContracts.Columns["ColumnName"].Width = 200;
            this.dataGridViewContracts.Columns["ColumnNamespace"].Width = 250;
            this.dataGridViewContracts.Columns["ColumnId"].Width = 250;
            this.dataGridViewContracts.Dock = DockStyle.Fill;
            this.dataGridViewContracts.MultiSelect = false;
            this.dataGridViewContracts.Name = "dataGridViewContracts";
            this.dataGridViewContracts.ReadOnly = true;
            this.dataGridViewContracts.RowHeadersVisible = false;
            this.dataGridViewContracts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewContracts.MouseClick += new MouseEventHandler(this.dataGridViewContracts_MouseClick);
            // 
            // tabControlContract
            // 
            this.tabControlContract.Controls.Add(this.tabPageOperations);
            this.tabControlContract.Controls.Add(this.tabPageEndpoints);
            this.tabControlContract.Dock = DockStyle.Fill;
            this.tabControlContract.Name = "tabControlContract";
            // 
            // tabPageOperations
            // 
            this.tabPageOperations.Controls.Add(this.operationsUserControl1);
            this.tabPageOperations.Name = "tabPageOperations";
            this.tabPageOperations.Text = "Operations";
            this.operationsUserControl1.Dock = DockStyle.Fill;
            this.operationsUserControl1.Name = "operationsUserControl1";
            // 
            // tabPageEndpoints
            // 
            this.tabPageEndpoints.Controls.Add(this.dataGridViewEndpoints);
            this.tabPageEndpoints.Name = "tabPageEndpoints";
            this.tabPageEndpoints.Text = "Endpoints";
            this.dataGridViewEndpoints.AllowUserToAddRows = false;
            this.dataGridViewEndpoints.AllowUserToDeleteRows = false;
            this.dataGridViewEndpoints.BackgroundColor = SystemColors.Window;
            this.dataGridViewEndpoints.Columns.Add("ColumnEndpointName", "Name");
            this.dataGridViewEndpoints.Columns.Add("ColumnEndpointVersion", "Version");
            this.dataGridViewEndpoints.Columns.Add("ColumnEndpointAddress", "Address");
            this.dataGridViewEndpoints.Columns.Add("ColumnEndpointBinding", "Binding");
            this.dataGridViewEndpoints.Columns.Add("ColumnEndpointId", "Id");
            this.dataGridViewEndpoints.Columns["ColumnEndpointAddress"].Width = 350;
            this.dataGridViewEndpoints.Columns["ColumnEndpointId"].Width = 250;
            this.dataGridViewEndpoints.Dock = DockStyle.Fill;
            this.dataGridViewEndpoints.Name = "dataGridViewEndpoints";
            this.dataGridViewEndpoints.ReadOnly = true;
            this.dataGridViewEndpoints.RowHeadersVisible = false;
            this.dataGridViewEndpoints.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // tabPageGeneratedTypes
            // 
            this.tabPageGeneratedTypes.Controls.Add(this.textBoxGeneratedTypes);
            this.tabPageGeneratedTypes.Name = "tabPageGeneratedTypes";
            this.tabPageGeneratedTypes.Text = "Generated Types";
            this.textBoxGeneratedTypes.Dock = DockStyle.Fill;
            this.textBoxGeneratedTypes.Font = new Font("Courier New", 8.25F);
            this.textBoxGeneratedTypes.Multiline = true;
            this.textBoxGeneratedTypes.Name = "textBoxGeneratedTypes";
            this.textBoxGeneratedTypes.ReadOnly = true;
            this.textBoxGeneratedTypes.ScrollBars = ScrollBars.Both;
            this.textBoxGeneratedTypes.WordWrap = false;
            // 
            // ContractsUserControl
            // 
            this.Controls.Add(this.splitContainer1);
            this.Name = "ContractsUserControl";
            this.Size = new Size(793, 536);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewContracts)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEndpoints)).EndInit();
            this.tabControlContract.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region public
        /// <summary>
        /// Raised after every click on a contract row, with that row's select state, id and name.
        /// </summary>
        public event SelectEventHandler RaiseEventContractSelect;
        /// <summary>
        /// Raised when the clicked contract differs from the previously shown one.
        /// </summary>
        public event EventHandler RaiseEventContractSelectChanged;
        /// <summary>
        /// Raised when no contract is selected.
        /// </summary>
        public event EventHandler RaiseEventNoContract;

        public ContractsUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// virtual Initialize method, customized in derived class
        /// </summary>
        public virtual void Initialize(FormView view)
        {
            Dock = DockStyle.Fill;
            this.view = view;
            operationsUserControl1.Initialize(view);
        }

        /// <summary>
        /// enable select contract column
        /// </summary>
        public bool EnableSelectContract
        {
            // The select column is hidden by default, so check boxes appear only after
            // LoadContracts is called with true.
            get { return dataGridViewContracts.Columns["ColumnSelect"].Visible; }
            set { dataGridViewContracts.Columns["ColumnSelect"].Visible = value; }
        }

        /// <summary>
        /// The id of the selected contract row, or null
        /// </summary>
        public Guid? SelectedContract
        {
            get
            {
                // MultiSelect is off, so exactly one selected row is the only case that yields an
                // id; no selection gives null. The Id cell holds the Guid as text, which is parsed
                // back here.
                if (dataGridViewContracts.SelectedRows.Count == 1)
                    return new Guid((string)dataGridViewContracts.SelectedRows[0].Cells["ColumnId"].Value);
                return null;
            }
        }

        /// <summary>
        /// Hands the selection of the contract's operations on to the handler
        /// </summary>
        public void SubscribeEventOperationSelect(SelectEventHandler handler)
        {
            operationsUserControl1.RaiseEventOperationSelect += handler;
        }

        /// <summary>
        /// Called on a click of a contract row, before the row is selected
        /// </summary>
        public virtual void OnContractClick()
        {
        }

        /// <summary>
        /// Tells the listeners the current selection again, as a click on it would: the selected
        /// contract, or none.
        /// </summary>
        public virtual void OnContractClickUpdate()
        {
            // Unlike a click, this raises no change event and reloads nothing; it only repeats
            // OnContractClick and the select event, or reports that there is no contract.
            if (dataGridViewContracts.SelectedRows.Count == 1)
            {
                OnContractClick();
                if (RaiseEventContractSelect != null)
                    RaiseEventContractSelect(this, SelectArgs(dataGridViewContracts.SelectedRows[0]));
            }
            else if (RaiseEventNoContract != null)
                RaiseEventNoContract(this, new EventArgs());
        }

        /// <summary>
        /// Load the contracts in repository; the first one is selected and its operations and
        /// endpoints are shown.
        /// </summary>
        public void LoadContracts(bool bEnableSelect)
        {
            try
            {
                // Rows are cleared and selectedId reset first, so a failure partway leaves an
                // empty or partial grid rather than the previous one.
                EnableSelectContract = bEnableSelect;
                dataGridViewContracts.Rows.Clear();
                selectedId = null;

                LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                foreach (Contract contract in dataContext.Contracts)
                {
                    // Values are in column order, starting with false for the hidden select
                    // column, which SelectArgs later casts to bool; the id is stored as a string.
                    dataGridViewContracts.Rows.Add(new object[] { false, contract.name, contract.@namespace, contract.version,
                        contract.configurationName, contract.SessionMode1.name, contract.ProtectionLevel1.name, contract.description,
                        contract.createdDT.ToString(), contract.sourceUrl, contract.id.ToString() });
                }

                if (dataGridViewContracts.Rows.Count > 0)
                {
                    // Sorting happens before the selection, so the row selected is the
                    // alphabetically first contract, e.g. Billing before Orders whatever their
                    // load order.
                    dataGridViewContracts.Sort(dataGridViewContracts.Columns["ColumnName"], ListSortDirection.Ascending);
                    // Mono's grid keeps its first-added row selected: only the first row shown stays so.
                    dataGridViewContracts.ClearSelection();
                    dataGridViewContracts.Rows[0].Selected = true;
                    selectedId = (string)dataGridViewContracts.Rows[0].Cells["ColumnId"].Value;
                }
                // An empty repository leaves no selection, so the operations are cleared and
                // ShowEndpoints leaves the endpoint grid empty.
                if (SelectedContract.HasValue)
                    operationsUserControl1.LoadOperations(SelectedContract);
                else
                    operationsUserControl1.ClearOperations();
                ShowEndpoints();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Show the endpoints of the selected contract
        /// </summary>
        public void ShowEndpoints()
        {
            dataGridViewEndpoints.Rows.Clear();
            Guid? id = SelectedContract;
            if (!id.HasValue)
                return;

            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            foreach (Endpoint endpoint in dataContext.Endpoints.Where(e => e.contractId == id.Value))
            {
                dataGridViewEndpoints.Rows.Add(new object[] { endpoint.name, endpoint.version, endpoint.address, endpoint.bindingName, endpoint.id.ToString() });
            }
        }

        /// <summary>
        /// Take the generated types page away
        /// </summary>
        public void RemovePageGeneratedTypes()
        {
            // Checking first makes a second call, or a call before any compile, harmless.
            if (tabControlContract.TabPages.Contains(tabPageGeneratedTypes))
                tabControlContract.TabPages.Remove(tabPageGeneratedTypes);
        }

        /// <summary>
        /// Deletes the selected contract and its GroupOfOperations rows in one transaction,
        /// but only when no endpoint uses the contract. Errors are shown and return false.
        /// </summary>
        public bool DeleteSelectedContract()
        {
            bool fDeleted = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                Guid? id = SelectedContract;
                // With no row selected, nothing is deleted, the no-contract event is raised and
                // false is returned.
                if (id.HasValue)
                {
                    LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                    using (TransactionScope ts = new TransactionScope())
                    {
                        // The row is read inside the scope, so the endpoint check and the deletes
                        // belong to one transaction.
                        Contract contract = dataContext.Contracts.FirstOrDefault(e => e.id == id.Value);
                        if (contract == null)
                            throw new Exception("Internal error: the requested contract doesn't exist in the repository");

                        string[] endpoints = dataContext.Endpoints.Where(e => e.contractId == id.Value).Select(e => e.name).ToArray();
                        // Any endpoint bound to the contract blocks the delete; e.g. two endpoints
                        // A and B give "The Contract ... is active by 2 endpoint(s)" followed by A
                        // and B on separate lines.
                        if (endpoints.Length > 0)
                            throw new Exception(string.Format("Delete denied. The Contract '{0}' is active by {1} endpoint(s):\r\n{2}", contract.name, endpoints.Length, string.Join("\r\n", endpoints)));

                        // The GroupOfOperations rows that link operations to this contract are
                        // removed with it; the operation rows themselves are not deleted here.
                        dataContext.GroupOfOperations.DeleteAllOnSubmit(dataContext.GroupOfOperations.Where(g => g.contractId == id.Value));
                        dataContext.Contracts.DeleteOnSubmit(contract);
                        dataContext.SubmitChanges();
                        // Any exception above skips Complete, so disposing the scope rolls the
                        // transaction back and nothing is deleted.
                        ts.Complete();
                    }
                    fDeleted = true;
                }
                else if (RaiseEventNoContract != null)
                    RaiseEventNoContract(this, new EventArgs());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Deleting resource", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return fDeleted;
        }

        /// <summary>
        /// Compile the operations of a contract to CLR types, asking the user to retry with the
        /// next serializer when it doesn't work
        /// </summary>
        public void CompileContract(Guid? contractId)
        {
            // The three serializers are tried in a fixed order, reusing one option object; each
            // step runs only if the previous attempt threw and the user chose Retry. E.g.
            // AutoSerializer fails and the user picks Retry, then DataContractSerializer succeeds,
            // and the chain stops there. Abort or Ignore at any step also stops it, and the final
            // message appears only after a Retry on XmlSerializer.
            SerializerOption option = new SerializerOption() { Serializer = SerializerTypes.AutoSerializer, Format = SerializerFormat.Default };
            if (CompileContract(contractId, option))
            {
                option.Serializer = SerializerTypes.DataContractSerializer;
                if (CompileContract(contractId, option))
                {
                    option.Serializer = SerializerTypes.XmlSerializer;
                    if (CompileContract(contractId, option))
                        MessageBox.Show("Compilation failed for all serializers", "Compile resource");
                }
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Returns true only when compilation threw and the user picked Retry.
        /// </summary>
        private bool CompileContract(Guid? contractId, SerializerOption option)
        {
            bool fRetry = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (!contractId.HasValue)
                    throw new Exception("Internal Error: missing contract id");

                LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                Contract contract = dataContext.Contracts.FirstOrDefault(c => c.id == contractId.Value);
                if (contract == null)
                    throw new Exception("The contract doesn't exist in the repository");

                // The operations share one schema set, so the last assembly holds the types of all.
                XmlSchemaSet schemaSet = new XmlSchemaSet() { XmlResolver = null };
                // Stays null when the contract has no operations; the generated-types page is then
                // shown empty.
                Assembly assembly = null;
                // ToList runs the join fully before the loop, so the calls into
                // CreateOperationTypes, which take the same data context, run after the query has
                // been read.
                foreach (Operation op in (from o in dataContext.Operations
                                          join g in dataContext.GroupOfOperations on o.id equals g.operationId
                                          where g.contractId == contractId.Value
                                          select o).ToList())
                {
                    assembly = WsdlHelper.CreateOperationTypes(dataContext, op.inputMessageId, op.outputMessageId, null, schemaSet, true, op.name, option);
                }

                textBoxGeneratedTypes.Text = assembly == null ? string.Empty : WsdlHelper.WriteAllTypesInAssembly(assembly, null);
                if (!tabControlContract.TabPages.Contains(tabPageGeneratedTypes))
                    tabControlContract.TabPages.Add(tabPageGeneratedTypes);
                // The page is added only if it is missing, so repeated compiles reuse it, and it
                // is brought to the front.
                tabControlContract.SelectedTab = tabPageGeneratedTypes;
            }
            catch (Exception ex)
            {
                // A failed attempt removes any page left from an earlier compile, so stale types
                // are not shown.
                RemovePageGeneratedTypes();
                // The box caption names the serializer that failed, e.g. "Compile resource by
                // XmlSerializer".
                fRetry = MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Compile resource by " + option.Serializer.ToString(), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand) == DialogResult.Retry;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return fRetry;
        }

        private SelectEventArgs SelectArgs(DataGridViewRow row)
        {
            return new SelectEventArgs()
            {
                IsSelected = (bool)row.Cells["ColumnSelect"].Value,
                Id = (string)row.Cells["ColumnId"].Value,
                Name = (string)row.Cells["ColumnName"].Value
            };
        }

        private void dataGridViewContracts_MouseClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hitTest = dataGridViewContracts.HitTest(e.X, e.Y);
            // A negative row index means the click hit a header or the empty area below the rows;
            // nothing is selected or raised.
            if (hitTest.RowIndex < 0)
                return;

            // OnContractClick runs before the row is selected, so an override still sees the
            // previous selection.
            OnContractClick();
            DataGridViewRow row = dataGridViewContracts.Rows[hitTest.RowIndex];
            row.Selected = true;

            // The check box flips only when the select column is visible and the click fell in it;
            // clicks elsewhere on the row only select it.
            if (EnableSelectContract && hitTest.ColumnIndex == dataGridViewContracts.Columns["ColumnSelect"].Index)
                row.Cells["ColumnSelect"].Value = !(bool)row.Cells["ColumnSelect"].Value;

            // The operations and endpoints are reloaded only when another contract is clicked.
            string id = (string)row.Cells["ColumnId"].Value;
            if (selectedId != id)
            {
                selectedId = id;
                operationsUserControl1.LoadOperations(new Guid(id));
                ShowEndpoints();
                if (RaiseEventContractSelectChanged != null)
                    RaiseEventContractSelectChanged(this, new EventArgs());
            }

            // Raised last, after any reload, so a handler sees the operations and endpoints of the
            // clicked contract.
            if (RaiseEventContractSelect != null)
                RaiseEventContractSelect(this, SelectArgs(row));
        }
        #endregion
    }
}
