/*
 * Shows the endpoints of the snap-in's repository in a read-only grid where one whole row is
 * selected at a time, and reports selections to a host through two events. Initialize must run
 * before LoadEndpoints or DeleteSelectedEndpoint, because both reach the repository through the
 * stored FormView's snap-in. A row click and a load that finds rows both go through
 * SelectEndpoint. Deletion looks up the endpoint by the Guid text kept in the hidden-purpose Id
 * column and returns whether it succeeded, showing errors in a message box instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Endpoints of the repository in a grid; a row click raises RaiseEventEndpointSelect.
    /// </summary>
    public class EndpointsUserControl : UserControl, IFormViewControl
    {
        private DataGridView dataGridViewEndpoints;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnVersion;
        private DataGridViewTextBoxColumn ColumnAddress;
        private DataGridViewTextBoxColumn ColumnBinding;
        private DataGridViewTextBoxColumn ColumnContract;
        private DataGridViewTextBoxColumn ColumnCreatedDT;
        private DataGridViewTextBoxColumn ColumnUpdatedDT;
        private DataGridViewTextBoxColumn ColumnDescription;
        private DataGridViewTextBoxColumn ColumnTag;
        private DataGridViewTextBoxColumn ColumnId;
        /// <summary>
        /// Set only by Initialize and null before it; the load and delete methods read the
        /// repository through it.
        /// </summary>
        private FormView view;

        public event SelectEventHandler RaiseEventEndpointSelect;
        /// <summary>
        /// Raised when a delete finds no selected row or a load finds no endpoint.
        /// </summary>
        public event EventHandler RaiseEventNoEndpoint;

        public EndpointsUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each column's Name is the key that SelectEndpoint and DeleteSelectedEndpoint use to read
        /// cells, so renaming a column breaks those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            this.dataGridViewEndpoints = new DataGridView();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.ColumnVersion = new DataGridViewTextBoxColumn();
            this.ColumnAddress = new DataGridViewTextBoxColumn();
            this.ColumnBinding = new DataGridViewTextBoxColumn();
            this.ColumnContract = new DataGridViewTextBoxColumn();
            this.ColumnCreatedDT = new DataGridViewTextBoxColumn();
            this.ColumnUpdatedDT = new DataGridViewTextBoxColumn();
            this.ColumnDescription = new DataGridViewTextBoxColumn();
            this.ColumnTag = new DataGridViewTextBoxColumn();
            this.ColumnId = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dataGridViewEndpoints).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewEndpoints
            // 
            this.dataGridViewEndpoints.AllowUserToAddRows = false;
            this.dataGridViewEndpoints.AllowUserToDeleteRows = false;
            this.dataGridViewEndpoints.AllowUserToOrderColumns = true;
            this.dataGridViewEndpoints.AllowUserToResizeRows = false;
            this.dataGridViewEndpoints.BackgroundColor = SystemColors.Window;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.ControlLight;
            headerStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewEndpoints.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridViewEndpoints.ColumnHeadersHeight = 25;
            this.dataGridViewEndpoints.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewEndpoints.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnName,
                this.ColumnVersion,
                this.ColumnAddress,
                this.ColumnBinding,
                this.ColumnContract,
                this.ColumnCreatedDT,
                this.ColumnUpdatedDT,
                this.ColumnDescription,
                this.ColumnTag,
                this.ColumnId});
            this.dataGridViewEndpoints.Dock = DockStyle.Fill;
            this.dataGridViewEndpoints.GridColor = SystemColors.ControlLight;
            this.dataGridViewEndpoints.Location = new Point(0, 0);
            this.dataGridViewEndpoints.MultiSelect = false;
            this.dataGridViewEndpoints.Name = "dataGridViewEndpoints";
            this.dataGridViewEndpoints.ReadOnly = true;
            this.dataGridViewEndpoints.RowHeadersVisible = false;
            this.dataGridViewEndpoints.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEndpoints.Size = new Size(887, 478);
            this.dataGridViewEndpoints.TabIndex = 0;
            this.dataGridViewEndpoints.MouseClick += new MouseEventHandler(this.dataGridViewEndpoints_MouseClick);
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.Width = 200;
            // 
            // ColumnVersion
            // 
            this.ColumnVersion.HeaderText = "Version";
            this.ColumnVersion.Name = "ColumnVersion";
            this.ColumnVersion.ReadOnly = true;
            this.ColumnVersion.Width = 50;
            // 
            // ColumnAddress
            // 
            this.ColumnAddress.HeaderText = "Address";
            this.ColumnAddress.Name = "ColumnAddress";
            this.ColumnAddress.ReadOnly = true;
            this.ColumnAddress.Width = 350;
            // 
            // ColumnBinding
            // 
            this.ColumnBinding.HeaderText = "Binding";
            this.ColumnBinding.Name = "ColumnBinding";
            this.ColumnBinding.ReadOnly = true;
            this.ColumnBinding.Width = 150;
            // 
            // ColumnContract
            // 
            this.ColumnContract.HeaderText = "Contract";
            this.ColumnContract.Name = "ColumnContract";
            this.ColumnContract.ReadOnly = true;
            this.ColumnContract.Width = 200;
            // 
            // ColumnCreatedDT
            // 
            this.ColumnCreatedDT.HeaderText = "CreatedDT";
            this.ColumnCreatedDT.Name = "ColumnCreatedDT";
            this.ColumnCreatedDT.ReadOnly = true;
            this.ColumnCreatedDT.Width = 130;
            // 
            // ColumnUpdatedDT
            // 
            this.ColumnUpdatedDT.HeaderText = "UpdatedDT";
            this.ColumnUpdatedDT.Name = "ColumnUpdatedDT";
            this.ColumnUpdatedDT.ReadOnly = true;
            this.ColumnUpdatedDT.Width = 130;
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.HeaderText = "Description";
            this.ColumnDescription.Name = "ColumnDescription";
            this.ColumnDescription.ReadOnly = true;
            this.ColumnDescription.Width = 200;
            // 
            // ColumnTag
            // 
            this.ColumnTag.HeaderText = "Tag";
            this.ColumnTag.Name = "ColumnTag";
            this.ColumnTag.ReadOnly = true;
            // 
            // ColumnId
            // 
            this.ColumnId.HeaderText = "Id";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            this.ColumnId.Width = 250;
            // 
            // EndpointsUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewEndpoints);
            this.Name = "EndpointsUserControl";
            this.Size = new Size(887, 478);
            ((ISupportInitialize)this.dataGridViewEndpoints).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Implements IFormViewControl; it fills the view and keeps it for repository access.
        /// </summary>
        public virtual void Initialize(FormView view)
        {
            this.Dock = DockStyle.Fill;
            this.view = view;
        }

        /// <summary>
        /// Empty hook run before every selection event, so a subclass can override it to act on
        /// each selection.
        /// </summary>
        protected virtual void OnEndpointsClick()
        {
        }

        private void dataGridViewEndpoints_MouseClick(object sender, MouseEventArgs e)
        {
            // HitTest returns a RowIndex of -1 for the header or the empty area below the rows,
            // and those clicks report nothing.
            var info = dataGridViewEndpoints.HitTest(e.X, e.Y);
            if (info.RowIndex < 0) return;
            // With FullRowSelect and MultiSelect off, the click has already made the clicked row
            // the only selected one.
            SelectEndpoint(dataGridViewEndpoints.SelectedRows[0]);
        }

        private void SelectEndpoint(DataGridViewRow row)
        {
            OnEndpointsClick();
            if (RaiseEventEndpointSelect != null)
            {
                // Cells are cast to string, which matches what LoadEndpoints stores, including the
                // id written as Guid text.
                RaiseEventEndpointSelect(dataGridViewEndpoints, new SelectEventArgs()
                {
                    IsSelected = true,
                    Id = (string)row.Cells["ColumnId"].Value,
                    Name = (string)row.Cells["ColumnName"].Value,
                    Tag = (string)row.Cells["ColumnTag"].Value
                });
            }
        }

        public void ClearEndpoints()
        {
            dataGridViewEndpoints.Rows.Clear();
        }

        public void LoadEndpoints()
        {
            try
            {
                dataGridViewEndpoints.Rows.Clear();
                var repository = (view.SnapIn as LocalRepositorySnapIn).Repository;
                foreach (var endpoint in repository.Endpoints)
                {
                    // The value order must match the column order in InitializeComponent.
                    dataGridViewEndpoints.Rows.Add(new object[] {
                        endpoint.name,
                        endpoint.version,
                        endpoint.address,
                        endpoint.Binding.name,
                        endpoint.Contract.name,
                        endpoint.createdDT.ToString(),
                        endpoint.updatedDT.ToString(),
                        endpoint.description,
                        endpoint.tag,
                        endpoint.id.ToString()});
                }
                // The row shown becomes the selection, as a click on it would make it.
                if (dataGridViewEndpoints.Rows.Count > 0)
                    SelectEndpoint(dataGridViewEndpoints.Rows[0]);
                else if (RaiseEventNoEndpoint != null)
                    RaiseEventNoEndpoint(this, new EventArgs());
            }
            catch (Exception ex)
            {
                // Shows the inner exception's message when there is one, otherwise the exception's
                // own; rows added before the failure stay in the grid.
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public bool DeleteSelectedEndpoint()
        {
            bool deleted = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // MultiSelect is off, so the only other case is no selected row.
                if (dataGridViewEndpoints.SelectedRows.Count == 1)
                {
                    var repository = (view.SnapIn as LocalRepositorySnapIn).Repository;
                    // The lookup and the delete run in one transaction, so a failure commits
                    // nothing.
                    using (var transaction = new TransactionScope())
                    {
                        var id = new Guid((string)dataGridViewEndpoints.SelectedRows[0].Cells["ColumnId"].Value);
                        var endpoint = repository.Endpoints.FirstOrDefault(e => e.id == id);
                        // This exception is caught below, shown in the message box, and makes the
                        // method return false.
                        if (endpoint == null) throw new Exception("Internal error: the requested endpoint doesn't exist in the repository");
                        repository.Endpoints.DeleteOnSubmit(endpoint);
                        repository.SubmitChanges();
                        // If Complete is not reached, disposing the scope rolls back the delete.
                        transaction.Complete();
                    }
                    // The row itself stays in the grid; the caller must reload, for example with
                    // LoadEndpoints, to drop it.
                    deleted = true;
                }
                else
                {
                    if (RaiseEventNoEndpoint != null) RaiseEventNoEndpoint(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Deleting resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor on every path, including after an error.
                this.Cursor = Cursors.Default;
            }
            return deleted;
        }
    }
}
