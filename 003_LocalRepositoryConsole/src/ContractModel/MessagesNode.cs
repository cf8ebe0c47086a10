/*
 * Puts the messages branch into the console tree with one form view, the message list, and turns
 * the Refresh and Delete verbs and the "CompileMessage" action into events. Views subscribe while
 * they are shown and do the work. When the node's actions are deactivated, the pane's action items
 * are cleared, every subscription is dropped, and both verbs are enabled again as the constructor
 * set them.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;

namespace LocalRepositoryConsole.ContractModel
{
    /// <summary>
    /// Scope node for messages. It offers the message list and raises events for refresh, delete
    /// and compile, which the list view and the headers editor handle.
    /// </summary>
    public class MessagesNode : ScopeNode
    {
        public event EventHandler RaiseEventOnRefresh;
        public event EventHandler RaiseEventOnDelete;
        public event EventHandler RaiseEventOnCompile;

        public MessagesNode()
        {
            base.DisplayName = "Messages";
            #region View description
            FormViewDescription fvd1 = new FormViewDescription();
            fvd1.DisplayName = "All Messages";
            fvd1.ViewType = typeof(LocalRepositoryConsole.Views.MessagesFormView);
            fvd1.ControlType = typeof(MessagesUserControl);
            base.ViewDescriptions.Add(fvd1);
            base.ViewDescriptions.DefaultIndex = 0;
            base.EnabledStandardVerbs = StandardVerbs.Refresh | StandardVerbs.Delete;

            #endregion

            this.ActionsDeactivated += new EventHandler(delegate(object sender, EventArgs e)
            {
                this.ActionsPaneItems.Clear();
                // The node's views are destroyed on deselect, so their handlers are dropped too.
                this.RaiseEventOnRefresh = this.RaiseEventOnDelete = this.RaiseEventOnCompile = null;
                this.EnabledStandardVerbs = StandardVerbs.Refresh | StandardVerbs.Delete;
            });
        }

        // Refresh the node.
        public void Refresh()
        {
            // Raises nothing while no view is subscribed, which is the state right after
            // deactivation.
            if (this.RaiseEventOnRefresh != null)
                this.RaiseEventOnRefresh(this, new EventArgs());
        }

        protected override void OnRefresh(AsyncStatus status)
        {
            Refresh();
        }

        protected override void OnDelete(SyncStatus status)
        {
            // The confirmation comes first: only Yes raises the delete event and then calls
            // base.OnDelete.
            if (MessageBox.Show("Are you shure to delete this resource from repository?", "Delete Message", 
                               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            if (this.RaiseEventOnDelete != null)
                this.RaiseEventOnDelete(this, new EventArgs());
            base.OnDelete(status);
        }

        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            // The tag is read as a string; a null tag or any tag other than CompileMessage leaves
            // the node idle.
            string tag = (string)action.Tag;
            if (tag != null)
            {
                switch (tag)
                {
                    case "CompileMessage":
                        if (this.RaiseEventOnCompile != null)
                        {
                            // The event carries no message id; its EventArgs are empty.
                            this.RaiseEventOnCompile(this, new EventArgs());
                        }
                        break;
                }
            }
        }
    }
}
