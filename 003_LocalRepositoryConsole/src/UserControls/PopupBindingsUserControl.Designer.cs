namespace LocalRepositoryConsole.UserControls
{
    public partial class PopupBindingsUserControl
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
            this.bindingsUserControl1 = new LocalRepositoryConsole.UserControls.BindingsUserControl();
            this.SuspendLayout();
            // 
            // bindingsUserControl1
            // 
            this.bindingsUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bindingsUserControl1.Location = new System.Drawing.Point(0, 0);
            this.bindingsUserControl1.Name = "bindingsUserControl1";
            this.bindingsUserControl1.Size = new System.Drawing.Size(699, 557);
            this.bindingsUserControl1.TabIndex = 0;
            // 
            // PopupBindingsUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.bindingsUserControl1);
            this.DoubleBuffered = true;
            this.Name = "PopupBindingsUserControl";
            this.Size = new System.Drawing.Size(699, 557);
            this.ResumeLayout(false);

        }

        #endregion

        private BindingsUserControl bindingsUserControl1;
    }
}
