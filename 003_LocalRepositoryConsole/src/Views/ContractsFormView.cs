using System;
using System.Linq;
using Microsoft.ManagementConsole;

namespace LocalRepositoryConsole.Views
{
    /// <summary>
    /// MMC form view for a scope node. The parameterless constructor is required, and the view
    /// stores itself in ScopeNode.Tag while initializing.
    /// </summary>
    public class ContractsFormView : FormView
    {
        /// <summary>
        /// Handle to raising event from FormView to tree node
        /// </summary>
        public event EventHandler RaiseEventOnFinish;

        /// <summary>
        /// Parameterless constructor - required.
        /// </summary>
        public ContractsFormView()
            : base()
        {
        }

        /// <summary>
        /// This method is called when the view is created. Use it
        /// for performing initialization logic, such as populating the
        /// formview from the view's node (you can get the node easily by
        /// calling View.ScopeNode).
        /// </summary>
        /// <param name="status">
        /// This might be important if you decide to populate the form
        /// asynchronously using the node's TaskPad object. You should simply
        /// pass this through to OnInitialize.
        /// </param>
        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);

            // To control when this form view is closed, we store a ref
            // to ourself in the owner scopenode.
            ScopeNode.Tag = this;

            // Runs after ScopeNode.Tag is set, so the node already refers to this view while
            // loading.
            Load();
        }

        /// <summary>
        /// Load current message properties
        /// </summary>
        public void Load()
        {
        }

        /// <summary>
        /// Save current message properties
        /// </summary>
        public void Save()
        {

        }

        /// <summary>
        /// Reloads the data from the persistent store
        /// </summary>
        public void Reload()
        {
            // Reload relies entirely on Load, so reading logic belongs there.
            Load();
        }
    }
}
