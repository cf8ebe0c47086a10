// Stand-in of MMC 3.0 (Microsoft.ManagementConsole) for this project; not the original library.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.ManagementConsole
{
    public abstract class Node
    {
        private string displayName;
        internal SnapIn snapIn;
        internal ScopeNode parent;

        /// <summary>Raised for the host when the node's name, children, verbs, actions or views change.</summary>
        internal event EventHandler Changed;

        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; this.OnChanged(); }
        }

        public object Tag { get; set; }

        /// <summary>The snap-in of the tree the node belongs to (null until it is in one).</summary>
        public SnapIn SnapIn
        {
            get { return this.parent != null ? this.parent.SnapIn : this.snapIn; }
        }

        internal void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, EventArgs.Empty);
        }
    }

    [Flags]
    public enum StandardVerbs
    {
        None = 0,
        Delete = 1,
        Refresh = 2
    }

    /// <summary>
    /// A node of the scope tree, with the verbs, actions and views the console shows for it.
    /// </summary>
    public class ScopeNode : Node
    {
        private StandardVerbs enabledStandardVerbs;

        public ScopeNode()
        {
            this.Children = new ScopeNodeCollection(this);
            this.ActionsPaneItems = new ActionsPaneItemCollection(this);
            this.ViewDescriptions = new ViewDescriptionCollection(this);
        }

        /// <summary>Raised when the node is deselected in the console.</summary>
        public event EventHandler ActionsDeactivated;

        public ScopeNodeCollection Children { get; private set; }
        public ActionsPaneItemCollection ActionsPaneItems { get; private set; }
        public ViewDescriptionCollection ViewDescriptions { get; private set; }

        public StandardVerbs EnabledStandardVerbs
        {
            get { return this.enabledStandardVerbs; }
            set { this.enabledStandardVerbs = value; this.OnChanged(); }
        }

        public ScopeNode Parent
        {
            get { return this.parent; }
        }

        protected virtual void OnExpand(AsyncStatus status) { }
        protected virtual void OnRefresh(AsyncStatus status) { }
        protected virtual void OnDelete(SyncStatus status) { }
        protected virtual void OnAction(Action action, AsyncStatus status) { }

        // Calls of the console window.
        internal void DoExpand(AsyncStatus status) { this.OnExpand(status); }
        internal void DoRefresh(AsyncStatus status) { this.OnRefresh(status); }
        internal void DoDelete(SyncStatus status) { this.OnDelete(status); }
        internal void DoAction(Action action, AsyncStatus status) { this.OnAction(action, status); }

        internal void Deactivate()
        {
            if (this.ActionsDeactivated != null)
                this.ActionsDeactivated(this, EventArgs.Empty);
        }
    }

    /// <summary>A collection that tells its owner node of every change.</summary>
    public class NodeItemCollection<T> : Collection<T>
    {
        private readonly ScopeNode owner;

        internal NodeItemCollection(ScopeNode owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            this.OnAdded(item);
            this.owner.OnChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            this.OnAdded(item);
            this.owner.OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            this.owner.OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this.owner.OnChanged();
        }

        internal virtual void OnAdded(T item) { }

        internal ScopeNode Owner
        {
            get { return this.owner; }
        }
    }

    public class ScopeNodeCollection : NodeItemCollection<ScopeNode>
    {
        internal ScopeNodeCollection(ScopeNode owner) : base(owner) { }

        internal override void OnAdded(ScopeNode item)
        {
            item.parent = this.Owner;
        }
    }

    public class ActionsPaneItemCollection : NodeItemCollection<ActionsPaneItem>
    {
        internal ActionsPaneItemCollection(ScopeNode owner) : base(owner) { }
    }

    public class ViewDescriptionCollection : NodeItemCollection<FormViewDescription>
    {
        internal ViewDescriptionCollection(ScopeNode owner) : base(owner) { }

        /// <summary>Index of the view that opens when the node is selected.</summary>
        public int DefaultIndex { get; set; }
    }
}
