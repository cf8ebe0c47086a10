namespace LocalRepositoryConsole.UserControls
{
    using System.Windows.Forms;

    public partial class MessagesUserControl: UserControl, Microsoft.ManagementConsole.IFormViewControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridViewMessages = new System.Windows.Forms.DataGridView();
            this.messageUserControl1 = new LocalRepositoryConsole.UserControls.MessageUserControl();
            this.ColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDirection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSchemaNamespace = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSchemaType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnProtectionLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCreatedDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSourceUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMessages)).BeginInit();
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
            this.splitContainer1.Panel1.Controls.Add(this.dataGridViewMessages);
            this.splitContainer1.Panel1MinSize = 112;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.messageUserControl1);
            this.splitContainer1.Size = new System.Drawing.Size(887, 478);
            this.splitContainer1.SplitterDistance = 188;
            this.splitContainer1.TabIndex = 1;
            // 
            // dataGridViewMessages
            // 
            this.dataGridViewMessages.AllowUserToAddRows = false;
            this.dataGridViewMessages.AllowUserToDeleteRows = false;
            this.dataGridViewMessages.AllowUserToOrderColumns = true;
            this.dataGridViewMessages.AllowUserToResizeRows = false;
            this.dataGridViewMessages.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMessages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewMessages.ColumnHeadersHeight = 25;
            this.dataGridViewMessages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewMessages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSelect,
            this.ColumnName,
            this.ColumnVersion,
            this.ColumnAction,
            this.ColumnDirection,
            this.ColumnSchemaNamespace,
            this.ColumnSchemaType,
            this.ColumnProtectionLevel,
            this.ColumnCreatedDT,
            this.ColumnDescription,
            this.ColumnSourceUrl,
            this.ColumnId});
            this.dataGridViewMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMessages.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewMessages.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewMessages.MultiSelect = false;
            this.dataGridViewMessages.Name = "dataGridViewMessages";
            this.dataGridViewMessages.ReadOnly = true;
            this.dataGridViewMessages.RowHeadersVisible = false;
            this.dataGridViewMessages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMessages.Size = new System.Drawing.Size(887, 188);
            this.dataGridViewMessages.TabIndex = 0;
            this.dataGridViewMessages.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewMessages_MouseClick);
            this.dataGridViewMessages.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewMessages_MouseDoubleClick);
            // 
            // messageUserControl1
            // 
            this.messageUserControl1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.messageUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageUserControl1.EnableXmlNotepadHeaders = false;
            this.messageUserControl1.Location = new System.Drawing.Point(0, 0);
            this.messageUserControl1.MinimumSize = new System.Drawing.Size(470, 0);
            this.messageUserControl1.Name = "messageUserControl1";
            this.messageUserControl1.Size = new System.Drawing.Size(887, 286);
            this.messageUserControl1.TabIndex = 0;
            // 
            // ColumnSelect
            // 
            this.ColumnSelect.HeaderText = "Select";
            this.ColumnSelect.MinimumWidth = 40;
            this.ColumnSelect.Name = "ColumnSelect";
            this.ColumnSelect.ReadOnly = true;
            this.ColumnSelect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnSelect.Width = 40;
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
            // ColumnAction
            // 
            this.ColumnAction.HeaderText = "Action";
            this.ColumnAction.Name = "ColumnAction";
            this.ColumnAction.ReadOnly = true;
            this.ColumnAction.Width = 300;
            // 
            // ColumnDirection
            // 
            this.ColumnDirection.HeaderText = "Direction";
            this.ColumnDirection.Name = "ColumnDirection";
            this.ColumnDirection.ReadOnly = true;
            this.ColumnDirection.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnDirection.Width = 50;
            // 
            // ColumnSchemaNamespace
            // 
            this.ColumnSchemaNamespace.HeaderText = "SchemaNamespace";
            this.ColumnSchemaNamespace.Name = "ColumnSchemaNamespace";
            this.ColumnSchemaNamespace.ReadOnly = true;
            this.ColumnSchemaNamespace.Width = 150;
            // 
            // ColumnSchemaType
            // 
            this.ColumnSchemaType.HeaderText = "SchemaType";
            this.ColumnSchemaType.Name = "ColumnSchemaType";
            this.ColumnSchemaType.ReadOnly = true;
            this.ColumnSchemaType.Width = 150;
            // 
            // ColumnProtectionLevel
            // 
            this.ColumnProtectionLevel.HeaderText = "ProtectionLevel";
            this.ColumnProtectionLevel.Name = "ColumnProtectionLevel";
            this.ColumnProtectionLevel.ReadOnly = true;
            this.ColumnProtectionLevel.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnProtectionLevel.Width = 90;
            // 
            // ColumnCreatedDT
            // 
            this.ColumnCreatedDT.HeaderText = "CreatedDT";
            this.ColumnCreatedDT.Name = "ColumnCreatedDT";
            this.ColumnCreatedDT.ReadOnly = true;
            this.ColumnCreatedDT.Width = 130;
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.HeaderText = "Description";
            this.ColumnDescription.Name = "ColumnDescription";
            this.ColumnDescription.ReadOnly = true;
            this.ColumnDescription.Width = 200;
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
            // MessagesUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.MinimumSize = new System.Drawing.Size(470, 0);
            this.Name = "MessagesUserControl";
            this.Size = new System.Drawing.Size(887, 478);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMessages)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dataGridViewMessages;
        private LocalRepositoryConsole.UserControls.MessageUserControl messageUserControl1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAction;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDirection;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSchemaNamespace;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSchemaType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnProtectionLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCreatedDT;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSourceUrl;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
    }
}
