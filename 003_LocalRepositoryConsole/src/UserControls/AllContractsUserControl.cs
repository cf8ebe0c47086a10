/*
 * Lists contracts through the base control's LoadContracts and, when the view sits on a
 * ContractsNode, ties contract selection to that node's actions pane and views. Initialize loads
 * the contracts, builds a Compile action and hooks anonymous handlers to events of this control
 * and of the node. Those handlers share the formViewDescription field, which is non-null only
 * while a Modify Contract view is registered on the node. Each path that removes the view also
 * resets the field, so the next selection adds the view again. DestroyHandle takes those additions
 * back off the node when the control's handle is torn down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using Microsoft.ManagementConsole;
using Microsoft.XmlNotepad;

namespace LocalRepositoryConsole.UserControls
    {
    public class AllContractsUserControl : ContractsUserControl
        {
        #region Handlers

        /// <summary>
        /// Registered on the node while a contract is selected; removed and set to null on a
        /// selection change, refresh, the no-contract event or teardown.
        /// </summary>
        FormViewDescription formViewDescription = null;
        ActionsPaneItem itemCompile = null;
        /// <summary>
        /// Starts true and is not reassigned in this class, so the select handler takes the Modify
        /// Contract branch whatever the contract's Tag holds.
        /// </summary>
        bool optionModifyAnyContract = true;
        private FormView view;

        /// <summary>
        /// Removes the Compile action and the Modify Contract view from the view's scope node
        /// before the handle goes, so the node keeps no entries tied to this control; runs only if
        /// Initialize stored a view.
        /// </summary>
        protected override void DestroyHandle()
            {
            if (view != null)
                {
                // Any scope node holds the actions and views; on a node other than a ContractsNode
                // nothing was added, so nothing is removed.
                ScopeNode contractsNode = view.ScopeNode;

                if (contractsNode.ActionsPaneItems.Contains(itemCompile))
                    contractsNode.ActionsPaneItems.Remove(itemCompile);

                if (formViewDescription != null)
                    {
                    contractsNode.ViewDescriptions.Remove(formViewDescription);
                    formViewDescription = null;
                    }
                }

            base.DestroyHandle();
            }

        #endregion

        public override void Initialize(FormView view)
            {
            base.Initialize(view);
            this.view = view;

            LoadContracts(false);

            // Created once per control; the select handler adds it to the node's actions pane only
            // after a contract is chosen, and the no-contract handler takes it away.
            this.itemCompile = new Microsoft.ManagementConsole.Action(
                "Compile Contract",
                "Compile selected contract to CLR types",
                0,
                "CompileContract");
            this.EnableSelectContract = false;

            this.SubscribeEventOperationSelect(new SelectEventHandler(OnOperationSelect));

            // All node wiring below happens only for a ContractsNode; under any other scope node
            // the control just lists contracts.
            if (view.ScopeNode is LocalRepositoryConsole.ContractModel.ContractsNode)
                {
                LocalRepositoryConsole.ContractModel.ContractsNode node = view.ScopeNode as LocalRepositoryConsole.ContractModel.ContractsNode;

                this.RaiseEventContractSelect +=
                    delegate(object source, SelectEventArgs e)
                    {
                        // The Contains check keeps repeated selections from adding the action
                        // twice.
                        if (!node.ActionsPaneItems.Contains(itemCompile))
                            node.ActionsPaneItems.Add(itemCompile);

                        // With the option on, or with a null or empty Tag, the contract gets the
                        // Modify view and the node is told of the selection; otherwise the view is
                        // withdrawn and the node has no selected contract.
                        if (optionModifyAnyContract || String.IsNullOrEmpty((String)e.Tag))
                            {
                            // SelectedContract is set only when the view is first added; while a
                            // view is already registered, the node's selected id is left as it was
                            // until something clears the view.
                            if (formViewDescription == null)
                                {
                                node.SelectedContract = e.Id;
                                formViewDescription = new FormViewDescription();
                                formViewDescription.DisplayName = "Modify Contract"; 
                                formViewDescription.ViewType = typeof(LocalRepositoryConsole.Views.ContractsFormView);
                                formViewDescription.ControlType = typeof(ModifyContractUserControl);
                                node.ViewDescriptions.Add(formViewDescription);
                                }

                            node.FireSelectContract(source, e);
                            }
                        else
                            {
                            if (formViewDescription != null)
                                {
                                node.ViewDescriptions.Remove(formViewDescription);
                                formViewDescription = null;
                                }

                            node.SelectedContract = null;                                
                            }

                        this.ShowEndpoints();
                        };

                // A change of selection drops the Modify view and the generated-types page, so the
                // next select event rebuilds them for the new contract.
                this.RaiseEventContractSelectChanged +=
                    delegate(object source, EventArgs e)
                    {
                        if (formViewDescription != null)
                            {
                            node.ViewDescriptions.Remove(formViewDescription);
                            formViewDescription = null;
                            }

                        node.SelectedContract = null ;
                        this.RemovePageGeneratedTypes();
                        };                    

                // The view is removed first, then the contracts are reloaded and the click state,
                // endpoints and generated-types page are brought back in line with the new list.
                node.RaiseEventOnRefresh +=
                    delegate(object source, EventArgs e)
                    {
                        if (formViewDescription != null)
                            {
                            node.ViewDescriptions.Remove(formViewDescription);
                            formViewDescription = null;
                            }

                        this.LoadContracts(false);
                        this.OnContractClickUpdate();
                        this.ShowEndpoints();
                        this.RemovePageGeneratedTypes();
                        };

                node.RaiseEventOnDelete +=
                    delegate(object source, EventArgs e)
                    {
                        // The list is reloaded only when the delete reports success; on false the
                        // current list and selection are kept.
                        if (this.DeleteSelectedContract())
                            {
                            this.LoadContracts(false);
                            this.OnContractClickUpdate();
                            }
                        };

                node.RaiseEventOnCompile +=
                    delegate(object source, EventArgs e)
                    {
                        this.CompileContract(this.SelectedContract);
                        };

                // With no contract left, both the view and the Compile action go and only Refresh
                // stays enabled, which also drops the Delete verb that OnContractClick adds.
                this.RaiseEventNoContract +=
                    delegate(object source, EventArgs e)
                    {
                        if (formViewDescription != null)
                            {
                            node.ViewDescriptions.Remove(formViewDescription);
                            formViewDescription = null;
                            }

                        if (node.ActionsPaneItems.Contains(this.itemCompile))
                            node.ActionsPaneItems.Remove(this.itemCompile);

                        node.EnabledStandardVerbs = StandardVerbs.Refresh;
                        };                

                // The contract shown by LoadContracts becomes the node's selection.
                this.OnContractClickUpdate();
                }
            }

        /// <summary>
        /// Adds Delete to the node's verbs with a bitwise OR so verbs already enabled stay on, then
        /// lets the base handle the click.
        /// </summary>
        public override void OnContractClick()
            {
            view.ScopeNode.EnabledStandardVerbs |= StandardVerbs.Delete;
            base.OnContractClick();
            }

        public override void OnContractClickUpdate()
            {
            base.OnContractClickUpdate();
            }

        /// <summary>
        /// Choosing an operation reruns the base click update for the current contract.
        /// </summary>
        protected void OnOperationSelect(object source, System.EventArgs e)
            {
            this.OnContractClickUpdate();
            }
        }
    }
