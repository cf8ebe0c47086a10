/*
 * Puts the schemas branch into the console tree with one form view, the schema list, and turns the
 * Delete verb and the "UpdateSchema" and "CompileSchema" actions into events for the view that is
 * shown. Only Delete is enabled at first. When the node's actions are deactivated, the action
 * items are cleared, all four event subscriptions are dropped and the verbs go back to Delete
 * alone, so a view destroyed on deselect never receives a later event.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;

namespace LocalRepositoryConsole.ContractModel
{
    /// <summary>
    /// Scope node for schemas. It offers the schema list and raises events for refresh, delete,
    /// update and compile, which the view handles.
    /// </summary>
    public class SchemasNode : ScopeNode
    {
        /// <summary>
        /// Each event stays null until a view subscribes and is reset to null on deactivation.
        /// </summary>
        public event EventHandler RaiseEventOnRefresh;
        public event EventHandler RaiseEventOnDelete;
        public event EventHandler RaiseEventOnUpdate;
        public event EventHandler RaiseEventOnCompile;

        public SchemasNode()
        {
            base.DisplayName = "Schemas";
            #region View description
            FormViewDescription fvd1 = new FormViewDescription();
            fvd1.DisplayName = "All Schemas";
            fvd1.ViewType = typeof(FormView);
            fvd1.ControlType = typeof(AllSchemasUserControl);
            base.ViewDescriptions.Add(fvd1);
            base.ViewDescriptions.DefaultIndex = 0;
            base.EnabledStandardVerbs = StandardVerbs.Delete;

            #endregion

            // The view adds Refresh and its actions while a schema is selected.
            this.ActionsDeactivated += new EventHandler(delegate(object sender, EventArgs e)
            {
                this.ActionsPaneItems.Clear();
                // The node's views are destroyed on deselect, so their handlers are dropped too.
                this.RaiseEventOnRefresh = this.RaiseEventOnDelete = this.RaiseEventOnUpdate = this.RaiseEventOnCompile = null;
                // Drops Refresh again if a view had enabled it, leaving the node as the
                // constructor set it.
                this.EnabledStandardVerbs = StandardVerbs.Delete;
            });
        }

        // Refresh the node.
        public void Refresh()
        {
            // Does nothing when no view has subscribed.
            if (this.RaiseEventOnRefresh != null)
                this.RaiseEventOnRefresh(this, new EventArgs());
        }

        protected override void OnRefresh(AsyncStatus status)
        {
            Refresh();
        }

        protected override void OnDelete(SyncStatus status)
        {
            // Anything other than Yes returns before the delete event and base.OnDelete.
            if (MessageBox.Show("Are you shure to delete this resource from repository?", "Delete Schema", 
                               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            if (this.RaiseEventOnDelete != null)
                this.RaiseEventOnDelete(this, new EventArgs());
            base.OnDelete(status);
        }

        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            // Two action tags are handled, each forwarded as its own event with empty EventArgs;
            // other tags, and a null one, do nothing.
            string tag = (string)action.Tag;
            if (tag != null)
            {
                switch (tag)
                {
                    case "UpdateSchema":
                        if (this.RaiseEventOnUpdate != null)
                        {
                            this.RaiseEventOnUpdate(this, new EventArgs());
                        }
                        break;
                    case "CompileSchema":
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
