/*
 * Binds the WSDL grid control to a WsdlNode scope node in the management console, so that node
 * verbs and the control's events drive each other. Node refresh, delete and update requests call
 * the base class to reload, delete or save a WSDL. The control's change, select and no-WSDL events
 * adjust the node's actions pane, standard verbs and selection. An "Update Wsdl" action is shown
 * only while the editor holds unsaved changes, and it is removed after a refresh, a new selection
 * or a save.
 */
namespace LocalRepositoryConsole.UserControls
{
	#region
	using System;
	using Microsoft.ManagementConsole;
	using System.ServiceModel.Description;
	using System.ServiceModel.Dispatcher;
	using System.Windows.Forms;
	using System.Xml.XmlConfiguration;
	using System.Xml.Schema;
	using System.Data.SqlClient;
	using System.Data.Linq;
	using System.Linq;
	using System.Xml.Linq;
	using System.Collections.Generic;
	using LocalRepositoryConsole.ContractModel;
	using ESBconsole.UserControls;
	using View = Microsoft.ManagementConsole.View;
	using Action = Microsoft.ManagementConsole.Action;
	#endregion
	public partial class AllWsdlUserControl : WsdlUserControl
	{
		private FormView view = null;
		private FormViewDescription formViewDescription = null;
		private ActionsPaneItem updateAction = null;

		public override void Initialize(FormView view)
		{
			this.view = view;
			// The base call hooks the editor's change event. The handlers below are added only
			// when the scope node is a WsdlNode; otherwise the grid just loads.
			base.Initialize(view);
			if (view.ScopeNode is WsdlNode)
			{
				ContractModel.WsdlNode node = view.ScopeNode as ContractModel.WsdlNode;
				node.RaiseEventOnRefresh += (object source, EventArgs args) =>
				{
					this.ClearWsdl();
					this.LoadWsdl();
					if (updateAction != null && node.ActionsPaneItems.Contains(updateAction)) node.ActionsPaneItems.Remove(updateAction);
				};
				node.RaiseEventOnDelete += (source, args) => { if (DeleteSelectedWsdl()) LoadWsdl(); };
				this.RaiseEventWsdlChanged += (object source, EventArgs e) =>
				{
					if (this.IsWsdlDirty)
					{
						// The action is created once and reused, so the Contains checks in the
						// other handlers find and remove this same instance.
						if (updateAction == null) updateAction = new Action("Update Wsdl", "Update Wsdl in the repository", 0, "UpdateWsdl");
						if (!node.ActionsPaneItems.Contains(updateAction)) node.ActionsPaneItems.Add(updateAction);
					}
				};
				this.RaiseEventWsdlSelect += (source, args) =>
				{
					node.FireSelectWsdl(source, args);
					if (updateAction != null && node.ActionsPaneItems.Contains(updateAction)) node.ActionsPaneItems.Remove(updateAction);
				};
				this.RaiseEventNoWsdl += (object source, EventArgs args) =>
				{
					if (formViewDescription != null)
					{
						node.ViewDescriptions.Remove(formViewDescription);
						formViewDescription = null;
					}
					node.FireSelectWsdl(source, new SelectEventArgs() { IsSelected = false, Id = string.Empty });
					this.ClearWsdl();
					// With no WSDL left, only Refresh stays enabled, which also drops the Delete
					// verb that OnWsdlClick adds.
					node.EnabledStandardVerbs = StandardVerbs.Refresh;
				};
				node.RaiseEventOnUpdate += (source, args) => 
				{
					SaveWsdl(new Guid(args.Id));
					if (updateAction != null && node.ActionsPaneItems.Contains(updateAction)) node.ActionsPaneItems.Remove(updateAction); 
				};
			}
			// The grid is filled after the node handlers are attached, so the node learns the
			// WSDL shown, or that there is none.
			LoadWsdl();
		}
		protected override void OnWsdlClick()
		{
			// Delete becomes available once a row has been clicked, or auto-selected by LoadWsdl.
			this.view.ScopeNode.EnabledStandardVerbs |= StandardVerbs.Delete;
			base.OnWsdlClick();
		}
	}
}
