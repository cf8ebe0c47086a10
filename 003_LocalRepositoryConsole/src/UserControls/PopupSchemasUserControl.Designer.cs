namespace LocalRepositoryConsole.UserControls
{
    public partial class PopupSchemasUserControl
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
            this.schemasUserControl1 = new LocalRepositoryConsole.UserControls.SchemasUserControl();
            this.SuspendLayout();
            // 
            // schemasUserControl1
            // 
            this.schemasUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schemasUserControl1.Location = new System.Drawing.Point(0, 0);
            this.schemasUserControl1.Name = "schemasUserControl1";
            this.schemasUserControl1.Size = new System.Drawing.Size(697, 547);
            this.schemasUserControl1.TabIndex = 0;
            // 
            // PopupSchemasUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.schemasUserControl1);
            this.DoubleBuffered = true;
            this.Name = "PopupSchemasUserControl";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.Size = new System.Drawing.Size(699, 557);
            this.ResumeLayout(false);

        }

        #endregion

        private SchemasUserControl schemasUserControl1;
    }
}
