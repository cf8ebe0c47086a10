/*
 * Keeps an endpoint form in step with the endpoints scope node's selection. It copies the selected
 * id at start, updates it and redraws the views when another endpoint is selected, and re-reads it
 * on refresh without redrawing.
 */
namespace LocalRepositoryConsole.UserControls {
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Windows.Forms;

    using Microsoft.ManagementConsole;

    using LocalRepositoryConsole.ContractModel;

    public class ModifyEndpointUserControl : ExportEndpointUserControl {

        public override void Initialize(FormView view) {
            // For any other scope node, EndpointId is left as it was.
            if (view.ScopeNode is EndpointsNode) {
                EndpointsNode node = view.ScopeNode as EndpointsNode;
                EndpointId = node.SelectedEndpoint;
                node.RaiseEventEndpointSelect += (object source, SelectEventArgs args) => {
                    // Re-selecting the current endpoint skips a redundant redraw.
                    if (EndpointId != args.Id) {
                        EndpointId = args.Id;
                        RefreshViews();
                    }
                };
                node.RaiseEventOnRefresh += (object source, EventArgs args) => {
                    EndpointId = node.SelectedEndpoint;
                };
            }
            // Runs after EndpointId is set, so base initialization sees the current selection.
            base.Initialize(view);
        }

    }

}
