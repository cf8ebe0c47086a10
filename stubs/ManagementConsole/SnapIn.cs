// Stand-in of MMC 3.0 (Microsoft.ManagementConsole) for this project; not the original library.
using System;

namespace Microsoft.ManagementConsole
{
    /// <summary>
    /// Base of a snap-in: the console window (StandIn.ConsoleWindow) shows its RootNode.
    /// </summary>
    public abstract class SnapIn
    {
        private ScopeNode rootNode;

        public ScopeNode RootNode
        {
            get { return this.rootNode; }
            set
            {
                this.rootNode = value;
                value.snapIn = this;
            }
        }
    }

    /// <summary>
    /// Marks the snap-in class; the host loads the SnapIn subclass that carries it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInSettingsAttribute : Attribute
    {
        public SnapInSettingsAttribute(string snapInId)
        {
            this.SnapInId = new Guid(snapInId);
        }

        public Guid SnapInId { get; private set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Vendor { get; set; }
    }
}
