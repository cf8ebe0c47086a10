using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.UserControls;
using LocalRepositoryConsole.Views;

namespace LocalRepositoryConsole.ContractModel
{
    /// <summary>
    /// Scope node for service endpoints. It offers the endpoint views, raises events for refresh,
    /// delete and endpoint select, which the views handle, and opens the address dialog for the
    /// "Modify Address" action.
    /// </summary>
    public class EndpointsNode : ScopeNode
    {
        public event EventHandler RaiseEventOnRefresh;
        public event EventHandler RaiseEventOnDelete;
        public event SelectEventHandler RaiseEventEndpointSelect;

        private string selectedEndpoint;

        public string SelectedEndpoint
        {
            get => this.selectedEndpoint;
            set => this.selectedEndpoint = value;
        }

        public EndpointsNode()
        {
            // View 0, "All Endpoints", is the default. "Export Endpoint" is added by the list
            // control when an endpoint is selected.
            base.DisplayName = "Endpoints";
            #region View description
            FormViewDescription fvd1 = new FormViewDescription();
            fvd1.DisplayName = "All Endpoints";
            fvd1.ViewType = typeof(EndpointsFormView);
            fvd1.ControlType = typeof(AllEndpointsUserControl);
            FormViewDescription fvd2 = new FormViewDescription();
            fvd2.DisplayName = "Modify Endpoint";
            fvd2.ViewType = typeof(EndpointsFormView);
            fvd2.ControlType = typeof(ModifyEndpointUserControl);
            base.ViewDescriptions.Add(fvd1);
            base.ViewDescriptions.Add(fvd2);
            base.ViewDescriptions.DefaultIndex = 0;
            base.EnabledStandardVerbs = StandardVerbs.Delete;

            #endregion

            this.ActionsDeactivated += new EventHandler(delegate(object sender, EventArgs e)
            {
                this.ActionsPaneItems.Clear();
                // The node's views are destroyed on deselect, so their handlers are dropped too.
                this.RaiseEventOnRefresh = this.RaiseEventOnDelete = null;
                this.RaiseEventEndpointSelect = null;
                this.EnabledStandardVerbs = StandardVerbs.Delete;
            });
        }

        // Refresh the node.
        public void Refresh()
        {
            if (this.RaiseEventOnRefresh != null)
                this.RaiseEventOnRefresh(this, new EventArgs());
        }

        public void FireSelectEndpoint(Object source, SelectEventArgs e)
        {
            this.SelectedEndpoint = e.Id;
            if (RaiseEventEndpointSelect != null) RaiseEventEndpointSelect(source, e);
        }

        protected override void OnRefresh(AsyncStatus status)
        {
            Refresh();
        }

        protected override void OnDelete(SyncStatus status)
        {
            if (MessageBox.Show("Are you shure to delete this resource from repository?", "Delete Endpoint", 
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
                    case "ModifyAddress":
                        // The dialog stores the change itself and answers Yes only when it did.
                        using (ModifyEndpointAddressDialog dialog = new ModifyEndpointAddressDialog(((LocalRepositorySnapIn)this.SnapIn).Repository, this.SelectedEndpoint))
                        {
                            if (dialog.ShowDialog() == DialogResult.Yes)
                                this.Refresh();
                        }
                        break;
                }
            }
        }
    }
}
