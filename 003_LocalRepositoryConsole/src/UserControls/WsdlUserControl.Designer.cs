namespace LocalRepositoryConsole.UserControls
{
	partial class WsdlUserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.dataGridViewWsdl = new System.Windows.Forms.DataGridView();
			this.ColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnTopic = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnCreatedDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnUpdatedDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageMetadata = new System.Windows.Forms.TabPage();
			this.xmlNotepadPanelControl1 = new ESBconsole.UserControls.XmlNotepadPanelControl();
			this.tabPageTester = new System.Windows.Forms.TabPage();
			this.metadataTestUserControl1 = new LocalRepositoryConsole.UserControls.MetadataTestUserControl();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewWsdl)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPageMetadata.SuspendLayout();
			this.tabPageTester.SuspendLayout();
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
			this.splitContainer1.Panel1.Controls.Add(this.dataGridViewWsdl);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
			this.splitContainer1.Size = new System.Drawing.Size(887, 478);
			this.splitContainer1.SplitterDistance = 188;
			this.splitContainer1.TabIndex = 1;
			// 
			// dataGridViewWsdl
			// 
			this.dataGridViewWsdl.AllowUserToAddRows = false;
			this.dataGridViewWsdl.AllowUserToDeleteRows = false;
			this.dataGridViewWsdl.AllowUserToOrderColumns = true;
			this.dataGridViewWsdl.AllowUserToResizeRows = false;
			this.dataGridViewWsdl.BackgroundColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewWsdl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewWsdl.ColumnHeadersHeight = 25;
			this.dataGridViewWsdl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridViewWsdl.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSelect,
            this.ColumnName,
            this.ColumnTopic,
            this.ColumnVersion,
            this.ColumnCreatedDT,
            this.ColumnUpdatedDT,
            this.ColumnDescription,
            this.ColumnId});
			this.dataGridViewWsdl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewWsdl.GridColor = System.Drawing.SystemColors.ControlLight;
			this.dataGridViewWsdl.Location = new System.Drawing.Point(0, 0);
			this.dataGridViewWsdl.MultiSelect = false;
			this.dataGridViewWsdl.Name = "dataGridViewWsdl";
			this.dataGridViewWsdl.ReadOnly = true;
			this.dataGridViewWsdl.RowHeadersVisible = false;
			this.dataGridViewWsdl.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewWsdl.Size = new System.Drawing.Size(887, 188);
			this.dataGridViewWsdl.TabIndex = 0;
			this.dataGridViewWsdl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewWsdl_MouseClick);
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
			this.ColumnName.Width = 400;
			// 
			// ColumnTopic
			// 
			this.ColumnTopic.HeaderText = "Topic";
			this.ColumnTopic.Name = "ColumnTopic";
			this.ColumnTopic.ReadOnly = true;
			// 
			// ColumnVersion
			// 
			this.ColumnVersion.HeaderText = "Version";
			this.ColumnVersion.Name = "ColumnVersion";
			this.ColumnVersion.ReadOnly = true;
			this.ColumnVersion.Width = 50;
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
			this.ColumnDescription.Width = 350;
			// 
			// ColumnId
			// 
			this.ColumnId.HeaderText = "Id";
			this.ColumnId.Name = "ColumnId";
			this.ColumnId.ReadOnly = true;
			this.ColumnId.Width = 250;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageMetadata);
			this.tabControl1.Controls.Add(this.tabPageTester);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(887, 286);
			this.tabControl1.TabIndex = 1;
			// 
			// tabPageMetadata
			// 
			this.tabPageMetadata.Controls.Add(this.xmlNotepadPanelControl1);
			this.tabPageMetadata.Location = new System.Drawing.Point(4, 22);
			this.tabPageMetadata.Name = "tabPageMetadata";
			this.tabPageMetadata.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageMetadata.Size = new System.Drawing.Size(879, 260);
			this.tabPageMetadata.TabIndex = 0;
			this.tabPageMetadata.Text = "Metadata";
			this.tabPageMetadata.UseVisualStyleBackColor = true;
			// 
			// xmlNotepadPanelControl1
			// 
			this.xmlNotepadPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xmlNotepadPanelControl1.Location = new System.Drawing.Point(3, 3);
			this.xmlNotepadPanelControl1.Name = "xmlNotepadPanelControl1";
			this.xmlNotepadPanelControl1.Size = new System.Drawing.Size(873, 254);
			this.xmlNotepadPanelControl1.TabIndex = 0;
			this.xmlNotepadPanelControl1.Click += new System.EventHandler(this.xmlNotepadPanelControl1_Click);
			// 
			// tabPageTester
			// 
			this.tabPageTester.Controls.Add(this.metadataTestUserControl1);
			this.tabPageTester.Location = new System.Drawing.Point(4, 22);
			this.tabPageTester.Name = "tabPageTester";
			this.tabPageTester.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageTester.Size = new System.Drawing.Size(879, 260);
			this.tabPageTester.TabIndex = 1;
			this.tabPageTester.Text = "Tester";
			this.tabPageTester.UseVisualStyleBackColor = true;
			// 
			// metadataTestUserControl1
			// 
			this.metadataTestUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.metadataTestUserControl1.Location = new System.Drawing.Point(3, 3);
			this.metadataTestUserControl1.Name = "metadataTestUserControl1";
			this.metadataTestUserControl1.Size = new System.Drawing.Size(873, 254);
			this.metadataTestUserControl1.TabIndex = 0;
			// 
			// WsdlUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "WsdlUserControl";
			this.Size = new System.Drawing.Size(887, 478);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewWsdl)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPageMetadata.ResumeLayout(false);
			this.tabPageTester.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.DataGridView dataGridViewWsdl;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnSelect;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTopic;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCreatedDT;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUpdatedDT;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescription;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageMetadata;
		private ESBconsole.UserControls.XmlNotepadPanelControl xmlNotepadPanelControl1;
		private System.Windows.Forms.TabPage tabPageTester;
		private MetadataTestUserControl metadataTestUserControl1;
	}
}
