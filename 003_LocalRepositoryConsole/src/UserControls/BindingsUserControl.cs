/*
 * Shows the bindings stored in the snap-in's repository in a grid above an XML panel, and lets the
 * console node refresh, delete and compile them. Initialize must run first, because every
 * repository call goes through the form view it stores; for a bindings node it also loads the grid
 * and hooks the node's events. A click on a new row loads that binding's body into the XML panel
 * and then raises a select event, which for the bindings node adds a compile action. A
 * double-click hands the row's select flag, id and name to subscribers. The selectedRow field ties
 * these together by remembering which row's body is currently shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Linq;
using System.Windows.Forms;
using System.Web.Services.Description;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml.Serialization;
using System.Transactions;
using System.CodeDom;
using Microsoft.CSharp;
using PopupControl;
using System.Xml.Linq;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Implements IFormViewControl so a console form view can create it and call Initialize with
    /// itself.
    /// </summary>
    public class BindingsUserControl : UserControl, Microsoft.ManagementConsole.IFormViewControl
    {
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dataGridViewBindings;
        private ESBconsole.UserControls.XmlNotepadPanelControl xmlNotepadPanelControl1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCreatedDT;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSourceUrl;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        /// <summary>
        /// Set by Initialize; LoadBindings, LoadBinding, DeleteSelectedBinding and CompileBinding
        /// all reach the repository through its SnapIn, so none of them work before Initialize.
        /// </summary>
        private Microsoft.ManagementConsole.FormView view;

        /// <summary>
        /// Raised on a double-click on a data row; the row values are read only when this has a
        /// subscriber.
        /// </summary>
        public event SelectEventHandler RaiseEventBindingDoubleSelect;
        public event EventHandler RaiseEventBindingSelect;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Grid index of the row whose body the XML panel shows, or -1 when none is remembered; a
        /// click reloads only when its row differs, so a second click on row 2 does not query
        /// again.
        /// </summary>
        private int selectedRow = -1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the grid in the upper panel, the XML panel in the lower one, and
        /// seven columns whose order (select flag, name, version, description, created, source url,
        /// id) matches the value arrays LoadBindings adds, so column index 0 is the select flag.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridViewBindings = new System.Windows.Forms.DataGridView();
            this.xmlNotepadPanelControl1 = new ESBconsole.UserControls.XmlNotepadPanelControl();
            this.ColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCreatedDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSourceUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBindings)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridViewBindings);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.xmlNotepadPanelControl1);
            this.splitContainer1.Size = new System.Drawing.Size(887, 478);
            this.splitContainer1.SplitterDistance = 188;
            this.splitContainer1.TabIndex = 1;
            // 
            // dataGridViewBindings
            // 
            this.dataGridViewBindings.AllowUserToAddRows = false;
            this.dataGridViewBindings.AllowUserToDeleteRows = false;
            this.dataGridViewBindings.AllowUserToOrderColumns = true;
            this.dataGridViewBindings.AllowUserToResizeRows = false;
            this.dataGridViewBindings.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewBindings.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewBindings.ColumnHeadersHeight = 25;
            this.dataGridViewBindings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewBindings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSelect,
            this.ColumnName,
            this.ColumnVersion,
            this.ColumnDescription,
            this.ColumnCreatedDT,
            this.ColumnSourceUrl,
            this.ColumnId});
            this.dataGridViewBindings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewBindings.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewBindings.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewBindings.MultiSelect = false;
            this.dataGridViewBindings.Name = "dataGridViewBindings";
            this.dataGridViewBindings.ReadOnly = true;
            this.dataGridViewBindings.RowHeadersVisible = false;
            this.dataGridViewBindings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewBindings.Size = new System.Drawing.Size(887, 188);
            this.dataGridViewBindings.TabIndex = 0;
            this.dataGridViewBindings.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewBindings_MouseClick);
            // A sort moves the rows, so the next click loads its row again.
            this.dataGridViewBindings.Sorted += delegate(object sender, System.EventArgs e) { this.selectedRow = -1; };
            this.dataGridViewBindings.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewBindings_MouseDoubleClick);
            // 
            // xmlNotepadPanelControl1
            // 
            this.xmlNotepadPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xmlNotepadPanelControl1.Location = new System.Drawing.Point(0, 0);
            this.xmlNotepadPanelControl1.Name = "xmlNotepadPanelControl1";
            this.xmlNotepadPanelControl1.Size = new System.Drawing.Size(887, 286);
            this.xmlNotepadPanelControl1.TabIndex = 0;
            // 
            // ColumnSelect
            // 
            this.ColumnSelect.HeaderText = "Select";
            this.ColumnSelect.MinimumWidth = 40;
            this.ColumnSelect.Name = "ColumnSelect";
            this.ColumnSelect.ReadOnly = true;
            this.ColumnSelect.Width = 40;
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.Width = 350;
            // 
            // ColumnVersion
            // 
            this.ColumnVersion.HeaderText = "Version";
            this.ColumnVersion.Name = "ColumnVersion";
            this.ColumnVersion.ReadOnly = true;
            this.ColumnVersion.Width = 50;
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.HeaderText = "Description";
            this.ColumnDescription.Name = "ColumnDescription";
            this.ColumnDescription.ReadOnly = true;
            this.ColumnDescription.Width = 200;
            // 
            // ColumnCreatedDT
            // 
            this.ColumnCreatedDT.HeaderText = "CreatedDT";
            this.ColumnCreatedDT.Name = "ColumnCreatedDT";
            this.ColumnCreatedDT.ReadOnly = true;
            this.ColumnCreatedDT.Width = 130;
            // 
            // ColumnSourceUrl
            // 
            this.ColumnSourceUrl.HeaderText = "SourceUrl";
            this.ColumnSourceUrl.Name = "ColumnSourceUrl";
            this.ColumnSourceUrl.ReadOnly = true;
            this.ColumnSourceUrl.Width = 450;
            // 
            // ColumnId
            // 
            this.ColumnId.HeaderText = "Id";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            this.ColumnId.Width = 250;
            // 
            // BindingsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "BindingsUserControl";
            this.Size = new System.Drawing.Size(887, 478);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBindings)).EndInit();
            this.ResumeLayout(false);
        }

        public BindingsUserControl()
        {
            InitializeComponent();
            // The select flag stays hidden, but rows still carry a bool for it, which the click
            // and double-click handlers read.
            this.dataGridViewBindings.Columns["ColumnSelect"].Visible = false;
            // Double-clicking inside the XML view puts the splitter back in the middle, for
            // example after MinimizeXmlPanel.
            this.xmlNotepadPanelControl1.XmlNotepadForm.Controls[0].MouseDoubleClick += delegate(object source, MouseEventArgs e)
            {
                splitContainer1.SplitterDistance = splitContainer1.ClientSize.Height / 2;
            };
        }
        public virtual void Initialize(Microsoft.ManagementConsole.FormView view)
        {
            this.Dock = DockStyle.Fill;
            this.view = view;
            // With a client height of 478, the splitter moves to 239 and splits the space evenly.
            this.splitContainer1.SplitterDistance = splitContainer1.ClientSize.Height / 2;
            // Without a parent there is no width to halve, so the tree view keeps its resizer
            // position.
            if (this.Parent != null)
                this.xmlNotepadPanelControl1.XmlNotepadForm.XmlTreeView.ResizerPosition = this.Parent.ClientSize.Width / 2;
            // Only the bindings node's own view loads here; the popup list loads by itself.
            if (view.ScopeNode is LocalRepositoryConsole.ContractModel.BindingsNode)
            {
                LocalRepositoryConsole.ContractModel.BindingsNode node = view.ScopeNode as LocalRepositoryConsole.ContractModel.BindingsNode;
                // Created once per Initialize, so the Contains check below finds this same
                // instance on later selections.
                Microsoft.ManagementConsole.Action itemCompile = new Microsoft.ManagementConsole.Action("Compile Binding", "Compile selected binding", 0, "CompileBinding");
                this.LoadBindings();
                // The node drops these handlers and the action when this view is destroyed.
                node.RaiseEventOnRefresh += delegate(object source, EventArgs args) { this.ClearBinding(); this.LoadBindings(); };
                node.RaiseEventOnDelete += delegate(object source, EventArgs args) { if (this.DeleteSelectedBinding()) this.LoadBindings(); };
                node.RaiseEventOnCompile += delegate(object source, EventArgs args) { this.CompileBinding(this.SelectedBinding); };
                // Adds the compile action on the first selection only; later clicks find the same
                // instance already on the pane.
                this.RaiseEventBindingSelect += delegate(object source, EventArgs args) { if (!node.ActionsPaneItems.Contains(itemCompile)) node.ActionsPaneItems.Add(itemCompile); };
            }
        }
        protected virtual void OnBindingClick()
        {
        }
        private void dataGridViewBindings_MouseClick(object sender, MouseEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
            // Clicks on headers or empty space give a negative row index and are ignored.
            if (hit.RowIndex >= 0)
            {
                this.OnBindingClick();
                // Column 0 is the select flag; its value is negated, so the cell must hold a bool,
                // as every row LoadBindings adds does.
                if (hit.ColumnIndex == 0)
                { //select cell
                    this.dataGridViewBindings.SelectedRows[0].Cells["ColumnSelect"].Value = !(bool)dataGridViewBindings.SelectedRows[0].Cells["ColumnSelect"].Value;
                }
                if (this.selectedRow != hit.RowIndex)
                {
                    this.selectedRow = hit.RowIndex;
                    // LoadBindings clears Tag, so after a load, clicks take the repository path in
                    // the else branch, keyed by the id text in ColumnId.
                    if (dataGridView.Tag is System.ServiceModel.Description.WsdlImporter)
                    {
                        System.ServiceModel.Description.WsdlImporter importer = dataGridView.Tag as System.ServiceModel.Description.WsdlImporter;
                        LoadBinding(importer, dataGridViewBindings.SelectedRows[0]);
                    }
                    else
                    {
                        string sid = (string)dataGridViewBindings.SelectedRows[0].Cells["ColumnId"].Value;
                        LoadBinding(new Guid(sid));
                    }
                }
                // The select event fires on every row click, including repeat clicks on the row
                // already shown.
                if (RaiseEventBindingSelect != null)
                {
                    RaiseEventBindingSelect(sender, new EventArgs());
                }
            }
        }

        private void dataGridViewBindings_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
            if (hit.RowIndex >= 0)
            {
                // The select flag read here stays false unless a click on column 0 toggled it.
                if (this.RaiseEventBindingDoubleSelect != null)
                {
                    bool isSelected = (bool)dataGridViewBindings.SelectedRows[0].Cells["ColumnSelect"].Value;
                    string sid = (string)dataGridViewBindings.SelectedRows[0].Cells["ColumnId"].Value;
                    string name = (string)dataGridViewBindings.SelectedRows[0].Cells["ColumnName"].Value;
                    this.RaiseEventBindingDoubleSelect(sender, new SelectEventArgs { IsSelected = isSelected, Id = sid, Name = name });
                }
            }
        }

        /// <summary>
        /// Parses the selected row's id. It never yields null here, but throws when no row is
        /// selected or the cell is not a Guid. The compile event reads it at the moment the event
        /// fires.
        /// </summary>
        public Guid? SelectedBinding
        {
            get
            {
                return new Guid((string)dataGridViewBindings.SelectedRows[0].Cells["ColumnId"].Value);
            }
        }
        public void MinimizeXmlPanel()
        {
            // With a height of 478, the splitter goes to 453, leaving the XML panel only a strip
            // at the bottom.
            splitContainer1.SplitterDistance = splitContainer1.ClientSize.Height - 25;
        }
        public void ClearBinding()
        {
            this.xmlNotepadPanelControl1.XmlNotepadForm.ClearXmlDocument();
        }
        private void LoadBinding(System.ServiceModel.Description.WsdlImporter importer, DataGridViewRow row)
        {

        }
        /// <summary>
        /// Returns true only when exactly one row was selected and the delete committed; no
        /// selection returns false without a message, and any failure shows a message and returns
        /// false.
        /// </summary>
        public bool DeleteSelectedBinding()
        {
            bool retValue = false;
            Binding binding = null;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (dataGridViewBindings.SelectedRows.Count == 1)
                {
                    var dataContext = ((LocalRepositorySnapIn)this.view.SnapIn).Repository;
                    // If an exception leaves this block before Complete, disposing the scope rolls
                    // the transaction back.
                    using (var txScope = new TransactionScope())
                    {
                        Guid id = new Guid((string)dataGridViewBindings.SelectedRows[0].Cells["ColumnId"].Value);
                        binding = dataContext.Bindings.FirstOrDefault(e => e.id == id);
                        if (binding == null)
                            throw new Exception("Internal error: the requested binding doesn't exist in the repository");
                        dataContext.Bindings.DeleteOnSubmit(binding);
                        dataContext.SubmitChanges();
                        txScope.Complete();
                    }
                    retValue = true;
                }
            }
            catch (Exception ex)
            {
                // A refused delete is taken back, so that the shared data context does not send it again.
                if (binding != null)
                    ((LocalRepositorySnapIn)this.view.SnapIn).Repository.Bindings.InsertOnSubmit(binding);
                System.Windows.Forms.MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Deleting resource", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return retValue;
        }
        public void CompileBinding(Guid? id)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // A missing id is reported through the same message box as a failed lookup.
                if (!id.HasValue)  throw new Exception("Internal Error: missing binding id");
                var dataContext = ((LocalRepositorySnapIn)this.view.SnapIn).Repository;
                    var binding = dataContext.Bindings.FirstOrDefault(b => b.id == id);
                    if (binding == null) throw new Exception("The binding doesn't exist in the repository");
                    // The stored name and the body's ToString text are what get handed over.
                    ConfigHelper.CreateBinding(binding.name, null, binding.body.ToString());
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Storing resource", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        public void LoadBindings()
        {
            var dataContext = ((LocalRepositorySnapIn)this.view.SnapIn).Repository;
            try
            {
                // Hides the select column on each load, matching the constructor.
                if (dataGridViewBindings.Columns.Contains("ColumnSelect")) dataGridViewBindings.Columns["ColumnSelect"].Visible = false;
                // Clearing Tag sends later clicks down the repository-id path rather than the
                // WsdlImporter path.
                dataGridViewBindings.Tag = null;
                dataGridViewBindings.Rows.Clear();
                // Reset with the rows so the first click after a reload always loads its body.
                this.selectedRow = -1;
                var bindings = from b in dataContext.Bindings select b;
                foreach (var b in bindings)
                {
                    // Each row follows the column order, with false for the hidden select flag and
                    // the id as text, so the handlers can parse it back with new Guid.
                    dataGridViewBindings.Rows.Add(new object[] { false,  b.name, b.version, b.description, b.createdDT.ToString(), 
                                                              b.sourceUrl, b.id.ToString() });
                }
                // On an empty repository, the XML panel keeps whatever it showed unless the caller
                // cleared it, as the refresh handler does.
                if (dataGridViewBindings.Rows.Count > 0)
                {
                    string bindingId = (string)dataGridViewBindings.Rows[0].Cells["ColumnId"].Value;
                    // The body loaded is that of the first row in query order, because the sort
                    // only runs afterwards. The sort also raises Sorted, which sets selectedRow
                    // back to -1.
                    LoadBinding(new Guid(bindingId));
                    dataGridViewBindings.Sort(dataGridViewBindings.Columns["ColumnName"], ListSortDirection.Ascending);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Loading resource", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// An unknown id leaves the XML panel unchanged without a message; only exceptions from the
        /// lookup or the XML load reach the message box.
        /// </summary>
        private void LoadBinding(Guid bindingId)
        {
            try
            {
                var dataContext = ((LocalRepositorySnapIn)this.view.SnapIn).Repository;
                var binding = dataContext.Bindings.FirstOrDefault(e => e.id == bindingId);
                if (binding != null)
                {
                    this.xmlNotepadPanelControl1.XmlNotepadForm.LoadXmlDocument(binding.body.ToString());
                    // Opens every node after the load, so the whole body is visible at once.
                    this.xmlNotepadPanelControl1.XmlNotepadForm.ExpandAll();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Loading resource", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        public void SaveSchema()
        {
        }
    }

}
