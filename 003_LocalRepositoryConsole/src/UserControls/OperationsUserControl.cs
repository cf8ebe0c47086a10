/*
 * A WinForms view for the management console that lists the operations of a service contract in a
 * grid and shows the input and output messages of the clicked operation in tabs below it. Rows
 * come from one of two sources: a WsdlImporter held in the grid's Tag (import mode), or the local
 * repository data context reached through the FormView's snap-in (repository mode). Clicking a row
 * loads that operation's messages from the same source and raises selection events for the hosting
 * view. Selected rows can be saved into the repository or deleted from it inside transaction
 * scopes, and a stored operation can be compiled with a chosen serializer. Initialize must run
 * before any repository method, because each of them reads the data context through the stored
 * view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Drawing;
using System.Linq;
using System.ServiceModel.Description;
using System.Transactions;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Grid columns are addressed by name throughout, and the object arrays passed to Rows.Add fill
    /// them by position, so reordering or inserting a column in InitializeComponent must be matched
    /// in both LoadOperations row builders.
    /// </summary>
    public class OperationsUserControl : UserControl, IFormViewControl 
    {
        #region Private
        /// <summary>
        /// Holds imageList1, so Dispose releases the image list through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set only in Initialize; every repository lookup casts view.SnapIn to
        /// LocalRepositorySnapIn, so those calls fail until Initialize has run.
        /// </summary>
        private FormView view = null;
        private SplitContainer splitContainer1;
        private DataGridView dataGridViewOperations;
        private TabControl tabControlMessages;
        private TabPage tabPageInput;
        private TabPage tabPageOutput;
        private MessageUserControl messageUserControlInput;
        private MessageUserControl messageUserControlOutput;
        private TabPage tabPagePolicy;
        private TextBox textBoxPolicy;
        private ImageList imageList1;
        /// <summary>
        /// Index of the row whose messages are currently shown, or -1 when none is loaded; a click
        /// reloads messages only when the clicked index differs from it.
        /// </summary>
        private int selectedRow = -1;
        /// <summary>
        /// Contract name from the last import load, used by ListOfOperations to find the matching
        /// ContractDescription again.
        /// </summary>
        private string contractName = string.Empty;
        private DataGridViewTextBoxColumn ColumnEnableSelect;
        private DataGridViewCheckBoxColumn ColumnExist;
        private DataGridViewCheckBoxColumn ColumnSelect;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnVersion;
        private DataGridViewTextBoxColumn ColumnAction;
        private DataGridViewTextBoxColumn ColumnReplyAction;
        private DataGridViewTextBoxColumn ColumnIsOneWay;
        private DataGridViewTextBoxColumn ColumnIsInitiating;
        private DataGridViewTextBoxColumn ColumnIsTerminating;
        private DataGridViewTextBoxColumn ColumnProtectionLevel;
        private DataGridViewTextBoxColumn ColumnDescription;
        private DataGridViewTextBoxColumn ColumnCreatedDT;
        private DataGridViewTextBoxColumn ColumnUpdatedDT;
        private DataGridViewTextBoxColumn ColumnSourceUrl;
        private DataGridViewTextBoxColumn ColumnId;
        private DataGridViewTextBoxColumn ColumnMessageInput;
        private DataGridViewTextBoxColumn ColumnMessageOutput;
        private DataGridViewTextBoxColumn ColumnPolicy;
        private DataGridViewTextBoxColumn ColumnContractName;
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null until InitializeComponent has created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationsUserControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridViewOperations = new System.Windows.Forms.DataGridView();
            this.ColumnEnableSelect = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnExist = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReplyAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIsOneWay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIsInitiating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIsTerminating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnProtectionLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCreatedDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUpdatedDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSourceUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMessageInput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMessageOutput = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPolicy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnContractName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControlMessages = new System.Windows.Forms.TabControl();
            this.tabPageInput = new System.Windows.Forms.TabPage();
            this.messageUserControlInput = new MessageUserControl();
            this.tabPageOutput = new System.Windows.Forms.TabPage();
            this.messageUserControlOutput = new MessageUserControl();
            this.tabPagePolicy = new System.Windows.Forms.TabPage();
            this.textBoxPolicy = new System.Windows.Forms.TextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOperations)).BeginInit();
            this.tabControlMessages.SuspendLayout();
            this.tabPageInput.SuspendLayout();
            this.tabPageOutput.SuspendLayout();
            this.tabPagePolicy.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.AliceBlue;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridViewOperations);
            this.splitContainer1.Panel1MinSize = 112;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControlMessages);
            this.splitContainer1.Size = new System.Drawing.Size(793, 536);
            this.splitContainer1.SplitterDistance = 164;
            this.splitContainer1.TabIndex = 0;
            // 
            // dataGridViewOperations
            // 
            this.dataGridViewOperations.AllowUserToAddRows = false;
            this.dataGridViewOperations.AllowUserToDeleteRows = false;
            this.dataGridViewOperations.AllowUserToOrderColumns = true;
            this.dataGridViewOperations.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewOperations.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewOperations.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewOperations.ColumnHeadersHeight = 25;
            this.dataGridViewOperations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewOperations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnableSelect,
            this.ColumnExist,
            this.ColumnSelect,
            this.ColumnName,
            this.ColumnVersion,
            this.ColumnAction,
            this.ColumnReplyAction,
            this.ColumnIsOneWay,
            this.ColumnIsInitiating,
            this.ColumnIsTerminating,
            this.ColumnProtectionLevel,
            this.ColumnDescription,
            this.ColumnCreatedDT,
            this.ColumnUpdatedDT,
            this.ColumnSourceUrl,
            this.ColumnId,
            this.ColumnMessageInput,
            this.ColumnMessageOutput,
            this.ColumnPolicy,
            this.ColumnContractName});
            this.dataGridViewOperations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewOperations.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewOperations.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewOperations.MultiSelect = false;
            this.dataGridViewOperations.Name = "dataGridViewOperations";
            this.dataGridViewOperations.ReadOnly = true;
            this.dataGridViewOperations.RowHeadersVisible = false;
            this.dataGridViewOperations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewOperations.Size = new System.Drawing.Size(793, 164);
            this.dataGridViewOperations.TabIndex = 0;
            this.dataGridViewOperations.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewOperations_MouseClick);
            // A sort moves the rows, so the next click loads its row again.
            this.dataGridViewOperations.Sorted += delegate(object sender, System.EventArgs e) { this.selectedRow = -1; };
            this.dataGridViewOperations.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewOperations_MouseDoubleClick);
            // 
            // ColumnEnableSelect
            // 
            this.ColumnEnableSelect.HeaderText = "EnableSelect";
            this.ColumnEnableSelect.Name = "ColumnEnableSelect";
            this.ColumnEnableSelect.ReadOnly = true;
            this.ColumnEnableSelect.Visible = false;
            // 
            // ColumnExist
            // 
            this.ColumnExist.HeaderText = "Exist";
            this.ColumnExist.Name = "ColumnExist";
            this.ColumnExist.ReadOnly = true;
            this.ColumnExist.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnExist.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnExist.Width = 40;
            // 
            // ColumnSelect
            // 
            this.ColumnSelect.HeaderText = "Select";
            this.ColumnSelect.MinimumWidth = 43;
            this.ColumnSelect.Name = "ColumnSelect";
            this.ColumnSelect.ReadOnly = true;
            this.ColumnSelect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnSelect.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnSelect.Width = 43;
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.Width = 250;
            // 
            // ColumnVersion
            // 
            this.ColumnVersion.HeaderText = "Version";
            this.ColumnVersion.Name = "ColumnVersion";
            this.ColumnVersion.ReadOnly = true;
            this.ColumnVersion.Width = 50;
            // 
            // ColumnAction
            // 
            this.ColumnAction.HeaderText = "Action";
            this.ColumnAction.Name = "ColumnAction";
            this.ColumnAction.ReadOnly = true;
            this.ColumnAction.Width = 150;
            // 
            // ColumnReplyAction
            // 
            this.ColumnReplyAction.HeaderText = "ReplyAction";
            this.ColumnReplyAction.Name = "ColumnReplyAction";
            this.ColumnReplyAction.ReadOnly = true;
            this.ColumnReplyAction.Width = 150;
            // 
            // ColumnIsOneWay
            // 
            this.ColumnIsOneWay.HeaderText = "IsOneWay";
            this.ColumnIsOneWay.Name = "ColumnIsOneWay";
            this.ColumnIsOneWay.ReadOnly = true;
            this.ColumnIsOneWay.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnIsOneWay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIsOneWay.Width = 60;
            // 
            // ColumnIsInitiating
            // 
            this.ColumnIsInitiating.HeaderText = "IsInitiating";
            this.ColumnIsInitiating.Name = "ColumnIsInitiating";
            this.ColumnIsInitiating.ReadOnly = true;
            this.ColumnIsInitiating.Width = 60;
            // 
            // ColumnIsTerminating
            // 
            this.ColumnIsTerminating.HeaderText = "IsTerminating";
            this.ColumnIsTerminating.Name = "ColumnIsTerminating";
            this.ColumnIsTerminating.ReadOnly = true;
            this.ColumnIsTerminating.Width = 60;
            // 
            // ColumnProtectionLevel
            // 
            this.ColumnProtectionLevel.HeaderText = "ProtectionLevel";
            this.ColumnProtectionLevel.Name = "ColumnProtectionLevel";
            this.ColumnProtectionLevel.ReadOnly = true;
            this.ColumnProtectionLevel.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnProtectionLevel.Width = 90;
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
            // ColumnUpdatedDT
            // 
            this.ColumnUpdatedDT.HeaderText = "UpdatedDT";
            this.ColumnUpdatedDT.Name = "ColumnUpdatedDT";
            this.ColumnUpdatedDT.ReadOnly = true;
            this.ColumnUpdatedDT.Width = 130;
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
            // ColumnMessageInput
            // 
            this.ColumnMessageInput.HeaderText = "MessageInput";
            this.ColumnMessageInput.Name = "ColumnMessageInput";
            this.ColumnMessageInput.ReadOnly = true;
            this.ColumnMessageInput.Visible = false;
            // 
            // ColumnMessageOutput
            // 
            this.ColumnMessageOutput.HeaderText = "MessageOutput";
            this.ColumnMessageOutput.Name = "ColumnMessageOutput";
            this.ColumnMessageOutput.ReadOnly = true;
            this.ColumnMessageOutput.Visible = false;
            // 
            // ColumnPolicy
            // 
            this.ColumnPolicy.HeaderText = "Policy";
            this.ColumnPolicy.Name = "ColumnPolicy";
            this.ColumnPolicy.ReadOnly = true;
            this.ColumnPolicy.Visible = false;
            // 
            // ColumnContractName
            // 
            this.ColumnContractName.HeaderText = "ContractName";
            this.ColumnContractName.Name = "ColumnContractName";
            this.ColumnContractName.ReadOnly = true;
            this.ColumnContractName.Visible = false;
            this.ColumnContractName.Width = 300;
            // 
            // tabControlMessages
            // 
            this.tabControlMessages.Controls.Add(this.tabPageInput);
            this.tabControlMessages.Controls.Add(this.tabPageOutput);
            this.tabControlMessages.Controls.Add(this.tabPagePolicy);
            this.tabControlMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMessages.Location = new System.Drawing.Point(0, 0);
            this.tabControlMessages.Name = "tabControlMessages";
            this.tabControlMessages.SelectedIndex = 0;
            this.tabControlMessages.Size = new System.Drawing.Size(793, 368);
            this.tabControlMessages.TabIndex = 0;
            this.tabControlMessages.DoubleClick += new System.EventHandler(this.tabControlMessages_DoubleClick);
            this.tabControlMessages.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlMessages_Selected);
            // 
            // tabPageInput
            // 
            this.tabPageInput.Controls.Add(this.messageUserControlInput);
            this.tabPageInput.Location = new System.Drawing.Point(4, 22);
            this.tabPageInput.Name = "tabPageInput";
            this.tabPageInput.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInput.Size = new System.Drawing.Size(785, 342);
            this.tabPageInput.TabIndex = 0;
            this.tabPageInput.Text = "MessageInput";
            this.tabPageInput.UseVisualStyleBackColor = true;
            // 
            // messageUserControlInput
            // 
            this.messageUserControlInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageUserControlInput.BackColor = System.Drawing.Color.LightSkyBlue;
            this.messageUserControlInput.EnableXmlNotepadHeaders = false;
            this.messageUserControlInput.Location = new System.Drawing.Point(3, 3);
            this.messageUserControlInput.MinimumSize = new System.Drawing.Size(470, 0);
            this.messageUserControlInput.Name = "messageUserControlInput";
            this.messageUserControlInput.Size = new System.Drawing.Size(779, 338);
            this.messageUserControlInput.TabIndex = 0;
            // 
            // tabPageOutput
            // 
            this.tabPageOutput.Controls.Add(this.messageUserControlOutput);
            this.tabPageOutput.Location = new System.Drawing.Point(4, 22);
            this.tabPageOutput.Name = "tabPageOutput";
            this.tabPageOutput.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOutput.Size = new System.Drawing.Size(785, 342);
            this.tabPageOutput.TabIndex = 1;
            this.tabPageOutput.Text = "MessageOutput";
            this.tabPageOutput.UseVisualStyleBackColor = true;
            // 
            // messageUserControlOutput
            // 
            this.messageUserControlOutput.BackColor = System.Drawing.Color.LightSkyBlue;
            this.messageUserControlOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageUserControlOutput.EnableXmlNotepadHeaders = false;
            this.messageUserControlOutput.Location = new System.Drawing.Point(3, 3);
            this.messageUserControlOutput.MinimumSize = new System.Drawing.Size(470, 0);
            this.messageUserControlOutput.Name = "messageUserControlOutput";
            this.messageUserControlOutput.Size = new System.Drawing.Size(779, 336);
            this.messageUserControlOutput.TabIndex = 0;
            // 
            // tabPagePolicy
            // 
            this.tabPagePolicy.Controls.Add(this.textBoxPolicy);
            this.tabPagePolicy.Location = new System.Drawing.Point(4, 22);
            this.tabPagePolicy.Name = "tabPagePolicy";
            this.tabPagePolicy.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePolicy.Size = new System.Drawing.Size(785, 342);
            this.tabPagePolicy.TabIndex = 2;
            this.tabPagePolicy.Text = "Policy";
            this.tabPagePolicy.UseVisualStyleBackColor = true;
            // 
            // textBoxPolicy
            // 
            this.textBoxPolicy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPolicy.Location = new System.Drawing.Point(3, 3);
            this.textBoxPolicy.Multiline = true;
            this.textBoxPolicy.Name = "textBoxPolicy";
            this.textBoxPolicy.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxPolicy.Size = new System.Drawing.Size(779, 336);
            this.textBoxPolicy.TabIndex = 2;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "empty.bmp");
            this.imageList1.Images.SetKeyName(1, "action_apply.png");
            // 
            // OperationsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.MinimumSize = new System.Drawing.Size(470, 0);
            this.Name = "OperationsUserControl";
            this.Size = new System.Drawing.Size(793, 536);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOperations)).EndInit();
            this.tabControlMessages.ResumeLayout(false);
            this.tabPageInput.ResumeLayout(false);
            this.tabPageOutput.ResumeLayout(false);
            this.tabPagePolicy.ResumeLayout(false);
            this.tabPagePolicy.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region public
        /// <summary>
        /// Raised after a click toggles a row's Select checkbox; the args carry only the new
        /// checked state.
        /// </summary>
        public event SelectEventHandler RaiseEventOperationSelected;
        /// <summary>
        /// Raised on every click that lands on a row, with the checked state, id and name of the
        /// selected row.
        /// </summary>
        public event SelectEventHandler RaiseEventOperationSelect;
        /// <summary>
        /// Raised only when the clicked row differs from the one whose messages were last loaded.
        /// </summary>
        public event EventHandler RaiseEventOperationSelectChanged;
        /// <summary>
        /// Raised by DeleteSelectedOperation when the grid does not have exactly one selected row.
        /// </summary>
        public event EventHandler RaiseEventNoOperation;

        /// <summary>
        /// Usercontrol constructor.
        /// </summary>
        public OperationsUserControl()
        {
            // The columns must exist before the lines below index them by name.
            InitializeComponent();
            // Default setings for dataGridViewOperations
            dataGridViewOperations.Columns["ColumnSelect"].Visible = false;
            // Both columns stay hidden until EnableSelectOperation or an import load shows them.
            dataGridViewOperations.Columns["ColumnExist"].Visible = false;
        }

        /// <summary> 
        /// Release resources for the snapin. Since the snap-in view isn't 
        /// using the mmcFormView, this method doesn't have to call Dispose on 
        /// the mmcFormView.
        /// </summary>
        protected override void DestroyHandle()
        {
            // Release resources for the snap-in.
            Cleanup();
            // The nested message controls release their resources before the base class destroys
            // this control's handle.
            base.DestroyHandle();
       }

        /// <summary>
        /// Cleanup the addin resources
        /// </summary>
        public void Cleanup()
        {
            // Delegates to the two nested message controls, which are the only resources this
            // method releases.
            messageUserControlInput.Cleanup();
            messageUserControlOutput.Cleanup();
        }

        /// <summary>
        /// Clear Control properties
        /// </summary>
        public void ClearOperations()
        {
            // Also called by both load paths when no operation rows were produced, so the message
            // tabs never show the previous operation's data.
            dataGridViewOperations.Rows.Clear();
            messageUserControlInput.DefaultProperties();
            messageUserControlOutput.DefaultProperties();
        }

        /// <summary>
        /// Clear the selected status for all operations
        /// </summary>
        public void ClearSelectedOperations()
        {
            // Only unchecks the Select cells; the rows, the current selection and the shown
            // messages are left as they are.
            foreach (DataGridViewRow row in dataGridViewOperations.Rows)
            {
                row.Cells["ColumnSelect"].Value = false;
            }
        }

        /// <summary>
        /// virtual Initialize method, customized in derived class
        /// </summary>
        /// <param name="view"></param>
        public virtual void Initialize(FormView view)
        {
            // Use the Dock property to fill all the available space remaining in
            // the view.
            Dock = DockStyle.Fill;

            // Set up the FormView object.
            this.view = view;

            // Gives the grid one third of the available height, e.g. a client height of 536 yields
            // a splitter distance of 178.
            splitContainer1.SplitterDistance = splitContainer1.ClientSize.Height / 3;

            // The nested custom control could be implemented as in the base implementation
            messageUserControlInput.Initialize(view);
            messageUserControlOutput.Initialize(view);

            // Default setings for the containees
            messageUserControlInput.DefaultProperties();
            messageUserControlOutput.DefaultProperties();
            // Rows are then shown in ascending name order.
            dataGridViewOperations.Sort(dataGridViewOperations.Columns["ColumnName"], ListSortDirection.Ascending);
        }
        /// <summary>
        /// enable select operation column
        /// </summary>
        public bool EnableSelectOperation
        {
            // Only the visibility of the Select column changes; a row's checkbox can be toggled
            // only when its own EnableSelect cell is true as well.
            get { return dataGridViewOperations.Columns["ColumnSelect"].Visible; }
            set { dataGridViewOperations.Columns["ColumnSelect"].Visible = value; }
        }

        /// <summary>
        /// List Of selected operations
        /// </summary>
        public List<OperationDescriptionEx> SelectedOperations
        {
            // ListOfOperations with only the checked rows; the contents of each entry depend on
            // whether the grid is in import or repository mode.
            get { return ListOfOperations(true); }
        }

        /// <summary>
        /// List Of all operations
        /// </summary>
        public List<OperationDescriptionEx> AllOperations
        {
            get { return ListOfOperations(false); }
        }

        /// <summary>
        /// returns the selection operation row 
        /// </summary>
        public Guid? SelectedOperation
        {
            get
            {
                // MultiSelect is off, so at most one row can be selected. The ColumnId cell must
                // hold a GUID string, which the repository load writes for every row.
                if (dataGridViewOperations.SelectedRows.Count == 1)
                    return new Guid((string)(dataGridViewOperations.SelectedRows[0].Cells["ColumnId"].Value));
                return null;
            }
        }

        /// <summary>
        /// Return total number of selected operations
        /// </summary>
        public int NumberOfSelectedOperations
        {
            get
            {
                int count = 0;
                foreach (DataGridViewRow row in dataGridViewOperations.Rows)
                {
                    // The cast expects a bool in every Select cell, which both load paths write.
                    if (!(bool)row.Cells["ColumnSelect"].Value)
                        continue;
                    count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Check each operation is already in repository
        /// </summary>
        public void UpdateStatus()
        {
            // Each row is matched by name only, so an operation stored under the same name from a
            // different source still marks the row as existing.
            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            try
            {
                Operation operation = null;
                foreach (DataGridViewRow row in dataGridViewOperations.Rows)
                {
                    string operationName = (string)row.Cells["ColumnName"].Value;
                    // Runs one repository query per grid row.
                    operation = dataContext.Operations.FirstOrDefault(o => o.name == operationName);
                    row.Cells["ColumnExist"].Value = operation != null;
                }
            }
            catch { }   // ignore, default is false
        }

        /// <summary>
        /// Update the grid MessageInput column using this.ActionProperty
        /// </summary>
        public void UpdateMessageActionProperty(string contractName, string contractNamespace)
        {
            // Acts only on the first selected row and does nothing when none is selected.
            if (dataGridViewOperations.SelectedRows.Count > 0)
            {
                string action = (string)dataGridViewOperations.SelectedRows[0].Cells["ColumnAction"].Value;
                string replyAction = (string)dataGridViewOperations.SelectedRows[0].Cells["ColumnReplyAction"].Value;
                string operationName = (string)dataGridViewOperations.SelectedRows[0].Cells["ColumnName"].Value;

                // Only the namespace gets a default; contractName and the row's name are used as
                // given.
                if (string.IsNullOrEmpty(contractNamespace))
                    contractNamespace = "http://tempuri.org";
                messageUserControlInput.ActionProperty = string.IsNullOrEmpty(action) ? string.Format("{0}/{1}/{2}Request", contractNamespace.Trim('/'), contractName, operationName) : action;
                messageUserControlOutput.ActionProperty = string.IsNullOrEmpty(replyAction) ? string.Format("{0}/{1}/{2}Response", contractNamespace.Trim('/'), contractName, operationName) : replyAction;
            }
        }

        public void UpdateMessageActionProperty()
        {
            if (dataGridViewOperations.SelectedRows.Count > 0)
            {
                string action = (string)dataGridViewOperations.SelectedRows[0].Cells["ColumnAction"].Value;
                string replyAction = (string)dataGridViewOperations.SelectedRows[0].Cells["ColumnReplyAction"].Value;

                // Unlike the overload above, an empty or "*" action builds nothing and leaves the
                // message control's current action property unchanged.
                if (!string.IsNullOrEmpty(action) && action != "*")
                    messageUserControlInput.ActionProperty = action;
                if (!string.IsNullOrEmpty(replyAction) && replyAction != "*")
                    messageUserControlOutput.ActionProperty = replyAction;
            }
        }

        /// <summary>
        /// Check compilation conditions or ask user when it doesn't work
        /// </summary>
        public void CompileOperation(Guid? opId)
        {
            // The first attempt lets the helper choose the serializer; later attempts force a
            // specific one.
            SerializerOption option = new SerializerOption() { Serializer = SerializerTypes.AutoSerializer, Format = SerializerFormat.Default };
            // The overload returns true only when compilation threw and the user pressed Retry, so
            // each Retry moves on to the next serializer: automatic, then DataContractSerializer,
            // then XmlSerializer; pressing Retry after the third failure shows the summary box,
            // while Abort or Ignore at any step stops the chain.
            if (CompileOperation(opId, option))
            {
                option.Serializer = SerializerTypes.DataContractSerializer;
                if (CompileOperation(opId, option))
                {
                    option.Serializer = SerializerTypes.XmlSerializer;
                    if (CompileOperation(opId, option))
                        MessageBox.Show("Compilation failed for all serializers", "Compile resource");
                }
            }
        }

        /// <summary>
        /// Compile a wcf service and create the associated temp folder 
        /// </summary>
        public bool CompileOperation(Guid? opId, SerializerOption option)
        {
            // A successful compile and an Abort or Ignore answer both leave this false, which ends
            // the caller's retry chain.
            bool fRetry = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                #region check usage
                if (!opId.HasValue)
                    throw new Exception("Internal Error: missing operation id");

                LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                Operation op = dataContext.Operations.FirstOrDefault(o => o.id == opId);
                if (op == null)
                    throw new Exception("The operation doesn't exist in the repository");

                #endregion

                // Generates types for the operation's stored input and output message ids with the
                // given serializer option; the operation name comes from the repository row, not
                // from the grid.
                WsdlHelper.CreateOperationTypes(dataContext, op.inputMessageId, op.outputMessageId, null, null, true, op.name, option);
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when present, and the serializer name
                // in the caption shows which attempt failed.
                fRetry = MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Compile resource by " + option.Serializer.ToString(), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand) == DialogResult.Retry;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return fRetry;
        }
        #endregion

        #region protected
        /// <summary>
        /// Forced operation click to synchronize the protection level
        /// Note: must be catched by the higher level control
        /// </summary>
        protected virtual void OnOperationClick()
        {
        }
        #endregion

        #region Events
        private void dataGridViewOperations_MouseClick(object sender, MouseEventArgs e)
        {
            DataGridView dataGrid = sender as DataGridView;
            DataGridView.HitTestInfo hitTest = dataGrid.HitTest(e.X, e.Y);

            // A negative row index means the click hit a column header or the empty area below the
            // rows, so nothing is selected or raised.
            if (hitTest.RowIndex < 0)
                return;

            // Derived controls get a chance to react before the row selection and events below.
            OnOperationClick();
            // Assume it is selected
            dataGridViewOperations.Rows[hitTest.RowIndex].Selected = true;

            // The grid is read-only, so the Select checkbox never changes by itself; it is toggled
            // here, and only when the row's EnableSelect cell converts to true and the click fell
            // in the Select column.
            if (Convert.ToBoolean(dataGridViewOperations.Rows[hitTest.RowIndex].Cells["ColumnEnableSelect"].Value)
                && hitTest.ColumnIndex == dataGridViewOperations.Columns["ColumnSelect"].Index)
            {
                // Assumes the Select cell already holds a bool, as both load paths write one.
                dataGridViewOperations.Rows[hitTest.RowIndex].Cells["ColumnSelect"].Value = !(bool)dataGridViewOperations.Rows[hitTest.RowIndex].Cells["ColumnSelect"].Value;

                // Raise event 
                if (RaiseEventOperationSelected != null)
                {
                    RaiseEventOperationSelected(sender, new SelectEventArgs()
                    {
                        IsSelected = (bool)dataGridViewOperations.Rows[hitTest.RowIndex].Cells["ColumnSelect"].Value
                    });
                }
            }

            // Clicking the row that is already shown skips the reload, so repeated clicks don't
            // query the WSDL or repository again.
            if (selectedRow != hitTest.RowIndex)
            {
                selectedRow = hitTest.RowIndex;

                // A WsdlImporter in Tag marks import mode, where messages are read from the WSDL
                // by contract and operation name; otherwise the row's Id is parsed and messages
                // come from the repository.
                if (dataGrid.Tag is WsdlImporter)
                {
                    WsdlImporter importer = dataGrid.Tag as WsdlImporter;
                    string name = (string)dataGridViewOperations.Rows[hitTest.RowIndex].Cells["ColumnName"].Value;
                    string cName = (string)dataGridViewOperations.Rows[hitTest.RowIndex].Cells["ColumnContractName"].Value;
                    LoadMessages(importer, cName, name);
                }
                else
                {
                    string id = (string)dataGridViewOperations.Rows[hitTest.RowIndex].Cells["ColumnId"].Value;
                    LoadMessages(new Guid(id));
                }

                if (RaiseEventOperationSelectChanged != null)
                {
                    RaiseEventOperationSelectChanged(sender, new EventArgs());
                }
            }

            // This event fires on every row click, after any toggle and reload, so its args
            // reflect the toggled state.
            if (RaiseEventOperationSelect != null)
            {

                // Reads from the selected row, which the earlier line made the clicked one.
                bool bIsSelected = (bool)(dataGridViewOperations.SelectedRows[0].Cells["ColumnSelect"].Value);
                string id = (string)(dataGridViewOperations.SelectedRows[0].Cells["ColumnId"].Value);
                string name = (string)(dataGridViewOperations.SelectedRows[0].Cells["ColumnName"].Value);
                RaiseEventOperationSelect(sender, new SelectEventArgs() { IsSelected = bIsSelected, Id = id, Name = name });
            }
        }

        private void dataGridViewOperations_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DataGridView dataGrid = sender as DataGridView;
            DataGridView.HitTestInfo hitTest = dataGrid.HitTest(e.X, e.Y);

            if (hitTest.RowIndex < 0)
                return;
            // With Panel1MinSize at 112 this puts the splitter at 114, shrinking the grid to
            // little more than its minimum so the message tabs get most of the height.
            splitContainer1.SplitterDistance = splitContainer1.Panel1MinSize + 2;
        }

        /// <summary>
        /// Sets the splitter to exactly Panel1MinSize, the smallest grid height the split container
        /// permits.
        /// </summary>
        private void tabControlMessages_DoubleClick(object sender, EventArgs e)
        {
            // Max Size for messages
            splitContainer1.SplitterDistance = splitContainer1.Panel1MinSize;
        }
        private void tabControlMessages_Selected(object sender, TabControlEventArgs e)
        {
         }


        /// <summary>
        /// Import-mode message loader: each message tab is removed when the WSDL has no such
        /// message for the operation and reinserted in its place when one exists.
        /// </summary>
        private void LoadMessages(WsdlImporter importer, string contractName, string operationName)
        {
            // Show the exist flag
            dataGridViewOperations.Columns["ColumnExist"].Visible = true;

            // Looked up by contract name and operation name, so the importer must still hold the
            // contract that filled the grid.
            MessageProperties message = WsdlHelper.GetInputMessage(importer, contractName, operationName);
            if (message == null)
            {
                // The Policy tab is never removed, so TabPages[0] still exists after both message
                // tabs are gone.
                tabControlMessages.TabPages.Remove(tabPageInput);
                tabControlMessages.SelectedTab = tabControlMessages.TabPages[0];
            }
            else
            {
                if (!tabControlMessages.TabPages.Contains(tabPageInput))
                {
                    tabControlMessages.TabPages.Insert(0, tabPageInput);
                    tabControlMessages.SelectedTab = tabControlMessages.TabPages[0];
                }
                messageUserControlInput.ShowProperties(message);
            }

            // Same lookup for the output side; a one-way operation typically has no output
            // message, which leaves only MessageInput and Policy.
            message = WsdlHelper.GetOutputMessage(importer, contractName, operationName);
            if (message == null)
            {
                tabControlMessages.TabPages.Remove(tabPageOutput);
                tabControlMessages.SelectedTab = tabControlMessages.TabPages[0];
            }
            else
            {
                if (!tabControlMessages.TabPages.Contains(tabPageOutput))
                {
                    // Puts MessageOutput after MessageInput when that tab is present and first
                    // otherwise, keeping the order Input, Output, Policy.
                    int index = tabControlMessages.TabPages.Contains(tabPageInput) ? 1 : 0;
                    tabControlMessages.TabPages.Insert(index, tabPageOutput);
                    tabControlMessages.SelectedTab = tabControlMessages.TabPages[0];
                }
                messageUserControlOutput.ShowProperties(message);
            }
        }
        #endregion

        #region Operation Selection for Import Wsdl

        /// <summary>
        /// Load the wsdlImporter
        /// </summary>
        public void LoadOperations(WsdlImporter importer, string contractName)
        {
            // A null importer returns before anything changes, leaving the previous rows, Tag and
            // selection in place.
            if (importer == null)
                return;
            try
            {
                this.contractName = contractName;
                // Storing the importer switches the grid into import mode for clicks,
                // ListOfOperations and SaveOperations; the repository loader sets Tag back to
                // null.
                dataGridViewOperations.Tag = importer;
                dataGridViewOperations.Rows.Clear();
                // Reset with the rows so the first click after a reload always loads its messages.
                selectedRow = -1;
                // for WCF v3.5, there is no way to pass the documentation annotation 

                System.Web.Services.Description.PortTypeCollection portTypes = importer.WsdlDocuments[0].PortTypes;
                // Documentation is taken only from the first port type of the first WSDL document
                // and matched to operations by name; without port types every row gets an empty
                // description.
                IEnumerable< System.Web.Services.Description.Operation> portTypeOperations = (portTypes != null && portTypes.Count > 0) ? portTypes[0].Operations.Cast< System.Web.Services.Description.Operation>() : null;
                foreach (ContractDescription contract in importer.ImportAllContracts())
                {
                    if (contract.Name == contractName)
                    {
                        foreach (OperationDescription op in contract.Operations)
                        {
                            // Name matching means two port-type operations with the same name both
                            // map to the first one.
                            System.Web.Services.Description.Operation operation = portTypeOperations == null ? null : portTypeOperations.FirstOrDefault(e => e.Name == op.Name);
                            // contract.Description does not liston the documentation annotation
                            string doc = operation == null ? string.Empty : operation.Documentation;
                            // Only a wildcard "*" action is kept from the imported messages; any
                            // other action leaves the cell empty, which
                            // UpdateMessageActionProperty then replaces with a built or stored
                            // value.
                            string action = (op.Messages != null && op.Messages.Count > 0 && op.Messages[0].Action == "*") ? "*" : string.Empty;
                            string replyAction = (op.Messages != null && op.Messages.Count > 1 && op.Messages[1].Action == "*") ? "*" : string.Empty;

                            dataGridViewOperations.Rows.Add(new object[] { true, false, false, op.Name, "1.0.0.0", action, replyAction,
                                 op.IsOneWay, op.IsInitiating, op.IsTerminating, op.ProtectionLevel.ToString(), doc, 
                                 "", "", "", "", "", "", "", contractName});
                        }
                        // Only the first contract with a matching name is listed.
                        break;
                    }
                }
                // When the contract was not found or has no operations, ClearOperations resets the
                // message tabs.
                if (dataGridViewOperations.Rows.Count > 0)
                {
                    string operationName = (string)dataGridViewOperations.Rows[0].Cells["ColumnName"].Value;
                    // Messages are loaded for the first operation in import order, before the sort
                    // below may move it off the top.
                    LoadMessages(importer, contractName, operationName);

                    UpdateStatus();
                    // UpdateStatus runs before sorting, marking each row's Exist checkbox by a
                    // repository name lookup.
                    dataGridViewOperations.Sort(dataGridViewOperations.Columns["ColumnName"], ListSortDirection.Ascending);
                }
                else
                {
                    ClearOperations();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Loading resource from wsdlImporter", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region SelectedOperation messages
        /// <summary>
        /// Returns true only when the single selected operation was removed and the transaction
        /// completed; every error is shown in a message box and yields false.
        /// </summary>
        public bool DeleteSelectedOperation()
        {
            bool fDeleted = false;
            IQueryable<GroupOfOperation> opGroups = null;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (dataGridViewOperations.SelectedRows.Count == 1)
                {
                    LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                    // The lookup, the reference check and the delete share one transaction scope,
                    // and the scope is disposed without Complete whenever an exception leaves it.
                    using (TransactionScope ts = new TransactionScope())
                    {
                        Guid id = new Guid((string)(dataGridViewOperations.SelectedRows[0].Cells["ColumnId"].Value));

                        Operation operation = dataContext.Operations.FirstOrDefault(e => e.id == id);
                        if (operation == null)
                            throw new Exception("Internal error: the requested operation doesn't exist in the repository");

                        // Each GroupOfOperation row links the operation to a contract, and any
                        // such link blocks the delete.
                        opGroups = dataContext.GroupOfOperations.Where(g => g.operationId == id);

                        // Count runs the query again for the message, so the number shown is read
                        // separately from the check.
                        if (opGroups.Count() > 0)
                            throw new Exception(string.Format("Delete denied. The Operation '{0}' is active by {1} contract(s):\r\n", operation.name, opGroups.Count()));

                        // And delete it
                        dataContext.Operations.DeleteOnSubmit(operation);
                        dataContext.SubmitChanges();

                        ts.Complete();
                    }
                    // Reached only after the using block has disposed the completed scope.
                    fDeleted = true;
                }
                else
                {
                    // Without exactly one selected row the host is notified instead of an error
                    // being shown.
                    if (RaiseEventNoOperation != null)
                        RaiseEventNoOperation(this, new EventArgs());
                }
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
        /// Load Operations in repository
        /// </summary>
        /// <param name="operationsTag">operationsTag: the ids of the operations to be shown as selected</param>
        public void LoadOperations(string operationsTag)
        {
            // Every row's Select cell is checked when its id string occurs anywhere in
            // operationsTag, so the tag can be a concatenation of ids.
            if (LoadOperations(null, operationsTag, true) > 0)
            {
                EnableSelectOperation = true;
                // Order by ColumnSelect to put selected items to the top in the order of the selected operations
                dataGridViewOperations.Sort(dataGridViewOperations.Columns["ColumnSelect"], ListSortDirection.Descending);
            }
        }

        /// <summary>
        /// Load Operations in repository
        /// </summary>
        /// <param name="bEnableSelect">bEnableSelect: shows the select column</param>
        public void LoadOperations(bool bEnableSelect)
        {
            if (LoadOperations(null, null, true) > 0)
            {
                EnableSelectOperation = bEnableSelect;
                dataGridViewOperations.Sort(dataGridViewOperations.Columns["ColumnName"], ListSortDirection.Ascending);
            }
        }
        /// <summary>
        /// Load Operations in repository
        /// </summary>
        /// <param name="contractId">contractId: if it is null, it will load all operations</param>
        public void LoadOperations(Guid? contractId)
        {
            // Unlike the other overloads, this one sorts only when more than one row was loaded
            // and never changes the Select column's visibility.
            if (LoadOperations(contractId, null, true) > 1)
            {
                dataGridViewOperations.Sort(dataGridViewOperations.Columns["ColumnName"], ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Repository loader behind the three public overloads; it returns the resulting row count,
        /// which is 0 after an error.
        /// </summary>
        public int LoadOperations(Guid? contractId, string operationsTag, bool bEnableSelect)
        {
            try
            {
                if (dataGridViewOperations.Columns.Count == 0)
                    throw new Exception("Internal Error: The dataGridViewOperations doesn't have columns");

                // The Exist flag only has meaning for imported rows, so it is hidden in repository
                // mode.
                dataGridViewOperations.Columns["ColumnExist"].Visible = false;

                // Clearing Tag switches clicks, ListOfOperations and SaveOperations to repository
                // mode.
                dataGridViewOperations.Tag = null;

                dataGridViewOperations.Rows.Clear();
                // Reset with the rows so the first click after a reload always loads its messages.
                selectedRow = -1;

                LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                IQueryable<Operation> operationQuery = null;

                if (!contractId.HasValue)
                {
                    operationQuery = dataContext.Operations;
                }
                else
                {
                    // With a contract id, only operations linked to it through GroupOfOperations
                    // are listed.
                    operationQuery = from o in dataContext.Operations
                                     join g in dataContext.GroupOfOperations on o.id equals g.operationId
                                     where g.contractId == contractId
                                     select o;
                }

                foreach (Operation operation in operationQuery)
                {
                    string id = operation.id.ToString();
                    // The 19 values fill the columns in order from EnableSelect through Policy;
                    // ContractName gets no value.
                    dataGridViewOperations.Rows.Add(new object[] { bEnableSelect, false, 
                        !string.IsNullOrEmpty(operationsTag) && operationsTag.IndexOf(id) >= 0,
                        operation.name, operation.version, 
                        operation.action, operation.replyAction, operation.isOneWay.ToString(), operation.isInitiating.ToString(), operation.isTerminating.ToString(),
                        operation.ProtectionLevel1.name, operation.description, operation.createdDT.ToString(), operation.updatedDT.ToString(), 
                        operation.sourceUrl, id, !operation.inputMessageId.HasValue ? string.Empty : operation.inputMessageId.ToString(), 
                        !operation.outputMessageId.HasValue ? string.Empty : operation.outputMessageId.ToString(),
                        !operation.policyId.HasValue ? string.Empty : operation.policyId.ToString()
                    });
                }

                // The first row's messages are shown right away; the row stays the one added first
                // even after the caller sorts.
                if (dataGridViewOperations.Rows.Count > 0)
                {
                    string id = (string)dataGridViewOperations.Rows[0].Cells["ColumnId"].Value;
                    LoadMessages(new Guid(id));
                }
                else
                {
                    ClearOperations();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The count is read after the catch, so a failure partway through reports the rows
            // added before it.
            return dataGridViewOperations.Rows.Count;
        }
        /// <summary>
        /// Save the selected operations along with the associated message 
        /// </summary>
        public void SaveOperations(Guid contractId, string contractName, string sourceUrl)
        {
            // Saves the checked rows of an imported contract: a new Operation and a
            // GroupOfOperation link for each, both inserted in one submit.
            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            // Disposed in the finally block; any exception skips Complete and propagates to the
            // caller, with nothing submitted.
            TransactionScope ts = new TransactionScope();

            try
            {
                WsdlImporter wsdlImporter = dataGridViewOperations.Tag as WsdlImporter;
                EntitySet<GroupOfOperation> operationGroups = new EntitySet<GroupOfOperation>();
                Collection<Operation> operations = new Collection<Operation>();
                int opsCount = 0;

                foreach (DataGridViewRow row in dataGridViewOperations.Rows)
                {
                    // Unchecked rows are skipped and not counted, so a grid with no checked rows
                    // ends in the "No operation" exception.
                    if (!(bool)row.Cells["ColumnSelect"].Value)
                        continue;
                    opsCount++;
                    string operationName = (string)row.Cells["ColumnName"].Value;
                    bool isOneWay = Convert.ToBoolean(row.Cells["ColumnIsOneWay"].Value);
                    // The grid's protection level text is matched to a repository ProtectionLevel
                    // by prefix, e.g. an imported value "EncryptAndSign" matches a stored name
                    // starting with "EncryptAndSign".
                    byte protectionLevel = dataContext.ProtectionLevels.FirstOrDefault(e => e.name.StartsWith((string)row.Cells["ColumnProtectionLevel"].Value)).id;
                    string description = (string)row.Cells["ColumnDescription"].Value;

                    MessageProperties inputMessage = WsdlHelper.GetMessage(wsdlImporter, contractName, operationName, (int)DirectionType.Input);
                    MessageProperties outputMessage = WsdlHelper.GetMessage(wsdlImporter, contractName, operationName, (int)DirectionType.Output);
                    if (inputMessage != null)
                        inputMessage.SourceUrl = sourceUrl;
                    if (outputMessage != null)
                        outputMessage.SourceUrl = sourceUrl;

                    //Save operation to dataContext, the Message is already there
                    Operation operation = dataContext.Operations.FirstOrDefault(e => e.name == operationName && e.sourceUrl == sourceUrl);
                    // An operation is a duplicate when both its name and source URL match a stored
                    // one; a single duplicate aborts the whole save.
                    if (operation == null)
                    {
                        // Message rows are saved by the nested message controls while the
                        // operation is built, and their returned ids are stored; descriptions
                        // longer than 512 characters are cut to their first 512, e.g. 700
                        // characters keep 512.
                        operation = new Operation()
                        {
                            id = Guid.NewGuid(),
                            name = operationName,
                            version = (string)row.Cells["ColumnVersion"].Value,
                            action = (string)row.Cells["ColumnAction"].Value,
                            replyAction = (string)row.Cells["ColumnReplyAction"].Value,
                            isOneWay = isOneWay,
                            isInitiating = Convert.ToBoolean(row.Cells["ColumnIsInitiating"].Value),
                            isTerminating = Convert.ToBoolean(row.Cells["ColumnIsTerminating"].Value),
                            protectionLevel = protectionLevel,

                            inputMessageId = inputMessage == null ? (Guid?)null : messageUserControlInput.SaveMessage(inputMessage, wsdlImporter),
                            outputMessageId = outputMessage == null ? (Guid?)null : messageUserControlOutput.SaveMessage(outputMessage, wsdlImporter),
                            createdDT = DateTime.Now,
                            description = description == null ? "" : description.Substring(0, Math.Min(512, description.Length)),

                            sourceUrl = sourceUrl
                        };

                        // Collected rather than inserted here, so nothing is queued until every
                        // checked row has passed the duplicate check.
                        operations.Add(operation);
                        operationGroups.Add(new GroupOfOperation()
                        {
                            id = Guid.NewGuid(),
                            contractId = contractId,
                            operationId = operation.id
                        });
                    }
                    else
                    {
                        // Thrown from inside the loop, so rows after the duplicate are not
                        // examined.
                        throw new Exception(string.Format("The operation '{0}' already exists in the repository", operation.name));
                    }
                }

                // Checked after the loop so that an empty selection is reported instead of
                // submitting nothing.
                if (opsCount == 0)
                    throw new Exception("No operation for import has been selected");

                dataContext.Operations.InsertAllOnSubmit(operations);
                dataContext.GroupOfOperations.InsertAllOnSubmit(operationGroups);
                // Operations and their contract links go to the database in one SubmitChanges
                // inside the scope.
                dataContext.SubmitChanges();
                ts.Complete();
            }
            finally
            {
                // Disposing without Complete, as on any exception above, leaves the scope
                // uncompleted.
                if (ts != null) ts.Dispose();
            }


        }
        #endregion
        #region private
        private void UpdateOperationActionAndReplyProperties()
        {
            LocalRepositoryConsole.Views.UpdatePropertyForm updatePropertyForm = new LocalRepositoryConsole.Views.UpdatePropertyForm("Action", "this.textBoxAction.Text");
            if (updatePropertyForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Saving resource", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        /// <summary>
        /// Repository-mode message loader; it throws when the id is not found, and the calling
        /// click handler does not catch that.
        /// </summary>
        private void LoadMessages(Guid operationId)
        {
            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            Operation operation = dataContext.Operations.FirstOrDefault(e => e.id == operationId);
            if (operation == null)
                throw new Exception("Operation doesn't exist in the repository");

            // A null inputMessageId matches no message, so the input tab is removed.
            Message message = dataContext.Messages.FirstOrDefault(e => e.id == operation.inputMessageId);
            if (message != null)
            {
                if (!tabControlMessages.TabPages.Contains(tabPageInput))
                {
                    tabControlMessages.TabPages.Insert(0, tabPageInput);
                    tabControlMessages.SelectedTab = tabControlMessages.TabPages[0];
                }
                // Direction maps the stored flag true to "Output" and false to "Input"; body and
                // headers become empty strings when null.
                MessageProperties properties = new MessageProperties()
                {
                    Id = message.id.ToString(),
                    Action = message.action,
                    Name = message.name,
                    Version = message.version,
                    ProtectionLevel = message.ProtectionLevel1.name,
                    Direction = message.direction ? "Output" : "Input",
                    Schema = message.Schema.@namespace,
                    Type = message.schemaType,
                    Description = message.description,
                    CreatedDT = message.createdDT.ToString(),
                    Body = message.body == null ? string.Empty : message.body.ToString(),
                    Headers = message.headers == null ? string.Empty : message.headers.ToString()
                };
                messageUserControlInput.ShowProperties(properties);
            }
            else
            {
                tabControlMessages.TabPages.Remove(tabPageInput);
                tabControlMessages.SelectedTab = tabControlMessages.TabPages[0];
            }

            // The output side repeats the input steps with outputMessageId and the second message
            // control.
            message = dataContext.Messages.FirstOrDefault(e => e.id == operation.outputMessageId);
            if (message != null)
            {
                if (!tabControlMessages.TabPages.Contains(tabPageOutput))
                {
                    // Keeps the output tab after the input tab when that tab is present, as in the
                    // import-mode loader.
                    int index = tabControlMessages.TabPages.Contains(tabPageInput) ? 1 : 0;
                    tabControlMessages.TabPages.Insert(index, tabPageOutput);
                    tabControlMessages.SelectedTab = tabControlMessages.TabPages[0];
                }
                MessageProperties properties = new MessageProperties()
                {
                    Id = message.id.ToString(),
                    Action = message.action,
                    Name = message.name,
                    Version = message.version,
                    ProtectionLevel = message.ProtectionLevel1.name,
                    Direction = message.direction ? "Output" : "Input",
                    Schema = message.Schema.@namespace,
                    Type = message.schemaType,
                    Description = message.description,
                    CreatedDT = message.createdDT.ToString(),
                    Body = message.body == null ? string.Empty : message.body.ToString(),
                    Headers = message.headers == null ? string.Empty : message.headers.ToString()
                };
                messageUserControlOutput.ShowProperties(properties);
            }
            else
            {
                tabControlMessages.TabPages.Remove(tabPageOutput);
                tabControlMessages.SelectedTab = tabControlMessages.TabPages[0];
            }

        }

        /// <summary>
        /// Builds one entry per row (or per checked row) in current grid order; each entry carries
        /// either the repository Id or the imported OperationDescription, never both.
        /// </summary>
        private List<OperationDescriptionEx> ListOfOperations(bool bOnlySelected)
        {
            // In import mode the contract is found again by the stored contractName, calling
            // ImportAllContracts on every read; in repository mode contract stays null.
            ContractDescription contract = (dataGridViewOperations.Tag is WsdlImporter) ? (dataGridViewOperations.Tag as WsdlImporter).ImportAllContracts().FirstOrDefault(e => e.Name == this.contractName) : null;
            List<OperationDescriptionEx> ops = new List<OperationDescriptionEx>();
            foreach (DataGridViewRow row in dataGridViewOperations.Rows)
            {
                // The bool cast needs a value in every Select cell, which both loaders write.
                if (bOnlySelected && !(bool)row.Cells["ColumnSelect"].Value)
                    continue;
                string opName = (string)row.Cells["ColumnName"].Value;
                string id = (string)row.Cells["ColumnId"].Value;
                // Imported rows have an empty Id, so only repository rows produce an Id entry; an
                // import-mode row whose name matches no contract operation gets a null
                // OperationDescription.
                if (contract == null)
                    ops.Add(new OperationDescriptionEx() { Id = id });
                else
                    ops.Add(new OperationDescriptionEx() { OperationDescription = contract.Operations.FirstOrDefault(e => e.Name == opName) });
            }
            return ops;
        }
        #endregion
    }
}
