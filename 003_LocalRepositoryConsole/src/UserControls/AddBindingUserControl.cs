/*
 * A Windows Forms control, hosted in a Microsoft Management Console form view, for entering a
 * binding's name, version, description and XML body, then checking it and storing it. Edits to the
 * name or the XML re-evaluate whether Compile is enabled, and Compile becoming disabled also
 * disables Finish. Compile runs ConfigHelper.CreateBinding on the current input and enables Finish
 * only if that call does not throw. Finish runs the same call again, then inserts a new row into
 * the repository inside a TransactionScope, refusing a name and version pair that already exists.
 * Initialize must run before Finish, because Finish reads the repository through the form view it
 * stores.
 */
using System;
using System.Data.Linq;
using System.Drawing;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using System.Xml.Linq;

using Microsoft.ManagementConsole;

using ESBconsole.UserControls;
using LocalRepositoryConsole;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Add binding instance
    /// </summary>
    public class AddBindingUserControl : UserControl, IFormViewControl
    {
        #region Private fields
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stays null until Initialize runs; buttonFinish_Click casts view.SnapIn to
        /// LocalRepositorySnapIn to reach the repository.
        /// </summary>
        private FormView view = null;

        private Panel panel1;
        private Label labelTitle;
        private TextBox textBoxName;
        private Label labelName;
        private TextBox textBoxDescription;
        private Label labelDescription;
        /// <summary>
        /// Supplies the binding body as text and raises the model-changed event that Initialize
        /// subscribes to.
        /// </summary>
        private XmlNotepadPanelControl xmlNotepadPanelControl1;
        private Button buttonFinish;
        private Button buttonChancel;
        private Panel panel2;
        private MaskedTextBox maskedTextBoxVersion;
        private Label labelVersion;
        private Button buttonCompile;
        #endregion Private fields

        #region Constructors
        /// <summary>
        /// Creates the user control
        /// </summary>
        public AddBindingUserControl()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Public methods
        /// <summary>
        /// Initializes the control inside the SNAP-In form view
        /// </summary>
        /// <param name="view">
        /// Reference to the form view object
        /// </param>
        public void Initialize(FormView view)
        {
            Dock = DockStyle.Fill;
            this.view = view;

            // Both start off, so Compile must succeed before Finish can be used; EnableCompile
            // turns Compile on once the name is non-empty.
            buttonFinish.Enabled = false;
            buttonCompile.Enabled = false;

            // On XML Document Changed
            xmlNotepadPanelControl1.XmlNotepadForm.RaiseEventOnModelChanged += delegate(object source, EventArgs e)
            {
                // Only Compile's state is re-evaluated here; Finish is turned off only when
                // Compile goes from enabled to disabled, when a compile fails, on Cancel, or after
                // a successful store.
                EnableCompile();
            };
        }
        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Store the binding resource in the repository and sent the configuration to the process
        /// </summary>
        /// <param name="sender">
        /// Source of the event
        /// </param>
        /// <param name="e">
        /// Event data
        /// </param>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Get the repository data context
                LocalRepositoryDataContext repository = ((LocalRepositorySnapIn)view.SnapIn).Repository;

                // Get the binding resource parameters
                string name = textBoxName.Text;
                // The same text feeds both CreateBinding and XElement.Parse, so malformed XML
                // throws here and is reported by the catch below.
                string body = xmlNotepadPanelControl1.XmlNotepadForm.GetCurrentXmlDocument;
                string description = textBoxDescription.Text;
                string version = maskedTextBoxVersion.Text;

                // Add binding to the configuration.
                ConfigHelper.CreateBinding(name, null, body);

                // Start a transaction and store the resource in the repository.
                using (TransactionScope transaction = new TransactionScope())
                {
                    // Look for the binding
                    Binding binding = repository.Bindings.FirstOrDefault(s => s.name == name && s.version == version);

                    // Check if it already exists
                    if (binding != null)
                    {
                        // Throwing inside the using block skips transaction.Complete, so the scope
                        // is disposed without committing; the catch shows this message because it
                        // has no inner exception.
                        throw new Exception(String.Format("The binding '{0}' already exists in the repository", name));
                    }

                    // Insert the binding resource in the repository
                    binding = new Binding
                    {
                        id = Guid.NewGuid(),
                        name = name,
                        version = version,
                        createdDT = DateTime.Now,
                        body = XElement.Parse(body),
                        description = (String.IsNullOrEmpty(description) ? "" : description.Substring(0, Math.Min(512, description.Length))),
                        sourceUrl = String.Empty
                    };
                    // The description is stored as at most 512 characters, matching the text box's
                    // MaxLength; for example, 600 characters would keep the first 512. An empty
                    // description is stored as "".
                    repository.Bindings.InsertOnSubmit(binding);
                    // Writes the queued insert within the ambient transaction; CreateBinding ran
                    // earlier, outside the scope, so it has already happened if this or the
                    // duplicate check fails.
                    repository.SubmitChanges();

                    // Complete the transaction
                    transaction.Complete();
                }

                // Disable the finish button
                buttonFinish.Enabled = false;
            }
            catch (Exception ex)
            {
                // In case of failure open a message box
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Storing resource",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor whether the store succeeded or an exception was shown.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Try to compile the binding
        /// </summary>
        /// <param name="sender">
        /// Source of the event
        /// </param>
        /// <param name="e">
        /// Event data
        /// </param>
        private void buttonCompile_Click(object sender, EventArgs e)
        {
            try
            {
                // Compile only checks that CreateBinding accepts the current name and XML; nothing
                // is written to the repository.
                Cursor = Cursors.WaitCursor;
                // Add binding to the configuration.
                ConfigHelper.CreateBinding(textBoxName.Text, null, xmlNotepadPanelControl1.XmlNotepadForm.GetCurrentXmlDocument);
                // Enable the finish button
                buttonFinish.Enabled = true;
            }
            catch (Exception ex)
            {
                // In case of failure open a message box
                buttonFinish.Enabled = false;
                // Finish is disabled before the message so that a failed compile cannot be
                // followed by storing.
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Storing resource",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clear the name, version and XML document
        /// </summary>
        /// <param name="sender">
        /// Source of the event
        /// </param>
        /// <param name="e">
        /// Event data
        /// </param>
        private void buttonChancel_Click(object sender, EventArgs e)
        {
            // Clearing a non-empty name fires TextChanged, which disables Compile, which in turn
            // disables Finish through EnabledChanged. The description is left as it is.
            textBoxName.Text = string.Empty;
            maskedTextBoxVersion.Text = "1.0.0.0";
            // Clearing the document may also raise the model-changed event, which re-runs
            // EnableCompile with the now-empty name.
            xmlNotepadPanelControl1.XmlNotepadForm.ClearXmlDocument();

            // Disable the finish button
            buttonFinish.Enabled = false;
        }

        /// <summary>
        /// On text changed of the text box of the resource name
        /// </summary>
        /// <param name="sender">
        /// Source of the event
        /// </param>
        /// <param name="e">
        /// Event data
        /// </param>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // Keeps Compile enabled exactly while the name is non-empty.
            EnableCompile();
        }

        /// <summary>
        /// On enabled changed of the compile button
        /// </summary>
        /// <param name="sender">
        /// Source of the event
        /// </param>
        /// <param name="e">
        /// Event data
        /// </param>
        private void buttonCompile_EnabledChanged(object sender, EventArgs e)
        {
            // Check if finish button must be disabled
            if (!buttonCompile.Enabled)
                buttonFinish.Enabled = false;
        }
        #endregion Private methods

        #region Private helper methods
        /// <summary>
        /// Evaluates the enabling of the compile button
        /// </summary>
        private void EnableCompile()
        {
            // Check the data needed to enable the compile button
            if (String.IsNullOrEmpty(textBoxName.Text))
                buttonCompile.Enabled = false;
            else
                buttonCompile.Enabled = true;
        }
        #endregion Private helper methods

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose; a finalizer call passes false
            // and leaves managed objects alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.maskedTextBoxVersion = new MaskedTextBox();
            this.labelVersion = new Label();
            this.buttonChancel = new Button();
            this.buttonCompile = new Button();
            this.buttonFinish = new Button();
            this.textBoxDescription = new TextBox();
            this.labelDescription = new Label();
            this.textBoxName = new TextBox();
            this.labelName = new Label();
            this.labelTitle = new Label();
            this.panel2 = new Panel();
            this.xmlNotepadPanelControl1 = new XmlNotepadPanelControl();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.Lavender;
            this.panel1.Controls.Add(this.maskedTextBoxVersion);
            this.panel1.Controls.Add(this.labelVersion);
            this.panel1.Controls.Add(this.buttonChancel);
            this.panel1.Controls.Add(this.buttonCompile);
            this.panel1.Controls.Add(this.buttonFinish);
            this.panel1.Controls.Add(this.textBoxDescription);
            this.panel1.Controls.Add(this.labelDescription);
            this.panel1.Controls.Add(this.textBoxName);
            this.panel1.Controls.Add(this.labelName);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(741, 134);
            this.panel1.TabIndex = 1;
            // 
            // maskedTextBoxVersion
            // 
            this.maskedTextBoxVersion.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.maskedTextBoxVersion.Location = new Point(550, 60);
            this.maskedTextBoxVersion.Mask = "0.0.0.0";
            this.maskedTextBoxVersion.Name = "maskedTextBoxVersion";
            this.maskedTextBoxVersion.Size = new Size(59, 20);
            this.maskedTextBoxVersion.TabIndex = 11;
            this.maskedTextBoxVersion.Text = "1000";
            // 
            // labelVersion
            // 
            this.labelVersion.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new Point(507, 63);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(45, 13);
            this.labelVersion.TabIndex = 10;
            this.labelVersion.Text = "Version:";
            // 
            // buttonChancel
            // 
            this.buttonChancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonChancel.Location = new Point(550, 100);
            this.buttonChancel.Name = "buttonChancel";
            this.buttonChancel.Size = new Size(55, 23);
            this.buttonChancel.TabIndex = 9;
            this.buttonChancel.Text = "Cancel";
            this.buttonChancel.UseVisualStyleBackColor = true;
            this.buttonChancel.Click += new EventHandler(this.buttonChancel_Click);
            // 
            // buttonCompile
            // 
            this.buttonCompile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCompile.Location = new Point(611, 100);
            this.buttonCompile.Name = "buttonCompile";
            this.buttonCompile.Size = new Size(55, 23);
            this.buttonCompile.TabIndex = 9;
            this.buttonCompile.Text = "Compile";
            this.buttonCompile.UseVisualStyleBackColor = true;
            this.buttonCompile.Click += new EventHandler(this.buttonCompile_Click);
            this.buttonCompile.EnabledChanged += new EventHandler(this.buttonCompile_EnabledChanged);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonFinish.Location = new Point(672, 100);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new Size(55, 23);
            this.buttonFinish.TabIndex = 9;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new EventHandler(this.buttonFinish_Click);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxDescription.Location = new Point(74, 86);
            this.textBoxDescription.MaxLength = 512;
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = ScrollBars.Both;
            this.textBoxDescription.Size = new Size(427, 37);
            this.textBoxDescription.TabIndex = 8;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(12, 92);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new Size(63, 13);
            this.labelDescription.TabIndex = 7;
            this.labelDescription.Text = "Description:";
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxName.Location = new Point(74, 60);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(427, 20);
            this.textBoxName.TabIndex = 6;
            this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new Point(30, 63);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(38, 13);
            this.labelName.TabIndex = 5;
            this.labelName.Text = "Name:";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = Color.Brown;
            this.labelTitle.Location = new Point(13, 10);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(170, 31);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "Add Binding";
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.BackColor = Color.Lavender;
            this.panel2.Controls.Add(this.xmlNotepadPanelControl1);
            this.panel2.Location = new Point(0, 129);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(741, 176);
            this.panel2.TabIndex = 3;
            // 
            // xmlNotepadPanelControl1
            // 
            this.xmlNotepadPanelControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xmlNotepadPanelControl1.BackColor = Color.Transparent;
            this.xmlNotepadPanelControl1.BorderStyle = BorderStyle.FixedSingle;
            this.xmlNotepadPanelControl1.Location = new Point(3, 0);
            this.xmlNotepadPanelControl1.Name = "xmlNotepadPanelControl1";
            this.xmlNotepadPanelControl1.Size = new Size(738, 176);
            this.xmlNotepadPanelControl1.TabIndex = 2;
            // 
            // AddBindingUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new Size(470, 0);
            this.Name = "AddBindingUserControl";
            this.Size = new Size(741, 308);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code
    }
}
