/*
 * Puts the bindings branch into the console tree with two form views, the binding list and the add
 * form, and turns the standard Refresh and Delete verbs and the "CompileBinding" action into plain
 * events. The node holds no data itself: a view subscribes to the events while it is shown and
 * does the work. When the node's actions are deactivated, the subscriptions are dropped and the
 * starting verbs are restored, so nothing fires into a view that is gone.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;

namespace LocalRepositoryConsole.ContractModel
{
    /// <summary>
    /// Scope node for bindings. It offers the list and the add views and raises events for
    /// refresh, delete and compile, which the list view handles.
    /// </summary>
    public class BindingsNode : ScopeNode
    {
        public event EventHandler RaiseEventOnRefresh;
        public event EventHandler RaiseEventOnDelete;
        public event EventHandler RaiseEventOnCompile;

        public BindingsNode()
        {
            base.DisplayName = "Bindings";
            #region View description
            FormViewDescription fvd1 = new FormViewDescription();
            fvd1.DisplayName = "All Bindings";
            fvd1.ViewType = typeof(FormView);
            fvd1.ControlType = typeof(BindingsUserControl);
            FormViewDescription fvd2 = new FormViewDescription();
            fvd2.DisplayName = "Add New Binding";
            fvd2.ViewType = typeof(FormView);
            fvd2.ControlType = typeof(AddBindingUserControl);
            base.ViewDescriptions.Add(fvd1);
            base.ViewDescriptions.Add(fvd2);
            // Index 0 is the list view, so selecting the node opens the binding list rather than
            // the add form.
            base.ViewDescriptions.DefaultIndex = 0;
            base.EnabledStandardVerbs = StandardVerbs.Refresh | StandardVerbs.Delete;

            #endregion

            this.ActionsDeactivated += new EventHandler(delegate(object sender, EventArgs e)
            {
                this.ActionsPaneItems.Clear();
                // The node's views are destroyed on deselect, so their handlers are dropped too.
                this.RaiseEventOnRefresh = this.RaiseEventOnDelete = this.RaiseEventOnCompile = null;
                // Restores the verbs set in the constructor, whatever a view set while it was
                // shown.
                this.EnabledStandardVerbs = StandardVerbs.Refresh | StandardVerbs.Delete;
            });
        }

        // Refresh the node.
        public void Refresh()
        {
            // With no view subscribed this does nothing, so a refresh before the list view has
            // hooked in has no effect.
            if (this.RaiseEventOnRefresh != null)
                this.RaiseEventOnRefresh(this, new EventArgs());
        }

        protected override void OnRefresh(AsyncStatus status)
        {
            Refresh();
        }

        protected override void OnDelete(SyncStatus status)
        {
            // Only Yes goes on; No, Cancel or closing the box leave the binding untouched, and
            // base.OnDelete is not reached.
            if (MessageBox.Show("Are you shure to delete this resource from repository?", "Delete Binding", 
                               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            if (this.RaiseEventOnDelete != null)
                this.RaiseEventOnDelete(this, new EventArgs());
            base.OnDelete(status);
        }

        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            // Action tags are read as strings; a null tag, or any tag other than CompileBinding,
            // falls through and does nothing.
            string tag = (string)action.Tag;
            if (tag != null)
            {
                switch (tag)
                {
                    case "CompileBinding":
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
