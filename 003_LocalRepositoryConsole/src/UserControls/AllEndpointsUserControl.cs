/*
 * Extends the endpoint list control so that picking an endpoint in the console adds a "Modify
 * Address" action and an "Export Endpoint" form view to the EndpointsNode, then passes the
 * selection on to that node. Initialize wires the node's Refresh and Delete events to reload the
 * list, and hooks the base control's select and no-endpoint events. The formViewDescription field
 * is shared by those handlers and DestroyHandle, so at most one export view from this control sits
 * on the node at a time. OnEndpointsClick widens the node's enabled verbs before the base click
 * handling runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.ContractModel;
using LocalRepositoryConsole.Views;
using System.Security.Cryptography;
using System.ServiceModel.Syndication;
using System.ServiceModel.Web;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Security.Cryptography.X509Certificates;


namespace LocalRepositoryConsole.UserControls
{
    public class AllEndpointsUserControl : EndpointsUserControl
    {
        /// <summary>
        /// Kept for DestroyHandle and OnEndpointsClick, which reach the scope node through it.
        /// </summary>
        private FormView view = null;
        /// <summary>
        /// Non-null exactly while this control's export view is in the node's ViewDescriptions.
        /// </summary>
        private FormViewDescription formViewDescription = null;
        private ActionsPaneItem itemModifyAddress = null;

        /// <summary>
        /// Takes the "Export Endpoint" view this control added off the node, as a new control
        /// adds its own when the list opens again.
        /// </summary>
        protected override void DestroyHandle()
        {
            if (formViewDescription != null)
            {
                view.ScopeNode.ViewDescriptions.Remove(formViewDescription);
                formViewDescription = null;
            }
            base.DestroyHandle();
        }

        public override void Initialize(FormView view)
        {
            base.Initialize(view);
            this.view = view;

            // create actions
            itemModifyAddress = new Microsoft.ManagementConsole.Action("Modify Address", "Modify address for selected endpoint (included wsdl)", 0,
                                           "ModifyAddress");

            // For any other node type no handlers are attached, and the list is only loaded.
            if (view.ScopeNode is EndpointsNode)
            {
                EndpointsNode node = view.ScopeNode as EndpointsNode;

                // Refresh empties the list before loading it again.
                node.RaiseEventOnRefresh += delegate(object source, EventArgs args)
                {
                    ClearEndpoints();
                    LoadEndpoints();
                };

                node.RaiseEventOnDelete +=
                    delegate(object source, EventArgs args)
                    {
                        // The list is reloaded only when the delete reports success.
                        if (DeleteSelectedEndpoint())
                        {
                            LoadEndpoints();
                        }
                    };

                RaiseEventEndpointSelect +=
                    delegate(object source, SelectEventArgs args)
                    {
                        // The Contains check keeps repeated selections from adding the action more
                        // than once.
                        if (!node.ActionsPaneItems.Contains(itemModifyAddress))
                            node.ActionsPaneItems.Add(itemModifyAddress);

                        bool hasTag = !string.IsNullOrEmpty((string)args.Tag);
                        // An untagged selection adds the export view only if none exists, and
                        // SelectedEndpoint is set only then. A tagged selection removes an
                        // existing view. Other combinations leave the view list unchanged.
                        if (!hasTag && formViewDescription == null)
                        {
                            node.SelectedEndpoint = args.Id;

                            formViewDescription = new FormViewDescription();
                            formViewDescription.DisplayName = "Export Endpoint";
                            formViewDescription.ViewType = typeof(EndpointsFormView);
                            formViewDescription.ControlType = typeof(ExportEndpointUserControl);
                            node.ViewDescriptions.Add(formViewDescription);
                        }
                        else if (hasTag && formViewDescription != null)
                        {
                            node.ViewDescriptions.Remove(formViewDescription);
                            formViewDescription = null;
                        }
                        // Forwarded on every selection, after the view list has been adjusted.
                        node.FireSelectEndpoint(source, args);
                    };

                // With no endpoints, the export view is dropped and the node is told nothing is
                // selected (empty id). Only Refresh stays enabled, until OnEndpointsClick ORs
                // Delete back in.
                RaiseEventNoEndpoint +=
                    delegate(object source, EventArgs args)
                    {
                        if (formViewDescription != null)
                        {
                            node.ViewDescriptions.Remove(formViewDescription);
                            formViewDescription = null;
                        }

                        node.FireSelectEndpoint(source, new SelectEventArgs() { IsSelected = false, Id = string.Empty });

                        ClearEndpoints();

                        // Plain assignment, so it replaces every verb enabled before.
                        node.EnabledStandardVerbs = StandardVerbs.Refresh;
                    };
            }
            // Filled once the handlers are attached, so the node learns the endpoint shown.
            LoadEndpoints();
        }

        protected override void OnEndpointsClick()
        {
            // The OR keeps the verbs already enabled and adds Refresh and Delete.
            view.ScopeNode.EnabledStandardVerbs |= StandardVerbs.Refresh | StandardVerbs.Delete;

            base.OnEndpointsClick();
        }

    }
}
