using System;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;
using System.Windows.Forms;

namespace LocalRepositoryConsole.Views
{
    public class WsdlFormView : FormView
    {
        public event EventHandler RaiseEventOnFinish;

        private WsdlUserControl selectionControl = null;

        public WsdlFormView()
        {
        }

        /// <summary>
        /// Called when the Control is initialized.
        /// </summary>
        /// <param name="status">An AsyncStatus, used for providing
        /// feedback to the user interface.</param>
        protected override void OnInitialize(AsyncStatus status)
        {
            // The base initialization must run first, because ScopeNode and Control are used right
            // after it.
            base.OnInitialize(status);

            // Link the ScopeNode to this view
            this.ScopeNode.Tag = this;

            // Convenient variable pointing to the control
            this.selectionControl = (WsdlUserControl)this.Control;

            // Load is also called by Reload, so it runs both when the view is first created and on
            // each reload.
            this.Load();
        }

        public void Load()
        {
        }

        public void Save()
        {
        }

        public void Reload()
        {
            this.Load();
        }
    } // End Class
} // End Namespace
