/*
 * Extends the schema list control to manage the SchemasNode's actions. "Compile Schema" appears on
 * selection. "Update Schema" appears once the shown schema is edited and is dropped on a new
 * selection, a refresh or a save. Initialize loads the list first and then routes the node's
 * Refresh, Delete, Update and Compile events to the base control's load, delete, save and compile
 * methods. The update action is created on the first change event and shared by all the handlers.
 * OnSchemaClick adds Refresh to the node's verbs.
 */
using System;
using System.Collections.Generic;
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
using System.Xml.Schema;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Security.Cryptography.X509Certificates;

namespace LocalRepositoryConsole.UserControls
{
    public class AllSchemasUserControl : SchemasUserControl
    {
        private FormView view = null;

        /// <summary>
        /// Stays null until the first change event, which is why every removal checks it for null
        /// first.
        /// </summary>
        private ActionsPaneItem updateAction = null;
        private ActionsPaneItem itemCompile = null;

        public override void Initialize(FormView view)
        {
            base.Initialize(view);
            this.view = view;
            this.LoadSchemas();

            // create actions
            itemCompile = new Microsoft.ManagementConsole.Action("Compile Schema", "Compile selected schema to CLR types", 0,
                                           "CompileSchema");

            if (view.ScopeNode is SchemasNode)
            {
                SchemasNode node = (view.ScopeNode as SchemasNode);

                node.RaiseEventOnRefresh +=
                    delegate(object source, EventArgs args)
                    {

                        ClearSchema();
                        LoadSchemas();

                        // After a reload there are no pending edits to save, so the update action
                        // is taken off.
                        if (updateAction != null &&
                            node.ActionsPaneItems.Contains(updateAction))
                            node.ActionsPaneItems.Remove(updateAction);
                    };

                node.RaiseEventOnDelete +=
                    delegate(object source, EventArgs args)
                    {
                        // The list is reloaded only when the delete succeeds.
                        if (DeleteSelectedSchema())
                        {
                            LoadSchemas();
                        }
                    };

                RaiseEventSchemaChanged +=
                    delegate(object source, EventArgs e)
                    {
                        if (updateAction == null)
                            updateAction = new Microsoft.ManagementConsole.Action("Update Schema", "Update schema in the repository", 0,
                                           "UpdateSchema");

                        // Added only while IsSchemaDirty holds. The Contains check stops a second
                        // copy on later edits.
                        if (IsSchemaDirty && !node.ActionsPaneItems.Contains(updateAction))
                            node.ActionsPaneItems.Add(updateAction);
                    };

                RaiseEventSchemaSelected +=
                    delegate(object source, SelectEventArgs e)
                    {
                        if (!node.ActionsPaneItems.Contains(itemCompile))
                            node.ActionsPaneItems.Add(itemCompile);
                        
                        // A new selection drops the update action, and it returns only on the next
                        // change while IsSchemaDirty holds.
                        if (updateAction != null &&
                            node.ActionsPaneItems.Contains(updateAction))
                            node.ActionsPaneItems.Remove(updateAction);   
                    };

                node.RaiseEventOnUpdate +=
                   delegate(object source, EventArgs args)
                   {
                       // The schema is saved before the update action is removed.
                       SaveSchema();

                       if (updateAction != null &&
                            node.ActionsPaneItems.Contains(updateAction))
                           node.ActionsPaneItems.Remove(updateAction);
                   };

                node.RaiseEventOnCompile +=
                    delegate(object source, EventArgs args)
                    {
                        // Compiles whichever schema the base control holds as current.
                        CompileSchema();
                    };
            }
        }

        protected override void OnSchemaClick()
        {
            // The OR keeps the verbs already enabled and adds only Refresh.
            view.ScopeNode.EnabledStandardVerbs |= StandardVerbs.Refresh;

            base.OnSchemaClick();
        }
    }
}
