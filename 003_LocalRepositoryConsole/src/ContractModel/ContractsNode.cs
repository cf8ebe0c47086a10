/*
 * Puts the contracts branch into the console tree with one form view, the contract list, and turns
 * the Refresh verb, Delete, the "CompileContract" action and row selection into events that the
 * shown views handle. The list control reports a selection through FireSelectContract, which
 * stores the contract id on the node before passing the selection on, so that id stays readable
 * through SelectedContract. On deactivation every subscription is dropped and Refresh is again the
 * only enabled verb.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;
using LocalRepositoryConsole.Views;

namespace LocalRepositoryConsole.ContractModel
{
    /// <summary>
    /// Scope node for service contracts. It offers the contract list and raises events for
    /// refresh, delete, compile and contract select, which the views handle.
    /// </summary>
    public class ContractsNode : ScopeNode
    {
        public event EventHandler RaiseEventOnRefresh;
        public event EventHandler RaiseEventOnDelete;
        public event EventHandler RaiseEventOnCompile;
        public event SelectEventHandler RaiseEventContractSelect;

        /// <summary>
        /// Id string of the last contract reported through FireSelectContract; the deactivation
        /// handler leaves it alone, so it outlives a deselect of the node.
        /// </summary>
        private string selectedContract;

        public string SelectedContract
        {
            get => this.selectedContract;
            set => this.selectedContract = value;
        }

        public ContractsNode()
        {
            // "Modify Contract" is added by the list control when a contract is selected.
            base.DisplayName = "Contracts";
            #region View description
            FormViewDescription fvd1 = new FormViewDescription();
            fvd1.DisplayName = "All Contracts";
            fvd1.ViewType = typeof(ContractsFormView);
            fvd1.ControlType = typeof(AllContractsUserControl);
            base.ViewDescriptions.Add(fvd1);
            base.ViewDescriptions.DefaultIndex = 0;
            // Only Refresh is enabled at first, so the Delete verb is not offered until something
            // enables it.
            base.EnabledStandardVerbs = StandardVerbs.Refresh;

            #endregion

            this.ActionsDeactivated += new EventHandler(delegate(object sender, EventArgs e)
            {
                this.ActionsPaneItems.Clear();
                // The node's views are destroyed on deselect, so their handlers are dropped too.
                this.RaiseEventOnRefresh = this.RaiseEventOnDelete = this.RaiseEventOnCompile = null;
                this.RaiseEventContractSelect = null;
                this.EnabledStandardVerbs = StandardVerbs.Refresh;
            });
        }

        // Refresh the node.
        public void Refresh()
        {
            if (this.RaiseEventOnRefresh != null)
                this.RaiseEventOnRefresh(this, new EventArgs());
        }

        public void FireSelectContract(Object source, SelectEventArgs e)
        {
            // The id is stored before the handlers run, so a handler reading SelectedContract
            // already sees the new one; it is stored even when no handler is subscribed.
            this.SelectedContract = e.Id;
            if (RaiseEventContractSelect != null) RaiseEventContractSelect(source, e);
        }

        protected override void OnRefresh(AsyncStatus status)
        {
            Refresh();
        }

        protected override void OnDelete(SyncStatus status)
        {
            // Only Yes deletes; No, Cancel or closing the box return without raising any event.
            if (MessageBox.Show("Are you shure to delete this resource from repository?", "Delete Contract", 
                               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            if (this.RaiseEventOnDelete != null)
                this.RaiseEventOnDelete(this, new EventArgs());
            base.OnDelete(status);
        }

        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            string tag = (string)action.Tag;
            if (tag != null)
            {
                switch (tag)
                {
                    case "CompileContract":
                        if (this.RaiseEventOnCompile != null)
                        {
                            this.RaiseEventOnCompile(this, new EventArgs());
                        }
                        break;
                }
            }
        }
    }
}
