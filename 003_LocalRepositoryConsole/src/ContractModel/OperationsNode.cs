/*
 * Defines the Operations scope node of a management console snap-in. It registers two form views,
 * a list and an add form, and turns refresh, delete, the compile action and operation selection
 * into events that those views attach to. Views subscribe while the node is active. When its
 * actions are deactivated, the node clears its actions pane, drops every subscriber and restores
 * Delete as the only standard verb, so a view must subscribe again each time it is initialized.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;

namespace LocalRepositoryConsole.ContractModel
{
    public class OperationsNode : ScopeNode
    {
        public event EventHandler RaiseEventOnRefresh;
        public event EventHandler RaiseEventOnDelete;
        public event EventHandler RaiseEventOnCompile;
        public event SelectEventHandler RaiseEventOperationSelect;

        /// <summary>
        /// Id of the last operation passed through FireSelectOperation; nothing else in this class
        /// sets it.
        /// </summary>
        private string selectedOperation;

        public string SelectedOperation
        {
            get => this.selectedOperation; 
            set => this.selectedOperation = value;
        }

        public OperationsNode()
        {
            base.DisplayName = "Operations";
            #region View description
            FormViewDescription fvd1 = new FormViewDescription();
            fvd1.DisplayName = "All Operations";
            fvd1.ViewType = typeof(LocalRepositoryConsole.Views.OperationsFormView);
            fvd1.ControlType = typeof(LocalRepositoryConsole.UserControls.AllOperationsUserControl);
            FormViewDescription fvd2 = new FormViewDescription();
            fvd2.DisplayName = "Add New Operation";
            fvd2.ViewType = typeof(LocalRepositoryConsole.Views.OperationsFormView);
            fvd2.ControlType = typeof(LocalRepositoryConsole.UserControls.AddOperationUserControl);
            base.ViewDescriptions.Add(fvd1);
            base.ViewDescriptions.Add(fvd2);
            // Index 0 makes the list view the one that opens first when the node is selected.
            base.ViewDescriptions.DefaultIndex = 0;
            // Only Delete is enabled, which routes the console's delete command to OnDelete below.
            base.EnabledStandardVerbs = StandardVerbs.Delete;

            #endregion

            // Register handler to clear actions pane when this node is deactivated.
            // ActionsDeactivated occurs when the node is deselected or
            // deactivated (when its view is destroyed).
            this.ActionsDeactivated += new EventHandler(delegate(object sender, EventArgs e)
            {
                // Removes any actions that views put on the pane while this node was active.
                this.ActionsPaneItems.Clear();
                // The node's views are destroyed with it, so their handlers are dropped too.
                this.RaiseEventOnRefresh = this.RaiseEventOnDelete = this.RaiseEventOnCompile = null;
                this.RaiseEventOperationSelect = null;
                // Restores the same verb set the constructor enabled.
                this.EnabledStandardVerbs = StandardVerbs.Delete;
            });
        }

        /// <summary>
        /// Console callback for expansion; progress is reported as step 0 of 5 before loading, and
        /// Complete closes the status once Load returns.
        /// </summary>
        protected override void OnExpand(AsyncStatus status)
        {
            // Display a progress bar while loading the operations.
            status.ReportProgress(0, 5, "Loading Operations ...");
            
            this.Load();

            // Report that the query has completed, disabling the progress bar.
            status.Complete("Loading Operations complete.", true);
        }
        // Refresh the node.
        public void Refresh()
        {
            // Reloads first, then notifies; the null check makes refresh harmless when no view has
            // subscribed.
            this.Load();
            if (this.RaiseEventOnRefresh != null)
                this.RaiseEventOnRefresh(this, new EventArgs());
        }
        /// <summary>
        /// Records the chosen id before forwarding, so SelectedOperation already holds it when
        /// subscribers run; the original source is passed on rather than this node.
        /// </summary>
        public void FireSelectOperation(Object source, SelectEventArgs e)
        {
            this.SelectedOperation = e.Id;
            if (RaiseEventOperationSelect != null) RaiseEventOperationSelect(source, e);
        }

        protected override void OnRefresh(AsyncStatus status)
        {
            // The console's refresh takes the same path as a direct call to Refresh.
            Refresh();
        }

        protected override void OnDelete(SyncStatus status)
        {
            // Only Yes proceeds; No, Cancel or closing the box leaves the resource and the node as
            // they are.
            if (MessageBox.Show("Are you shure to delete this resource from repository?", "Delete Operation", 
                               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Subscribers do their delete first, and base.OnDelete runs only after them.
            if (this.RaiseEventOnDelete != null)
                this.RaiseEventOnDelete(this, new EventArgs());
            base.OnDelete(status);
        }

        protected void Load()
        { 

        }
        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            // Action tags must be strings or null; a null tag, or any tag other than the one
            // below, is ignored.
            string tag = (string)action.Tag;
            if (tag != null)
            {
                switch (tag)
                {
                    case "CompileOperation":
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
