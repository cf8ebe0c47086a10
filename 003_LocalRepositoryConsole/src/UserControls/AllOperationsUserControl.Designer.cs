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
    public class AllOperationsUserControl : OperationsUserControl
    {
        private FormView view = null;

        private ActionsPaneItem itemCompile = null;
        private FormViewDescription formViewDescription = null;

        protected override void DestroyHandle()
        {
            if (view != null)
            {
                ScopeNode node = view.ScopeNode;
                if (node.ActionsPaneItems.Contains(itemCompile))
                    node.ActionsPaneItems.Remove(itemCompile);

                if (formViewDescription != null)
                {
                    node.ViewDescriptions.Remove(formViewDescription);
                    formViewDescription = null;
                }
            }

            base.DestroyHandle();
        }

        public override void Initialize(FormView view)
        {
            base.Initialize(view);
            this.view = view;
            this.LoadOperations(false);

            // create actions
            itemCompile = new Microsoft.ManagementConsole.Action("Compile Operation", "Compile selected operation to CLR types", 0,
                                           "CompileOperation");

            if (view.ScopeNode is OperationsNode)
            {
                OperationsNode node = (view.ScopeNode as OperationsNode);

                RaiseEventOperationSelect +=
                    delegate(object source, SelectEventArgs e)
                    {
                        if (!node.ActionsPaneItems.Contains(itemCompile))
                            node.ActionsPaneItems.Add(itemCompile);

                        if (formViewDescription == null)
                        {
                            node.SelectedOperation = e.Id;
                            formViewDescription = new FormViewDescription();
                            formViewDescription.DisplayName = "Update Operation";
                            formViewDescription.ViewType = typeof(OperationsFormView);
                            formViewDescription.ControlType = typeof(UpdateOperationUserControl);
                            node.ViewDescriptions.Add(formViewDescription);
                        }
                        node.FireSelectOperation(source, e);
                    };

                RaiseEventOperationSelectChanged +=
                    delegate(object source, EventArgs e)
                    {
                        if (formViewDescription != null)
                        {
                            node.ViewDescriptions.Remove(formViewDescription);
                            formViewDescription = null;
                        }
                        node.SelectedOperation = null;
                    };

                node.RaiseEventOnRefresh +=
                    delegate(object source, EventArgs args)
                    { 
                        if (formViewDescription != null)
                        {
                            node.ViewDescriptions.Remove(formViewDescription);
                            formViewDescription = null;
                        }

                        ClearOperations();
                        LoadOperations(false);
                    };

                node.RaiseEventOnDelete +=
                    delegate(object source, EventArgs args)
                    {
                        if (DeleteSelectedOperation())
                        {
                            LoadOperations(false);
                            UpdateMessageActionProperty();
                        }
                    };

                node.RaiseEventOnCompile +=
                    delegate(object source, EventArgs args)
                    {
                        CompileOperation(SelectedOperation);
                    };

                RaiseEventNoOperation +=
                    delegate(object source, EventArgs e)
                    {
                        if (formViewDescription != null)
                        {
                            node.ViewDescriptions.Remove(formViewDescription);
                            formViewDescription = null;
                        }

                        if (node.ActionsPaneItems.Contains(itemCompile))
                            node.ActionsPaneItems.Remove(itemCompile);

                        node.EnabledStandardVerbs = StandardVerbs.Refresh;
                    };

            }

            RaiseEventOperationSelect +=
                delegate(object source, SelectEventArgs e)
                {
                    UpdateMessageActionProperty();
                };
        }

        protected override void OnOperationClick()
        {
            view.ScopeNode.EnabledStandardVerbs |= StandardVerbs.Refresh | StandardVerbs.Delete;

            base.OnOperationClick();
        }


    }
}
