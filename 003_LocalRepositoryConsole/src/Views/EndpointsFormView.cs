using Microsoft.ManagementConsole;

namespace LocalRepositoryConsole.Views
{
    /// <summary>
    /// MMC form view of the endpoints scope node; the hosted control does the work. The
    /// parameterless constructor is required, and the view stores itself in ScopeNode.Tag while
    /// initializing.
    /// </summary>
    public class EndpointsFormView : FormView
    {
        /// <summary>
        /// Parameterless constructor - required.
        /// </summary>
        public EndpointsFormView()
            : base()
        {
        }

        /// <summary>
        /// This method is called when the view is created.
        /// </summary>
        /// <param name="status">
        /// Passed through to the base OnInitialize.
        /// </param>
        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);

            // To control when this form view is closed, we store a ref
            // to ourself in the owner scopenode.
            ScopeNode.Tag = this;
        }
    }
}
