/*
 * Hosts a MessagesUserControl in a console form view and has it load messages once the view is
 * initialized. Reload repeats that load, and Save does nothing.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;
using LocalRepositoryConsole.ContractModel;

namespace LocalRepositoryConsole.Views
{
    public class MessagesFormView : FormView
    {
        public event EventHandler RaiseEventOnFinish;

        public MessagesFormView()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);

            ScopeNode.Tag = this;
            Load();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the hosted control is not a MessagesUserControl.
        /// </summary>
        public void Load()
        {
            ((MessagesUserControl)this.Control).LoadMessages();
        }

        public void Save()
        {
        }

        public void Reload()
        {
            this.Load();
        }
    }
}
