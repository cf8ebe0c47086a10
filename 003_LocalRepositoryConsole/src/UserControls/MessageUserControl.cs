/*
 * Builds a WinForms panel, hosted in an MMC FormView, for creating, viewing and modifying message
 * definitions stored in the local repository data context. UpdateSchemaProperty puts one schema
 * namespace in the schema combo and keeps its id string in that combo's Tag. The schema text
 * handler then compiles the stored schema and lists its types, and choosing a type builds a sample
 * body through WsdlHelper. Compile generates types, trying up to three serializers, and only a
 * successful compile enables Finish, which saves in a transaction. Disabling Compile also disables
 * Finish and hides the Generated Types tab. Initialize must run before any handler, because every
 * repository lookup goes through the stored view's snap-in.
 */
namespace LocalRepositoryConsole.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Microsoft.ManagementConsole;
    using System.Collections.ObjectModel;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.ServiceModel.Description;

    /// <summary>
    /// Implements IFormViewControl so that an MMC FormView can host the panel and hand it the view
    /// through Initialize.
    /// </summary>
    public class MessageUserControl : UserControl, IFormViewControl
    {
        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.TabControl tabControlMessage;
        private System.Windows.Forms.TabPage tabPageBody;
        private System.Windows.Forms.TabPage tabPageHeaders;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxVersion;
        private System.Windows.Forms.Label labelName;
        /// <summary>
        /// Popup combo that only ever holds the single namespace given to UpdateSchemaProperty; its
        /// Tag carries the matching schema id as a string, which the handlers parse with new Guid.
        /// </summary>
        private PopupControl.PopupComboBox comboBoxSchema;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelSchema;
        private System.Windows.Forms.ComboBox comboBoxDirection;
        private System.Windows.Forms.TextBox textBoxAction;
        private System.Windows.Forms.Label labelDirection;
        private System.Windows.Forms.Label labelProtectionLevel;
        private System.Windows.Forms.Label labelAction;
        private System.Windows.Forms.ComboBox comboBoxProtectionLevel;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonFinish;
        /// <summary>
        /// Holds the message body XML, not the schema; SaveMessage parses its text into the stored
        /// body.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxSchema;
        /// <summary>
        /// Read-only fallback for the headers text, shown only while EnableXmlNotepadHeaders is
        /// false.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxHeaders;
        /// <summary>
        /// Its Tag holds the XmlSchema compiled by comboBoxSchema_TextChanged, which
        /// comboBoxType_SelectedIndexChanged needs to build a body.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelId;
        private System.Windows.Forms.TabPage tabPageGeneratedTypes;
        private System.Windows.Forms.TextBox textBoxGeneratedTypes;
        private System.Windows.Forms.Button buttonCompile;
        /// <summary>
        /// Supplies the Headers string that CompileMessage adds to the schema set and that
        /// SaveMessage stores.
        /// </summary>
        private HeadersUserControl headersUserControl1;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set only by Initialize; every repository access casts its SnapIn, so this must be set
        /// before any handler that reaches the repository runs.
        /// </summary>
        private FormView view = null;
        /// <summary>
        /// Null means the panel holds a new message. A value is the id of the stored message being
        /// shown or modified, and it makes SaveMessage update that row instead of inserting.
        /// </summary>
        private Guid? messageId = null;

        /// <summary>
        /// Standard designer dispose: the component container is released only on an explicit
        /// dispose, and the base class then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelMessage = new System.Windows.Forms.Panel();
            this.labelId = new System.Windows.Forms.Label();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonCompile = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.comboBoxProtectionLevel = new System.Windows.Forms.ComboBox();
            this.comboBoxDirection = new System.Windows.Forms.ComboBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.comboBoxSchema = new PopupControl.PopupComboBox();
            this.textBoxAction = new System.Windows.Forms.TextBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.maskedTextBoxVersion = new System.Windows.Forms.MaskedTextBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelSchema = new System.Windows.Forms.Label();
            this.labelDirection = new System.Windows.Forms.Label();
            this.labelProtectionLevel = new System.Windows.Forms.Label();
            this.labelAction = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.tabControlMessage = new System.Windows.Forms.TabControl();
            this.tabPageBody = new System.Windows.Forms.TabPage();
            this.textBoxSchema = new System.Windows.Forms.TextBox();
            this.tabPageHeaders = new System.Windows.Forms.TabPage();
            this.headersUserControl1 = new HeadersUserControl();
            this.textBoxHeaders = new System.Windows.Forms.TextBox();
            this.tabPageGeneratedTypes = new System.Windows.Forms.TabPage();
            this.textBoxGeneratedTypes = new System.Windows.Forms.TextBox();
            this.panelMessage.SuspendLayout();
            this.tabControlMessage.SuspendLayout();
            this.tabPageBody.SuspendLayout();
            this.tabPageHeaders.SuspendLayout();
            this.tabPageGeneratedTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMessage
            // 
            this.panelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMessage.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panelMessage.Controls.Add(this.labelId);
            this.panelMessage.Controls.Add(this.buttonReset);
            this.panelMessage.Controls.Add(this.buttonCompile);
            this.panelMessage.Controls.Add(this.buttonFinish);
            this.panelMessage.Controls.Add(this.comboBoxProtectionLevel);
            this.panelMessage.Controls.Add(this.comboBoxDirection);
            this.panelMessage.Controls.Add(this.comboBoxType);
            this.panelMessage.Controls.Add(this.comboBoxSchema);
            this.panelMessage.Controls.Add(this.textBoxAction);
            this.panelMessage.Controls.Add(this.textBoxDescription);
            this.panelMessage.Controls.Add(this.textBoxName);
            this.panelMessage.Controls.Add(this.maskedTextBoxVersion);
            this.panelMessage.Controls.Add(this.labelVersion);
            this.panelMessage.Controls.Add(this.labelType);
            this.panelMessage.Controls.Add(this.labelDescription);
            this.panelMessage.Controls.Add(this.labelSchema);
            this.panelMessage.Controls.Add(this.labelDirection);
            this.panelMessage.Controls.Add(this.labelProtectionLevel);
            this.panelMessage.Controls.Add(this.labelAction);
            this.panelMessage.Controls.Add(this.labelName);
            this.panelMessage.Location = new System.Drawing.Point(0, 0);
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.Size = new System.Drawing.Size(652, 174);
            this.panelMessage.TabIndex = 3;
            // 
            // labelId
            // 
            this.labelId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelId.AutoSize = true;
            this.labelId.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelId.Location = new System.Drawing.Point(377, 21);
            this.labelId.Name = "labelId";
            this.labelId.Size = new System.Drawing.Size(21, 13);
            this.labelId.TabIndex = 5;
            this.labelId.Text = "id: ";
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReset.Enabled = false;
            this.buttonReset.Location = new System.Drawing.Point(468, 140);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(55, 23);
            this.buttonReset.TabIndex = 4;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonCompile
            // 
            this.buttonCompile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCompile.Enabled = false;
            this.buttonCompile.Location = new System.Drawing.Point(528, 140);
            this.buttonCompile.Name = "buttonCompile";
            this.buttonCompile.Size = new System.Drawing.Size(55, 23);
            this.buttonCompile.TabIndex = 4;
            this.buttonCompile.Text = "Compile";
            this.buttonCompile.UseVisualStyleBackColor = true;
            this.buttonCompile.Click += new System.EventHandler(this.buttonCompile_Click);
            this.buttonCompile.EnabledChanged += new System.EventHandler(this.buttonCompile_EnabledChanged);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFinish.Enabled = false;
            this.buttonFinish.Location = new System.Drawing.Point(589, 140);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(55, 23);
            this.buttonFinish.TabIndex = 4;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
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
            this.comboBoxProtectionLevel.Location = new System.Drawing.Point(433, 46);
            this.comboBoxProtectionLevel.Name = "comboBoxProtectionLevel";
            this.comboBoxProtectionLevel.Size = new System.Drawing.Size(98, 21);
            this.comboBoxProtectionLevel.TabIndex = 3;
            // 
            // comboBoxDirection
            // 
            this.comboBoxDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDirection.FormattingEnabled = true;
            this.comboBoxDirection.Items.AddRange(new object[] {
            "Input",
            "Output"});
            this.comboBoxDirection.Location = new System.Drawing.Point(584, 46);
            this.comboBoxDirection.Name = "comboBoxDirection";
            this.comboBoxDirection.Size = new System.Drawing.Size(58, 21);
            this.comboBoxDirection.TabIndex = 3;
            // 
            // comboBoxType
            // 
            this.comboBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point(67, 73);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(303, 21);
            this.comboBoxType.TabIndex = 3;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // comboBoxSchema
            // 
            this.comboBoxSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSchema.DropDownControl = null;
            this.comboBoxSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSchema.FormattingEnabled = true;
            this.comboBoxSchema.Location = new System.Drawing.Point(67, 45);
            this.comboBoxSchema.MaxDropDownItems = 16;
            this.comboBoxSchema.Name = "comboBoxSchema";
            this.comboBoxSchema.Size = new System.Drawing.Size(303, 21);
            this.comboBoxSchema.Sorted = true;
            this.comboBoxSchema.TabIndex = 3;
            this.comboBoxSchema.TextChanged += new System.EventHandler(this.comboBoxSchema_TextChanged);
            // 
            // textBoxAction
            // 
            this.textBoxAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAction.Location = new System.Drawing.Point(67, 100);
            this.textBoxAction.Name = "textBoxAction";
            this.textBoxAction.ReadOnly = true;
            this.textBoxAction.Size = new System.Drawing.Size(367, 20);
            this.textBoxAction.TabIndex = 2;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.Location = new System.Drawing.Point(67, 126);
            this.textBoxDescription.MaxLength = 512;
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(367, 37);
            this.textBoxDescription.TabIndex = 2;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(67, 18);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(193, 20);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // maskedTextBoxVersion
            // 
            this.maskedTextBoxVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maskedTextBoxVersion.Location = new System.Drawing.Point(309, 18);
            this.maskedTextBoxVersion.Mask = "0.0.0.0";
            this.maskedTextBoxVersion.Name = "maskedTextBoxVersion";
            this.maskedTextBoxVersion.Size = new System.Drawing.Size(59, 20);
            this.maskedTextBoxVersion.TabIndex = 1;
            this.maskedTextBoxVersion.Text = "1000";
            // 
            // labelVersion
            // 
            this.labelVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(266, 21);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(45, 13);
            this.labelVersion.TabIndex = 0;
            this.labelVersion.Text = "Version:";
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(34, 77);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(34, 13);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Type:";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(5, 132);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "Description:";
            // 
            // labelSchema
            // 
            this.labelSchema.AutoSize = true;
            this.labelSchema.Location = new System.Drawing.Point(19, 49);
            this.labelSchema.Name = "labelSchema";
            this.labelSchema.Size = new System.Drawing.Size(49, 13);
            this.labelSchema.TabIndex = 0;
            this.labelSchema.Text = "Schema:";
            // 
            // labelDirection
            // 
            this.labelDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDirection.AutoSize = true;
            this.labelDirection.Location = new System.Drawing.Point(534, 48);
            this.labelDirection.Name = "labelDirection";
            this.labelDirection.Size = new System.Drawing.Size(52, 13);
            this.labelDirection.TabIndex = 0;
            this.labelDirection.Text = "Direction:";
            // 
            // labelProtectionLevel
            // 
            this.labelProtectionLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProtectionLevel.AutoSize = true;
            this.labelProtectionLevel.Location = new System.Drawing.Point(379, 42);
            this.labelProtectionLevel.Name = "labelProtectionLevel";
            this.labelProtectionLevel.Size = new System.Drawing.Size(55, 26);
            this.labelProtectionLevel.TabIndex = 0;
            this.labelProtectionLevel.Text = "Protection\r\nLevel:";
            // 
            // labelAction
            // 
            this.labelAction.AutoSize = true;
            this.labelAction.Enabled = false;
            this.labelAction.Location = new System.Drawing.Point(28, 104);
            this.labelAction.Name = "labelAction";
            this.labelAction.Size = new System.Drawing.Size(40, 13);
            this.labelAction.TabIndex = 0;
            this.labelAction.Text = "Action:";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(30, 21);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // tabControlMessage
            // 
            this.tabControlMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMessage.Controls.Add(this.tabPageBody);
            this.tabControlMessage.Controls.Add(this.tabPageHeaders);
            this.tabControlMessage.Controls.Add(this.tabPageGeneratedTypes);
            this.tabControlMessage.Location = new System.Drawing.Point(0, 180);
            this.tabControlMessage.Name = "tabControlMessage";
            this.tabControlMessage.SelectedIndex = 0;
            this.tabControlMessage.Size = new System.Drawing.Size(652, 199);
            this.tabControlMessage.TabIndex = 4;
            // 
            // tabPageBody
            // 
            this.tabPageBody.Controls.Add(this.textBoxSchema);
            this.tabPageBody.Location = new System.Drawing.Point(4, 22);
            this.tabPageBody.Name = "tabPageBody";
            this.tabPageBody.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBody.Size = new System.Drawing.Size(644, 173);
            this.tabPageBody.TabIndex = 0;
            this.tabPageBody.Text = "Body";
            this.tabPageBody.UseVisualStyleBackColor = true;
            // 
            // textBoxSchema
            // 
            this.textBoxSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSchema.Location = new System.Drawing.Point(3, 3);
            this.textBoxSchema.Multiline = true;
            this.textBoxSchema.Name = "textBoxSchema";
            this.textBoxSchema.ReadOnly = true;
            this.textBoxSchema.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxSchema.Size = new System.Drawing.Size(638, 167);
            this.textBoxSchema.TabIndex = 0;
            this.textBoxSchema.WordWrap = false;
            // 
            // tabPageHeaders
            // 
            this.tabPageHeaders.Controls.Add(this.headersUserControl1);
            this.tabPageHeaders.Controls.Add(this.textBoxHeaders);
            this.tabPageHeaders.Location = new System.Drawing.Point(4, 22);
            this.tabPageHeaders.Name = "tabPageHeaders";
            this.tabPageHeaders.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageHeaders.Size = new System.Drawing.Size(644, 173);
            this.tabPageHeaders.TabIndex = 1;
            this.tabPageHeaders.Text = "Headers";
            this.tabPageHeaders.UseVisualStyleBackColor = true;
            // 
            // headersUserControl1
            // 
            this.headersUserControl1.BackColor = System.Drawing.Color.AliceBlue;
            this.headersUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headersUserControl1.Headers = "";
            this.headersUserControl1.Location = new System.Drawing.Point(3, 3);
            this.headersUserControl1.Name = "headersUserControl1";
            this.headersUserControl1.Size = new System.Drawing.Size(638, 167);
            this.headersUserControl1.TabIndex = 2;
            // 
            // textBoxHeaders
            // 
            this.textBoxHeaders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxHeaders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxHeaders.Location = new System.Drawing.Point(3, 3);
            this.textBoxHeaders.Multiline = true;
            this.textBoxHeaders.Name = "textBoxHeaders";
            this.textBoxHeaders.ReadOnly = true;
            this.textBoxHeaders.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxHeaders.Size = new System.Drawing.Size(638, 167);
            this.textBoxHeaders.TabIndex = 1;
            this.textBoxHeaders.Visible = false;
            this.textBoxHeaders.WordWrap = false;
            // 
            // tabPageGeneratedTypes
            // 
            this.tabPageGeneratedTypes.Controls.Add(this.textBoxGeneratedTypes);
            this.tabPageGeneratedTypes.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneratedTypes.Name = "tabPageGeneratedTypes";
            this.tabPageGeneratedTypes.Size = new System.Drawing.Size(644, 173);
            this.tabPageGeneratedTypes.TabIndex = 2;
            this.tabPageGeneratedTypes.Text = "Generated Types";
            this.tabPageGeneratedTypes.UseVisualStyleBackColor = true;
            // 
            // textBoxGeneratedTypes
            // 
            this.textBoxGeneratedTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxGeneratedTypes.Location = new System.Drawing.Point(0, 0);
            this.textBoxGeneratedTypes.Multiline = true;
            this.textBoxGeneratedTypes.Name = "textBoxGeneratedTypes";
            this.textBoxGeneratedTypes.ReadOnly = true;
            this.textBoxGeneratedTypes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxGeneratedTypes.Size = new System.Drawing.Size(644, 173);
            this.textBoxGeneratedTypes.TabIndex = 1;
            this.textBoxGeneratedTypes.WordWrap = false;
            // 
            // MessageUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.Controls.Add(this.tabControlMessage);
            this.Controls.Add(this.panelMessage);
            this.MinimumSize = new System.Drawing.Size(500, 0);
            this.Name = "MessageUserControl";
            this.Size = new System.Drawing.Size(652, 379);
            this.panelMessage.ResumeLayout(false);
            this.panelMessage.PerformLayout();
            this.tabControlMessage.ResumeLayout(false);
            this.tabPageBody.ResumeLayout(false);
            this.tabPageBody.PerformLayout();
            this.tabPageHeaders.ResumeLayout(false);
            this.tabPageHeaders.PerformLayout();
            this.tabPageGeneratedTypes.ResumeLayout(false);
            this.tabPageGeneratedTypes.PerformLayout();
            this.ResumeLayout(false);
        }

        public MessageUserControl()
        {
            InitializeComponent();
            // Index 0 selects "Input" and "None", giving direction and protection level a value
            // before any save reads their text.
            comboBoxDirection.SelectedIndex = 0;
            comboBoxProtectionLevel.SelectedIndex = 0;
            // Shows the read-only headers text box and hides the headers control until a caller
            // switches modes.
            EnableXmlNotepadHeaders = false;
            // The Generated Types tab is added back only by CompileMessage, so it appears after a
            // compile attempt.
            tabControlMessage.TabPages.Remove(this.tabPageGeneratedTypes);
        }

        /// <summary>
        /// Fills the host view, keeps the view for repository lookups, and passes it on to the
        /// headers control, which needs it too.
        /// </summary>
        public void Initialize(FormView view)
        {
            this.Dock = DockStyle.Fill;
            this.view = view;
            headersUserControl1.Initialize(view);
        }

        protected override void DestroyHandle()
        {
            // Releases the headers control's resources before the window handle goes away.
            Cleanup();
            base.DestroyHandle();
        }

        public void Cleanup()
        {
            this.headersUserControl1.Cleanup();
        }

        /// <summary>
        /// EnabledChanged fires on any change, and this acts only on a change to disabled. Every
        /// edit that turns Compile off therefore also turns Finish off and hides the stale
        /// generated types, so Finish can't stay available for a selection that was never compiled.
        /// </summary>
        private void buttonCompile_EnabledChanged(object sender, EventArgs e)
        {
            if (!buttonCompile.Enabled)
            {
                buttonFinish.Enabled = false;
                tabControlMessage.TabPages.Remove(this.tabPageGeneratedTypes);
            }
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // A name change re-evaluates the Compile gate; clearing the name disables Compile, and
            // through its EnabledChanged handler, Finish too.
            EnableCompileButton();
        }

        private void comboBoxSchema_TextChanged(object sender, EventArgs e)
        {
            // In show mode the combo is disabled, so LoadProperties can set its selection without
            // the stored schema being reloaded and compiled.
            if (!comboBoxSchema.Enabled)
                return;

            try
            {
                // Turned off first so Finish is cleared and the Generated Types tab removed before
                // anything can fail.
                buttonCompile.Enabled = false;

                LocalRepositoryDataContext repository = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                string ns = comboBoxSchema.Text;
                // The Tag must hold the Guid string set by UpdateSchemaProperty. A null or
                // malformed Tag makes the constructor throw, and the catch below shows it.
                Guid id = new Guid((string)comboBoxSchema.Tag);

                // Cleared before the lookup, so a failed load leaves an empty type list and the
                // Compile gate stays closed.
                comboBoxType.Items.Clear();

                // Matches on both namespace and id, because one namespace can have several stored
                // schemas; the null-conditional yields null when no row matches.
                XElement schema = repository.Schemas.FirstOrDefault(s => s.@namespace == ns && s.id == id)?.schema1;


                if (schema == null)
                    throw new Exception("Selected schema doesn't exist in the repository");

                // Read and compile problems go to OnSchemaValidationHandler, which does nothing
                // with them, so loading continues on a schema with errors.
                XmlSchema xmlSchema = XmlSchema.Read(XmlReader.Create(new System.IO.StringReader(schema.ToString())), new ValidationEventHandler(OnSchemaValidationHandler));

                if (xmlSchema == null)
                    throw new Exception("Error to create a schema from repository");

                // Compile fills the Elements and SchemaTypes tables read below; before it they are
                // empty.
                xmlSchema.Compile(new ValidationEventHandler(OnSchemaValidationHandler));

                foreach (XmlSchemaElement element in xmlSchema.Elements.Values)
                {
                    // Lists only global elements that are neither references nor of a named type.
                    // For example, an element typed as tns:OrderType is skipped here, while
                    // OrderType itself is listed by the next loop.
                    if (element.RefName.IsEmpty && String.IsNullOrEmpty(element.SchemaTypeName.Name))
                        this.comboBoxType.Items.Add(element.QualifiedName.Name);
                }

                foreach (XmlSchemaType t in xmlSchema.SchemaTypes.Values)
                {
                    this.comboBoxType.Items.Add(t.QualifiedName.Name);
                }

                // The blank entry lets the user choose no type; that clears the body, and an empty
                // type keeps Compile disabled.
                this.comboBoxType.Items.Add(String.Empty);

                // The compiled schema is kept in the Tag for comboBoxType_SelectedIndexChanged, which
                // needs it to build the sample body.
                this.comboBoxType.Tag = xmlSchema;
                // Items are the listed types followed by the empty entry. With two types and the
                // blank, Count is 3 and index 1 selects the second type. With one type or only the
                // blank, index 0 selects it.
                this.comboBoxType.SelectedIndex = this.comboBoxType.Items.Count > 2 ? 1 : 0;

                this.textBoxName_TextChanged(sender, e);
                // A newly loaded schema always needs a fresh compile before it can be saved.
                buttonFinish.Enabled = false;
                EnableCompileButton();
            }
            catch (Exception ex)
            {
                // The inner exception is shown when there is one, since it usually carries the
                // specific cause.
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message,
                    "Loading resource 'schemaType'", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the work while the panel is in show mode, where LoadProperties fills this
            // combo with the stored type.
            if (!comboBoxType.Enabled)
                return;

            try
            {
                buttonCompile.Enabled = false;

                // A missing or wrong Tag, for example when no schema was loaded, throws, and the
                // catch shows the error.
                var schema = comboBoxType.Tag as XmlSchema;

                if (schema == null)
                    throw new NullReferenceException("schema");

                // The blank entry clears the body instead of asking WsdlHelper for a type with no
                // name.
                if (String.IsNullOrEmpty(comboBoxType.Text))
                {
                    this.textBoxSchema.Text = string.Empty;
                }
                else
                {
                    // The type is looked up by its simple name in the schema's target namespace.
                    // For example, "Order" in schema urn:a becomes {urn:a}Order.
                    XmlQualifiedName typeName = new XmlQualifiedName(comboBoxType.Text, schema.TargetNamespace);
                    string body = WsdlHelper.GetMessageBody(schema, typeName);
                    this.textBoxSchema.Text = body;
                }
                
                // The body changed, so any earlier compile result no longer applies and Finish
                // must wait for a new one.
                buttonFinish.Enabled = false;
                EnableCompileButton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message,
                    "Loading resource 'body'", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void OnSchemaValidationHandler(object source, ValidationEventArgs e)
        {
        }

        #region Public

        /// <summary>
        /// True shows the headers control and makes the body editable; false shows the read-only
        /// headers text box. The getter reads Visible, which in WinForms is also false while any
        /// parent is hidden, so it can report false after a true was set.
        /// </summary>
        public bool EnableXmlNotepadHeaders
        {
            get
            {
                return headersUserControl1.Visible;
            }
            set
            {
                headersUserControl1.Visible = value;
                textBoxHeaders.Visible = !value;
                textBoxHeaders.ReadOnly = !value;
                textBoxSchema.ReadOnly = !value;
            }
        }

        /// <summary>
        /// Lets the host put its own control, such as a schema picker, in the schema combo's
        /// drop-down.
        /// </summary>
        public void RegisterSchemaDropDownControl(Control control)
        {
            comboBoxSchema.DropDownControl = control;
        }

        /// <summary>
        /// Entry point for choosing a schema. The Tag is set before the selection changes, so the
        /// text-changed handler parses the new id when it loads the type list, as long as the combo
        /// is enabled.
        /// </summary>
        public void UpdateSchemaProperty(String ns, String id)
        {
            comboBoxSchema.Items.Clear();
            comboBoxSchema.Items.Add(ns);
            comboBoxSchema.Tag = id;
            comboBoxSchema.SelectedIndex = 0;
            comboBoxSchema.HideDropDown();
            // Reset becomes usable once there is a selection to clear.
            buttonReset.Enabled = true;
            EnableCompileButton();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Clears every field. The emptied name disables Compile, which in turn disables
                // Finish and removes the Generated Types tab.
                DefaultProperties();
                buttonFinish.Enabled = false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The tab is removed only after a successful save; after a failure it stays, so
                // the generated types remain visible.
                if (SaveMessage())
                {
                    if (this.tabControlMessage.TabPages.Contains(this.tabPageGeneratedTypes))
                    {
                        this.tabControlMessage.TabPages.Remove(this.tabPageGeneratedTypes);
                    }
                }

                // Disabled in every outcome, so even after a failed save only a new compile can
                // enable Finish again.
                buttonFinish.Enabled = false;
                this.textBoxSchema.SelectionLength = 0;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// CompileMessage returns true only when the user picks Retry after a failure, and that
        /// moves on to the next serializer: Auto, then DataContract, then Xml. If all three fail
        /// and Retry is chosen each time, the final message appears. A success, Abort or Ignore
        /// stops the chain.
        /// </summary>
        private void buttonCompile_Click(object sender, EventArgs e)
        {
            SerializerOption option = new SerializerOption()
            {
                Serializer = SerializerTypes.AutoSerializer,
                Format = SerializerFormat.Default
            };

            if (CompileMessage(option))
            {
                option.Serializer = SerializerTypes.DataContractSerializer;
                if (CompileMessage(option))
                {
                    option.Serializer = SerializerTypes.XmlSerializer;
                    if (CompileMessage(option))
                        MessageBox.Show("Compilation failed for all serializers", "Compile resource");
                }
            }
        }

        /// <summary>
        /// Builds a schema set from the stored schema plus the headers, generates an assembly, and
        /// checks that it contains the selected type and one type for each header. Success enables
        /// Finish. The return value is the retry request, not success: false covers both success
        /// and a failure where the user did not choose Retry.
        /// </summary>
        public bool CompileMessage(SerializerOption option)
        {
            bool retry = false;
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                textBoxGeneratedTypes.Clear();

                LocalRepositoryDataContext repository = ((LocalRepositorySnapIn)view.SnapIn).Repository;

                // Without a schema id nothing is compiled, yet the finally block still shows the
                // Generated Types tab.
                if (comboBoxSchema.Tag != null)
                {
                    Guid id = new Guid((string)comboBoxSchema.Tag);
                    string ns = comboBoxSchema.Text;

                    string msgSchemaType = comboBoxType.Text;
                    string body = textBoxSchema.Text;
                    string headers = headersUserControl1.Headers;
                    XmlSchemaSet schemaSetGenerateTypes = WsdlHelper.CreateXmlSchemaSet(repository, id, ns, headers);

                    // The log handler replaces the text box content with each message, and the
                    // type listing is then appended after the last one.
                    var assembly = WsdlHelper.GenerateTypesFromSchema(schemaSetGenerateTypes, new LogEventHandler((sender2, args2) => { textBoxGeneratedTypes.Text = args2.Message; }), option);
                    this.textBoxGeneratedTypes.AppendText(WsdlHelper.WriteAllTypesInAssembly(assembly, null));


                    // Types are matched by simple name only, so the combo text must equal the
                    // generated class name exactly.
                    Type messageType = assembly.GetTypes().FirstOrDefault(t => t.Name == msgSchemaType);
                    if (messageType == null)
                        throw new Exception(string.Format("Can't create type from message '{0}.{1}'", ns, msgSchemaType));

                    // Each header in the headers XML needs a generated type with the same name;
                    // the first missing one fails the whole compile.
                    foreach (MessageHeader header in WsdlHelper.LoadXmlHeaders(headers))
                    {
                        Type headerType = assembly.GetTypes().FirstOrDefault(t => t.Name == header.Name);
                        if (headerType == null)
                            throw new Exception(string.Format("Can't create type from header '{0}.{1}'", header.Namespace, header.Name));
                    }

                    // The only place that enables Finish, so saving always follows a compile in
                    // which the type and every header resolved.
                    buttonFinish.Enabled = true;

                    if (!this.tabControlMessage.TabPages.Contains(this.tabPageGeneratedTypes))
                        this.tabControlMessage.TabPages.Add(this.tabPageGeneratedTypes);
                    this.tabControlMessage.SelectedTab = this.tabPageGeneratedTypes;
                    this.textBoxGeneratedTypes.SelectionLength = 0;
                }
            }
            catch (Exception ex)
            {
                // Retry maps to true, and the caller then tries the next serializer.
                retry = MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message,
                    "Compile resource by "+ option.Serializer.ToString(), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error) == DialogResult.Retry;
                
                if (this.tabControlMessage.TabPages.Contains(this.tabPageGeneratedTypes))
                    this.tabControlMessage.TabPages.Remove(this.tabPageGeneratedTypes);

                buttonFinish.Enabled = false;
            }
            finally
            {
                // Runs on success and on failure, so the Generated Types tab is shown and selected
                // after every attempt, including one where the catch removed it.
                if (!this.tabControlMessage.TabPages.Contains(this.tabPageGeneratedTypes))
                    this.tabControlMessage.TabPages.Add(this.tabPageGeneratedTypes);
                this.tabControlMessage.SelectedTab = this.tabPageGeneratedTypes;
                this.textBoxGeneratedTypes.SelectionLength = 0;
                Cursor = Cursors.Default;
            }

            return retry; 
        }

        /// <summary>
        /// Switches to read-only mode before filling the fields. The disabled combos then skip
        /// their handlers, so the stored body is kept instead of regenerated. mp.Id must parse as a
        /// Guid.
        /// </summary>
        public void ShowProperties(MessageProperties mp)
        {
            if (mp != null)
            {
                ShowProperties(new Guid(mp.Id));
                LoadProperties(mp);
            }
        }

        public void ShowProperties(Guid messageId)
        {
            // Guid.Empty means no stored message, so the id label is hidden and SaveMessage would
            // insert.
            if (messageId == Guid.Empty)
            {
                this.messageId = null;
                labelId.Visible = false;
            }
            else
            {
                this.messageId = messageId;
                labelId.Text = "id: " + messageId.ToString();
                labelId.Visible = true;
            }

            // Every input is locked and the action buttons hidden, so nothing can be compiled or
            // saved in this mode.
            textBoxAction.ReadOnly = true;
            textBoxName.Enabled = false;
            maskedTextBoxVersion.Enabled = false;
            textBoxDescription.Enabled = false;
            comboBoxDirection.Enabled = false;
            comboBoxProtectionLevel.Enabled = false;
            comboBoxSchema.Enabled = false;
            comboBoxType.Enabled = false;
            textBoxHeaders.ReadOnly = true;
            textBoxSchema.ReadOnly = true;
            buttonFinish.Visible = false;
            buttonCompile.Visible = false;
            buttonReset.Visible = false;

        }

        /// <summary>
        /// Opens a stored message for editing. Version, direction and action stay locked, which
        /// matches SaveMessage's update branch, where those columns are not written.
        /// </summary>
        public void ModifyProperties(Guid messageId)
        {
            if (messageId == Guid.Empty)
            {
                this.messageId = null;
                labelId.Visible = false;
            }
            else
            {
                this.messageId = messageId;
                labelId.Text = "id: " + messageId.ToString();
                labelId.Visible = true;
            }

            // Name, description, protection level, schema and type are editable; these are the
            // columns the update branch rewrites.
            textBoxName.Enabled = true;
            maskedTextBoxVersion.Enabled = false;
            textBoxAction.ReadOnly = true;
            textBoxDescription.Enabled = true;
            comboBoxDirection.Enabled = false;
            comboBoxProtectionLevel.Enabled = true;
            comboBoxSchema.Enabled = true;
            comboBoxType.Enabled = true;
            textBoxHeaders.ReadOnly = true;
            textBoxSchema.ReadOnly = true;
            buttonFinish.Visible = true;
            buttonCompile.Visible = true;
            buttonReset.Visible = true;
        }

        /// <summary>
        /// Unlocks every field for a new message. It does not touch messageId, and SaveMessage
        /// takes the update branch while that has a value, so DefaultProperties is what clears it
        /// for a fresh insert.
        /// </summary>
        public void CreateProperties()
        {
            textBoxName.Enabled = true;
            maskedTextBoxVersion.Enabled = true;
            labelId.Visible = false;
            textBoxAction.ReadOnly = false;
            textBoxDescription.ReadOnly = false;
            comboBoxDirection.Enabled = true;
            comboBoxProtectionLevel.Enabled = true;
            comboBoxSchema.Enabled = true;
            comboBoxType.Enabled = true;
            textBoxHeaders.ReadOnly = true;
            textBoxSchema.ReadOnly = true;
            buttonFinish.Visible = true;
            buttonCompile.Visible = true;
            buttonReset.Visible = true;
        }

        /// <summary>
        /// Resets the form to a blank new message and drops the stored id, so the next save
        /// inserts.
        /// </summary>
        public void DefaultProperties()
        {
            this.messageId = null;
            labelId.Text = string.Empty;
            textBoxName.Enabled = true;
            textBoxName.Text = string.Empty;
            textBoxAction.Text = string.Empty;
            maskedTextBoxVersion.Enabled = true;
            // Sets the same starting version as the designer's masked "1000".
            maskedTextBoxVersion.Text = "1.0.0.0";
            comboBoxDirection.Enabled = true;
            textBoxDescription.Text = string.Empty;
            comboBoxDirection.SelectedIndex = 0;
            comboBoxProtectionLevel.SelectedIndex = 0;
            // With no schema item, EnableCompileButton keeps Compile disabled until
            // UpdateSchemaProperty supplies a new schema.
            comboBoxSchema.Items.Clear();
            comboBoxType.Items.Clear();
            textBoxSchema.Text = string.Empty;
            textBoxHeaders.Text = string.Empty;
        }

        /// <summary>
        /// Write-only; it lets the host supply the action text, since textBoxAction is read-only
        /// outside create mode.
        /// </summary>
        public string ActionProperty
        {
            set { textBoxAction.Text = value; }
        }

        /// <summary>
        /// Fills every field from stored properties, and each combo gets the single stored value.
        /// Callers run ShowProperties first, so the combo handlers see disabled controls and
        /// return.
        /// </summary>
        private void LoadProperties(MessageProperties mp)
        {
            comboBoxSchema.Items.Clear();
            comboBoxType.Items.Clear();
            textBoxName.Text = mp.Name;
            textBoxAction.Text = mp.Action;
            maskedTextBoxVersion.Text = mp.Version;
            textBoxDescription.Text = mp.Description;
            // The direction combo is a drop-down list, so setting its text selects the matching
            // item; a value that matches no item selects nothing.
            comboBoxDirection.Text = mp.Direction;
            comboBoxProtectionLevel.SelectedIndex = 0;
            comboBoxSchema.Items.Add(mp.Schema);
            comboBoxType.Items.Add(mp.Type);
            textBoxSchema.Text = mp.Body;
            textBoxHeaders.Text = mp.Headers;
            // The headers go to both views, so either can be shown by EnableXmlNotepadHeaders.
            headersUserControl1.Headers = mp.Headers;
            labelId.Text = "id: " + mp.Id;
            comboBoxSchema.SelectedIndex = 0;
            comboBoxType.SelectedIndex = 0;
        }

        #region CreateSchema

        /// <summary>
        /// Returns the Schema row for a namespace and source URL without saving it. Lookup order
        /// is: a stored row with the same namespace and URL, then one already queued in this batch,
        /// then a stored row in the namespace whose XML text is identical. Only when all three miss
        /// is the new row added to collectionSchemas, which the caller inserts in one step.
        /// </summary>
        private Schema CreateSchema(LocalRepositoryDataContext repository, Collection<Schema> collectionSchemas, XmlSchema schema, String ns, String sourceUrl)
        {
            if (schema == null)
                throw new ArgumentNullException("schema", "The schema must be exist to create a repository resource");

            if (String.IsNullOrEmpty(ns))
                throw new ArgumentNullException("ns", "The schema namespace must be exist to create a repository resource");

            Schema storedSchema = repository.Schemas.FirstOrDefault(s => s.@namespace == ns && s.sourceUrl == sourceUrl);
            if (storedSchema != null)
                return storedSchema;

            Schema queuedSchema = collectionSchemas.FirstOrDefault(s => s.@namespace == ns && s.sourceUrl == sourceUrl);
            if (queuedSchema != null)
                return queuedSchema;

            // The input XmlSchema is changed in place: an empty SourceUri gets the given URL.
            if (string.IsNullOrEmpty(schema.SourceUri))
            {
                schema.SourceUri = sourceUrl;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            schema.Write(XmlWriter.Create(sb));

            Schema newSchema = new Schema()
            {
                createdDT = DateTime.Now,
                id = Guid.NewGuid(),
                @namespace = ns,
                description = string.Empty,
                prefix = string.Empty,
                schema1 = XElement.Parse(sb.ToString()),
                sourceUrl = sourceUrl
            };

            // Compares serialized text, so schemas that differ only in whitespace or attribute
            // order count as different and both get stored.
            foreach (var sameNamespaceSchema in repository.Schemas.Where(s => s.@namespace == ns))
            {
                if (sameNamespaceSchema.schema1.ToString() == newSchema.schema1.ToString())
                {
                    return sameNamespaceSchema;
                }
            }
            collectionSchemas.Add(newSchema);
            return newSchema;
        }

        /// <summary>
        /// Imports the schemas that the WSDL importer found, reusing stored rows where possible,
        /// and then stores the message against the schema whose namespace equals mp.Schema. All of
        /// it runs in one transaction: when no schema matches, the throw skips Complete and nothing
        /// is committed. An existing message with the same action, name, version, namespace and
        /// source URL is reused, and its id is returned.
        /// </summary>
        public Guid SaveMessage(MessageProperties mp, WsdlImporter importer)
        {
            if (importer == null)
                throw new NullReferenceException(string.Format("Can't import a schema '{0}'", mp.Schema));

            LocalRepositoryDataContext repository = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            using (var transactionScope = new System.Transactions.TransactionScope())
            {
                Schema schema = null;

                Collection<Schema> schemas = new System.Collections.ObjectModel.Collection<Schema>();

                IEnumerable<XmlSchema> targetSchemas = null;

                // With no loose XML schemas, the schemas embedded in the first WSDL document's
                // types section are used.
                if (importer.XmlSchemas.Count == 0)
                    targetSchemas = importer.WsdlDocuments.Cast<System.Web.Services.Description.ServiceDescription>().FirstOrDefault().Types.Schemas.Cast<XmlSchema>();
                else
                    targetSchemas = importer.XmlSchemas.Schemas().Cast<XmlSchema>();

                // List of schemas that has been imported or included in schemas referenced by the wsdl
                // One by one will be removed when have been imported or included
                var xmlSchemasToRemove = new System.Collections.Generic.List<XmlSchema>(targetSchemas);

                // Targetschemas are sub-schema in wsdl Types
                foreach (XmlSchema targetSchema in targetSchemas)
                {
                    // XmlSchema.Includes holds xsd:include, xsd:import and xsd:redefine; the imports
                    // are taken here
                    foreach (XmlSchemaImport importedSchema in targetSchema.Includes.OfType<XmlSchemaImport>())
                    {
                        // Each import falls into one of four cases, depending on whether the
                        // importer already resolved the schema and whether it has a location. The
                        // source URL stored for it is the import location or, without one, the
                        // message's source URL.
                        Schema imported = null;
                        // If schema can be imported with attribute namespace -> save it
                        if (importedSchema.Schema == null && string.IsNullOrEmpty(importedSchema.SchemaLocation))
                        {
                            // An import with neither a resolved schema nor a location is resolved
                            // by namespace against the schemas in the same WSDL; when none
                            // matches, it is skipped.
                            importedSchema.Schema = targetSchemas.FirstOrDefault(e => e.TargetNamespace == importedSchema.Namespace);
                            if (importedSchema.Schema == null)
                            {
                                // No valid schema encountered to safe in local repository:
                                continue;
                            }
                            imported = CreateSchema(repository, schemas, importedSchema.Schema, importedSchema.Namespace, mp.SourceUrl);
                            importedSchema.Schema.SourceUri = mp.SourceUrl;
                        }
                        // If schema can be imported or included with valid schema and schemalocation -> save it
                        else if (importedSchema.Schema != null && !string.IsNullOrEmpty(importedSchema.SchemaLocation))
                        {
                            imported = CreateSchema(repository, schemas, importedSchema.Schema, importedSchema.Namespace, importedSchema.SchemaLocation);
                            if (string.IsNullOrEmpty(importedSchema.Schema.SourceUri))
                                importedSchema.Schema.SourceUri = importedSchema.SchemaLocation;
                        }
                        else if (importedSchema.Schema != null && string.IsNullOrEmpty(importedSchema.SchemaLocation))
                        {
                            imported = CreateSchema(repository, schemas, importedSchema.Schema, importedSchema.Namespace, mp.SourceUrl);
                            if (string.IsNullOrEmpty(importedSchema.Schema.SourceUri))
                                importedSchema.Schema.SourceUri = mp.SourceUrl;
                        }
                        // If schema can be imported -> search for the target schema in the list of target schemas
                        else
                        {
                            importedSchema.Schema = targetSchemas.FirstOrDefault(e => e.TargetNamespace == importedSchema.Namespace);
                            if (importedSchema.Schema == null)
                            {
                                // No valid schema encountered to safe in local repository:
                                continue;
                            }
                            imported = CreateSchema(repository, schemas, importedSchema.Schema, importedSchema.Namespace, importedSchema.SchemaLocation);
                            if (string.IsNullOrEmpty(importedSchema.Schema.SourceUri))
                                importedSchema.Schema.SourceUri = importedSchema.SchemaLocation;
                        }
                        // Removal is by reference and does nothing for a schema not in the list,
                        // so each schema handled here is left out of the remaining-schemas pass
                        // below.
                        xmlSchemasToRemove.Remove(importedSchema.Schema);
                        // The message's schema is the imported one whose namespace equals
                        // mp.Schema; a later match overwrites an earlier one.
                        if (imported != null && mp.Schema == importedSchema.Namespace)
                            schema = imported;
                    }
                }

                // Save rest of targetschemas
                foreach (var remainingSchema in xmlSchemasToRemove)
                {
                    // A schema without a target namespace is stored under the tempuri namespace.
                    // It becomes the message's schema only when mp.Schema is empty.
                    if (string.IsNullOrEmpty(remainingSchema.TargetNamespace))
                    {
                        Schema s = CreateSchema(repository, schemas, remainingSchema, "http://tempuri.org/", mp.SourceUrl);
                        if (string.IsNullOrEmpty(mp.Schema))
                            schema = s;
                    }
                    else
                    {
                        Schema s = CreateSchema(repository, schemas, remainingSchema, remainingSchema.TargetNamespace, mp.SourceUrl);
                        if (mp.Schema == remainingSchema.TargetNamespace)
                            schema = s;
                    }
                }

                if (schema == null)
                    throw new NullReferenceException("Missing valid schema");

                // Holds only the rows CreateSchema created; reused stored rows are not in it, so
                // none is inserted twice.
                if (schemas.Count > 0)
                    repository.Schemas.InsertAllOnSubmit(schemas);

                // An existing message with the same key is reused unchanged, so importing the same
                // WSDL twice returns the first id.
                LocalRepositoryConsole.Message message = repository.Messages.FirstOrDefault(e =>
                    e.action == mp.Action && e.name == mp.Name && e.version == mp.Version &&
                    e.Schema.@namespace == mp.Schema && e.sourceUrl == mp.SourceUrl);
                if (message == null)
                {
                    // Any direction other than "Input" is stored as true. A description over 510
                    // characters is cut, so one of 600 characters keeps its first 510.
                    message = new LocalRepositoryConsole.Message()
                    {
                        id = Guid.NewGuid(),
                        name = mp.Name,
                        version = mp.Version,
                        action = mp.Action,
                        direction = mp.Direction != "Input",
                        protectionLevel = 0,
                        // description length <- 512
                        description = (string.IsNullOrEmpty(mp.Description) ? "" : mp.Description.Substring(0, Math.Min(510,mp.Description.Length))),
                        createdDT = DateTime.Now,
                        schemaType = mp.Type,
                        schemaId = schema.id,
                        isTyped = false,
                        sourceUrl = mp.SourceUrl,
                        typeFullName = string.Empty,
                        body = string.IsNullOrEmpty(mp.Body) ? null : XElement.Parse(mp.Body),
                        headers = string.IsNullOrEmpty(mp.Headers) ? null : XElement.Parse(mp.Headers)
                    };
                    repository.Messages.InsertOnSubmit(message);
                }

                repository.SubmitChanges();
                transactionScope.Complete();

                return message.id;
            }
        }

        #endregion CreateChema

        /// <summary>
        /// Saves the message built in the panel: a message opened in modify mode is updated, any
        /// other is inserted. It returns true only when the save and the commit both succeed.
        /// The caller relies on that to remove the Generated Types tab. Every error, including a
        /// duplicate, ends in a message box and a false return.
        /// </summary>
        public bool SaveMessage()
        {
            bool saved = false;
            try
            {
                LocalRepositoryDataContext repository = ((LocalRepositorySnapIn)view.SnapIn).Repository;

                using (var transactionScope = new System.Transactions.TransactionScope())
                {
                    string ns = comboBoxSchema.Text;
                    Guid schemaId = new Guid((string)comboBoxSchema.Tag);
                    // If no row matches, reading sourceUrl from the null result throws, and the
                    // catch reports it. The check below covers a matching row whose sourceUrl is
                    // null.
                    string sourceUrl = repository.Schemas.FirstOrDefault(s => s.@namespace == ns && s.id == schemaId).sourceUrl;

                    if (sourceUrl == null)
                        throw new Exception("Selected schema doesn't exists in the repository");

                    // Matches by name prefix on the combo text, so "Sign" picks the first level
                    // whose name starts with "Sign"; with no match, reading id throws and the save
                    // is reported as failed.
                    byte protectionLevel =
                        repository.ProtectionLevels.FirstOrDefault(e => e.name.StartsWith(comboBoxProtectionLevel.Text)).id;

                    // A message counts as a duplicate when name, version, schema namespace and
                    // source URL all match, unless it is the modified message itself. Unlike the
                    // import overload, a duplicate here throws instead of being reused.
                    LocalRepositoryConsole.Message message = repository.Messages.FirstOrDefault(
                        e => e.name == textBoxName.Text && e.version == maskedTextBoxVersion.Text
                        && e.Schema.@namespace == ns && e.sourceUrl == sourceUrl);
                    // Read once for either branch, and parsed before a stored message is touched.
                    // description length <- 512
                    string description = (string.IsNullOrEmpty(textBoxDescription.Text) ? "" : textBoxDescription.Text.Substring(0, Math.Min(510, textBoxDescription.Text.Length)));
                    // Parsed before any branch runs, so malformed body or headers XML fails the
                    // save before a stored message is changed.
                    XElement body = string.IsNullOrEmpty(textBoxSchema.Text) ? null : XElement.Parse(textBoxSchema.Text);
                    XElement headers = string.IsNullOrEmpty(this.headersUserControl1.Headers) ? null : XElement.Parse(this.headersUserControl1.Headers);
                    // Update when a message is being modified and the name and version either
                    // match nothing or match that same message. For example, editing message X to
                    // a name already used by message Y finds Y, whose id differs, and the
                    // duplicate error is raised. Without a stored id, only a miss leads to an
                    // insert.
                    if (messageId.HasValue && (message == null || message.id == messageId.Value))
                    {
                        // Version, direction and action stay as stored.
                        message = message ?? repository.Messages.First(e => e.id == messageId.Value);
                        message.name = textBoxName.Text;
                        message.protectionLevel = protectionLevel;
                        message.description = description;
                        message.schemaType = comboBoxType.Text;
                        message.schemaId = schemaId;
                        message.sourceUrl = sourceUrl;
                        message.body = body;
                        message.headers = headers;
                    }
                    else if (message == null)
                    {
                        // Only the insert branch sets version, action and direction, which stay
                        // fixed afterwards because modify mode locks those fields.
                        message = new LocalRepositoryConsole.Message()
                        {
                            id = Guid.NewGuid(),
                            name = textBoxName.Text,
                            version = maskedTextBoxVersion.Text,
                            action = textBoxAction.Text,
                            direction = comboBoxDirection.Text != "Input",
                            protectionLevel = protectionLevel,
                            description = description,
                            createdDT = DateTime.Now,
                            schemaType = comboBoxType.Text,
                            schemaId = schemaId,
                            isTyped = false,
                            sourceUrl = sourceUrl,
                            typeFullName = string.Empty,
                            body = body,
                            headers = headers
                        };
                        repository.Messages.InsertOnSubmit(message);
                    }
                    else
                    {
                        throw new Exception("This message already exist in the repository");
                    }
                    // SubmitChanges runs inside the TransactionScope. Complete is reached only if
                    // it does not throw, so a failed save leaves nothing committed.
                    repository.SubmitChanges();
                    transactionScope.Complete();
                }
                // Set only after the using block has disposed the scope, which commits the
                // completed transaction; a failure in the commit itself skips this line.
                saved = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message,
                    "Saving resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return saved;
        }

        #endregion Public

        #region Private
        /// <summary>
        /// Compile is enabled only when the schema combo is usable and holds an entry, and when
        /// name, schema, type and version all have text. For example, picking the blank type entry
        /// disables it, and its EnabledChanged handler then disables Finish.
        /// </summary>
        void EnableCompileButton()
        {
            if (comboBoxSchema.Enabled && comboBoxSchema.Items.Count > 0 &&
                !String.IsNullOrEmpty(textBoxName.Text) && !String.IsNullOrEmpty(comboBoxSchema.Text) &&
                !String.IsNullOrEmpty(comboBoxType.Text) && !String.IsNullOrEmpty(maskedTextBoxVersion.Text))
            {
                buttonCompile.Enabled = true;
            }
            else
            {
                buttonCompile.Enabled = false;
            }
        }
        #endregion Private
    }
}
