/*
 * Modal one-line editor for a single property. The constructor uses the property name to label the
 * field and title the window, and preloads the text box with the current value. The caller shows
 * the dialog and reads Value only when the result is OK; after Cancel or a close, Value still
 * holds whatever text was in the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LocalRepositoryConsole.Views
{
    /// <summary>
    /// Small dialog to edit the value of one property. OK accepts the value in Value.
    /// </summary>
    public class UpdatePropertyForm : Form
    {
        private Label labelProperty;
        private TextBox textBoxValue;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// property is used only as display text, in the label with a trailing colon and in the
        /// window title. value is the initial text; a null value leaves the box empty.
        /// </summary>
        public UpdatePropertyForm(string property, string value)
        {
            this.labelProperty = new Label();
            this.textBoxValue = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            // Layout is suspended while the controls are configured and resumed at the end with a
            // single layout pass.
            this.SuspendLayout();
            this.labelProperty.AutoSize = true;
            this.labelProperty.Location = new Point(12, 12);
            this.labelProperty.Text = property + ":";
            // Anchored left and right, the text box keeps its margins as the client width changes,
            // while the top-right anchored buttons follow the right edge.
            this.textBoxValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxValue.Location = new Point(12, 32);
            this.textBoxValue.Size = new Size(432, 20);
            this.textBoxValue.Text = value;
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(288, 62);
            this.buttonOK.Text = "OK";
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(369, 62);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(456, 97);
            this.Controls.AddRange(new Control[] { this.labelProperty, this.textBoxValue, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Update " + property;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The edited value
        /// </summary>
        public string Value
        {
            // Returns the text box's text at the moment it is read, whether or not the user edited
            // it, so it is meaningful after ShowDialog returns OK.
            get { return textBoxValue.Text; }
        }
    }
}
