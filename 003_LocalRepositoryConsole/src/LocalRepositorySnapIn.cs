using Microsoft.ManagementConsole;

namespace LocalRepositoryConsole
{
    /// <summary>
    /// The snap-in: its root is the LocalRepositoryNode, which connects to the repository on expand
    /// and stores the data context here for the views.
    /// </summary>
    [SnapInSettings("{A96858C7-AF26-40B2-BEAC-C86B3A66B5C6}",
        DisplayName = "Local Repository",
        Description = "Manages the contract model of the local repository: endpoints, wsdl, bindings, contracts, operations, messages and schemas.")]
    public class LocalRepositorySnapIn : SnapIn
    {
        public LocalRepositorySnapIn()
        {
            this.RootNode = new LocalRepositoryNode();
        }

        /// <summary>
        /// The repository connected to when the root node was expanded (null before).
        /// </summary>
        public LocalRepositoryDataContext Repository { get; set; }
    }
}
