/*
 * Puts the WSDL branch into the console tree with one form view, the WSDL list, and turns the
 * Refresh and Delete verbs and the "UpdateWsdl" action into events for the shown view. The list
 * reports selections through FireSelectWsdl, which only records the id. The update action then
 * raises its event with that id wrapped in SelectEventArgs, so a select must come before the
 * action for the id to be set. Deactivation drops every subscription and re-enables Refresh alone.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;
using LocalRepositoryConsole.Views;

namespace LocalRepositoryConsole.ContractModel
{
    /// <summary>
    /// Scope node for the stored WSDL documents. It raises events for refresh, delete and update of
    /// the selected WSDL, which the view handles.
    /// </summary>
    public class WsdlNode : ScopeNode
    {
        public event EventHandler RaiseEventOnRefresh;
        public event EventHandler RaiseEventOnDelete;
        /// <summary>
        /// Unlike the other events this one carries SelectEventArgs, so its handler receives the
        /// WSDL id.
        /// </summary>
        public event SelectEventHandler RaiseEventOnUpdate;

        /// <summary>
        /// Null until the first FireSelectWsdl call and not reset on deactivation, so it may still
        /// name a WSDL selected on an earlier visit to the node.
        /// </summary>
        private string selectedWsdl;

        public WsdlNode()
        {
            base.DisplayName = "Wsdl";
            #region View description
            FormViewDescription fvd1 = new FormViewDescription();
            fvd1.DisplayName = "All Wsdl";
            fvd1.ViewType = typeof(WsdlFormView);
            fvd1.ControlType = typeof(AllWsdlUserControl);
            base.ViewDescriptions.Add(fvd1);
            base.ViewDescriptions.DefaultIndex = 0;
            base.EnabledStandardVerbs = StandardVerbs.Refresh;

            #endregion

            this.ActionsDeactivated += new EventHandler(delegate(object sender, EventArgs e)
            {
                this.ActionsPaneItems.Clear();
                // The node's views are destroyed on deselect, so their handlers are dropped too.
                this.RaiseEventOnRefresh = this.RaiseEventOnDelete = null;
                this.RaiseEventOnUpdate = null;
                this.EnabledStandardVerbs = StandardVerbs.Refresh;
            });
        }

        // Refresh the node.
        public void Refresh()
        {
            if (this.RaiseEventOnRefresh != null)
                this.RaiseEventOnRefresh(this, new EventArgs());
        }

        public void FireSelectWsdl(Object source, SelectEventArgs e)
        {
            // Kept for the update action, which names the WSDL to store.
            this.selectedWsdl = e.Id;
        }

        protected override void OnRefresh(AsyncStatus status)
        {
            Refresh();
        }

        protected override void OnDelete(SyncStatus status)
        {
            // Only Yes goes on to raise the delete event and call base.OnDelete.
            if (MessageBox.Show("Are you shure to delete this resource from repository?", "Delete Wsdl", 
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
                    case "UpdateWsdl":
                        if (this.RaiseEventOnUpdate != null)
                        {
                            // IsSelected is always true here; Id is null if no WSDL has been
                            // reported since the node was created.
                            this.RaiseEventOnUpdate(this, new SelectEventArgs() { IsSelected = true, Id = this.selectedWsdl });
                        }
                        break;
                }
            }
        }
    }
}
