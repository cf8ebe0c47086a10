// Stand-in of MMC 3.0 (Microsoft.ManagementConsole) for this project; not the original library.

namespace Microsoft.ManagementConsole
{
    public abstract class ActionsPaneItem
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>An action of the actions pane; clicking it calls the node's OnAction.</summary>
    public class Action : ActionsPaneItem
    {
        public Action(string displayName, string description, int imageIndex, object tag)
        {
            this.DisplayName = displayName;
            this.Description = description;
            this.ImageIndex = imageIndex;
            this.Tag = tag;
        }

        public int ImageIndex { get; set; }
    }
}
