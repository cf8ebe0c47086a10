/*
 * Modal dialog that collects two strings, a source and a database path, in text boxes. The caller
 * can preset both through Source and Database before showing the dialog and reads them back after
 * it closes. The properties go straight to the text boxes, so each value is exactly what was
 * typed, with no checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LocalRepositoryConsole.Views
{
    /// <summary>
    /// Asks the server (Source) and the database (Database, the path of the .sdf repository file)
    /// of the repository; OK and Cancel close it with that DialogResult.
    /// </summary>
    public class ConnectionToLocalRepository : Form
    {
        private TextBox textBoxSource = new TextBox();
        private TextBox textBoxDatabase = new TextBox();

        public ConnectionToLocalRepository()
        {
            // Setting DialogResult on each button makes a click close the modal dialog with that
            // result, so no click handlers are needed.
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(236, 72) };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(317, 72) };
            this.textBoxSource.SetBounds(80, 12, 312, 20);
            this.textBoxDatabase.SetBounds(80, 40, 312, 20);
            this.Controls.AddRange(new Control[] {
                new Label { Text = "Source:", Location = new Point(12, 15), AutoSize = true }, this.textBoxSource,
                new Label { Text = "Database:", Location = new Point(12, 43), AutoSize = true }, this.textBoxDatabase,
                buttonOK, buttonCancel });
            this.Text = "Connection to Local Repository";
            this.ClientSize = new Size(404, 107);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // With these set, Enter presses OK and Escape presses Cancel.
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }

        /// <summary>
        /// Getting and setting go straight to the text box, so a value set before the dialog is
        /// shown appears as the initial text.
        /// </summary>
        public string Source
        {
            get { return this.textBoxSource.Text; }
            set { this.textBoxSource.Text = value; }
        }

        /// <summary>
        /// Path of the .sdf repository file.
        /// </summary>
        public string Database
        {
            get { return this.textBoxDatabase.Text; }
            set { this.textBoxDatabase.Text = value; }
        }
    }
}
