namespace LocalRepositoryConsole.UserControls
{
    partial class HeadersUserControl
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

        private void InitializeComponent()
        {
            this.comboBoxProtectionLevel = new System.Windows.Forms.ComboBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.comboBoxSchema = new PopupControl.PopupComboBox();
            this.labelType = new System.Windows.Forms.Label();
            this.labelSchema = new System.Windows.Forms.Label();
            this.labelProtectionLevel = new System.Windows.Forms.Label();
            this.buttonAddHeader = new System.Windows.Forms.Button();
            this.xmlNotepadPanelControlHeaders = new ESBconsole.UserControls.XmlNotepadPanelControl();
            this.SuspendLayout();
            // 
            // comboBoxProtectionLevel
            // 
            this.comboBoxProtectionLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxProtectionLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProtectionLevel.FormattingEnabled = true;
            this.comboBoxProtectionLevel.Items.AddRange(new object[] {
            "None",
            "Sign",
            "EncryptAndSign"});
            this.comboBoxProtectionLevel.Location = new System.Drawing.Point(360, 12);
            this.comboBoxProtectionLevel.Name = "comboBoxProtectionLevel";
            this.comboBoxProtectionLevel.Size = new System.Drawing.Size(98, 21);
            this.comboBoxProtectionLevel.TabIndex = 7;
            // 
            // comboBoxType
            // 
            this.comboBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point(57, 36);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(211, 21);
            this.comboBoxType.Sorted = true;
            this.comboBoxType.TabIndex = 8;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // comboBoxSchema
            // 
            this.comboBoxSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSchema.DropDownControl = null;
            this.comboBoxSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSchema.FormattingEnabled = true;
            this.comboBoxSchema.Location = new System.Drawing.Point(57, 12);
            this.comboBoxSchema.MaxDropDownItems = 16;
            this.comboBoxSchema.Name = "comboBoxSchema";
            this.comboBoxSchema.Size = new System.Drawing.Size(211, 21);
            this.comboBoxSchema.Sorted = true;
            this.comboBoxSchema.TabIndex = 9;
            this.comboBoxSchema.TextChanged += new System.EventHandler(this.comboBoxSchema_TextChanged);
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(24, 36);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(34, 13);
            this.labelType.TabIndex = 5;
            this.labelType.Text = "Type:";
            // 
            // labelSchema
            // 
            this.labelSchema.AutoSize = true;
            this.labelSchema.Location = new System.Drawing.Point(9, 16);
            this.labelSchema.Name = "labelSchema";
            this.labelSchema.Size = new System.Drawing.Size(49, 13);
            this.labelSchema.TabIndex = 4;
            this.labelSchema.Text = "Schema:";
            // 
            // labelProtectionLevel
            // 
            this.labelProtectionLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProtectionLevel.AutoSize = true;
            this.labelProtectionLevel.Location = new System.Drawing.Point(276, 15);
            this.labelProtectionLevel.Name = "labelProtectionLevel";
            this.labelProtectionLevel.Size = new System.Drawing.Size(87, 13);
            this.labelProtectionLevel.TabIndex = 6;
            this.labelProtectionLevel.Text = "Protection Level:";
            // 
            // buttonAddHeader
            // 
            this.buttonAddHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddHeader.Location = new System.Drawing.Point(572, 36);
            this.buttonAddHeader.Name = "buttonAddHeader";
            this.buttonAddHeader.Size = new System.Drawing.Size(75, 21);
            this.buttonAddHeader.TabIndex = 11;
            this.buttonAddHeader.Text = "AddHeader";
            this.buttonAddHeader.UseVisualStyleBackColor = true;
            this.buttonAddHeader.Click += new System.EventHandler(this.buttonAddHeader_Click);
            // 
            // xmlNotepadPanelControlHeaders
            // 
            this.xmlNotepadPanelControlHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xmlNotepadPanelControlHeaders.Location = new System.Drawing.Point(0, 63);
            this.xmlNotepadPanelControlHeaders.Name = "xmlNotepadPanelControlHeaders";
            this.xmlNotepadPanelControlHeaders.Size = new System.Drawing.Size(659, 351);
            this.xmlNotepadPanelControlHeaders.TabIndex = 0;
            // 
            // HeadersUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.buttonAddHeader);
            this.Controls.Add(this.comboBoxProtectionLevel);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.comboBoxSchema);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelSchema);
            this.Controls.Add(this.labelProtectionLevel);
            this.Controls.Add(this.xmlNotepadPanelControlHeaders);
            this.Name = "HeadersUserControl";
            this.Size = new System.Drawing.Size(659, 417);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ESBconsole.UserControls.XmlNotepadPanelControl xmlNotepadPanelControlHeaders;
        private System.Windows.Forms.ComboBox comboBoxProtectionLevel;
        private System.Windows.Forms.ComboBox comboBoxType;
        private PopupControl.PopupComboBox comboBoxSchema;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelSchema;
        private System.Windows.Forms.Label labelProtectionLevel;
        private System.Windows.Forms.Button buttonAddHeader;
    }
}
