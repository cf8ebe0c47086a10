// Stand-in of MMC 3.0 (the console host of Microsoft.ManagementConsole snap-ins) for this project; not the original program.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.StandIn
{
    /// <summary>
    /// The console window: the scope tree on the left, the selected node's views (tabs) and the
    /// result pane in the middle, the actions pane on the right. It calls the snap-in as MMC does.
    /// </summary>
    public class ConsoleWindow : Form
    {
        private readonly TreeView tree = new TreeView();
        private readonly ToolStrip viewTabs = new ToolStrip();
        private readonly Panel resultPane = new Panel();
        private readonly FlowLayoutPanel actionsPane = new FlowLayoutPanel();
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
        private readonly Dictionary<ScopeNode, TreeNode> treeNodes = new Dictionary<ScopeNode, TreeNode>();
        private readonly HashSet<ScopeNode> expanded = new HashSet<ScopeNode>();
        private ScopeNode selected;
        private FormView currentView;
        private FormViewDescription currentDescription;

        public ConsoleWindow(SnapIn snapIn)
        {
            this.SnapIn = snapIn;
            this.Text = "Management Console (stand-in) - " + snapIn.RootNode.DisplayName;
            this.Size = new Size(1200, 800);

            this.tree.Dock = DockStyle.Fill;
            this.tree.HideSelection = false;
            this.tree.BeforeExpand += (s, e) => this.ExpandOnce((ScopeNode)e.Node.Tag);
            this.tree.AfterSelect += (s, e) => { if (e.Node.Tag != this.selected) this.ShowView((ScopeNode)e.Node.Tag); };

            this.viewTabs.Dock = DockStyle.Top;
            this.viewTabs.GripStyle = ToolStripGripStyle.Hidden;
            this.resultPane.Dock = DockStyle.Fill;
            this.actionsPane.Dock = DockStyle.Fill;
            this.actionsPane.FlowDirection = FlowDirection.TopDown;
            this.actionsPane.WrapContents = false;
            this.actionsPane.AutoScroll = true;

            SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
            right.Panel1.Controls.Add(this.resultPane);
            right.Panel1.Controls.Add(this.viewTabs);
            right.Panel2.Controls.Add(this.actionsPane);
            SplitContainer main = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            main.Panel1.Controls.Add(this.tree);
            main.Panel2.Controls.Add(right);
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(this.statusLabel);
            this.Controls.Add(main);
            this.Controls.Add(statusStrip);
            main.SplitterDistance = 260;
            right.SplitterDistance = right.Width - 220;

            this.tree.Nodes.Add(this.CreateTreeNode(snapIn.RootNode));
        }

        public SnapIn SnapIn { get; private set; }

        /// <summary>
        /// Calls node.OnExpand as MMC does when the node is first expanded and shows its children;
        /// returns the success given to status.Complete (true when Complete was not called).
        /// </summary>
        public bool Expand(ScopeNode node)
        {
            bool success = this.ExpandOnce(node);
            this.treeNodes[node].Expand();
            return success;
        }

        private bool ExpandOnce(ScopeNode node)
        {
            if (!this.expanded.Add(node))
                return true;
            AsyncStatus status = this.NewStatus<AsyncStatus>();
            // OnExpand runs to its end on this thread and Success is read as soon as it returns.
            // In MMC, EnableManualCompletion keeps the expansion pending until Complete is called
            // later. Here, a Complete made after OnExpand returns is not seen, and the expansion
            // counts as a success.
            node.DoExpand(status);
            this.FillChildren(node);
            return status.Success;
        }

        /// <summary>Selects node and opens its default view.</summary>
        public FormView ShowView(ScopeNode node)
        {
            this.Select(node);
            if (node.ViewDescriptions.Count == 0)
                return null;
            return this.Open(node, node.ViewDescriptions[node.ViewDescriptions.DefaultIndex]);
        }

        /// <summary>Selects node and opens its view description of that DisplayName.</summary>
        public FormView ShowView(ScopeNode node, string displayName)
        {
            this.Select(node);
            return this.Open(node, node.ViewDescriptions.First(d => d.DisplayName == displayName));
        }

        public void Refresh(ScopeNode node)
        {
            // Refresh, Delete and actions get a status whose completion is never read, and each
            // call returns when the snap-in's method returns. MMC keeps a manually completed
            // operation pending until Complete.
            node.DoRefresh(this.NewStatus<AsyncStatus>());
        }

        public void Delete(ScopeNode node)
        {
            node.DoDelete(this.NewStatus<SyncStatus>());
        }

        public void RunAction(ScopeNode node, string displayName)
        {
            Action action = node.ActionsPaneItems.OfType<Action>().First(a => a.DisplayName == displayName);
            node.DoAction(action, this.NewStatus<AsyncStatus>());
        }

        private T NewStatus<T>() where T : Status, new()
        {
            T status = new T();
            status.report = text => this.statusLabel.Text = text;
            return status;
        }

        private TreeNode CreateTreeNode(ScopeNode node)
        {
            TreeNode treeNode = new TreeNode(node.DisplayName) { Tag = node };
            // Until OnExpand has run the node shows an expand sign, as in MMC.
            treeNode.Nodes.Add(new TreeNode());
            this.treeNodes[node] = treeNode;
            node.Changed += this.OnNodeChanged;
            return treeNode;
        }

        private void FillChildren(ScopeNode node)
        {
            TreeNode treeNode = this.treeNodes[node];
            treeNode.Nodes.Clear();
            foreach (ScopeNode child in node.Children)
                treeNode.Nodes.Add(this.treeNodes.ContainsKey(child) ? this.treeNodes[child] : this.CreateTreeNode(child));
        }

        private void OnNodeChanged(object sender, EventArgs e)
        {
            ScopeNode node = (ScopeNode)sender;
            TreeNode treeNode = this.treeNodes[node];
            treeNode.Text = node.DisplayName;
            if (this.expanded.Contains(node) && treeNode.Nodes.Count != node.Children.Count)
                this.FillChildren(node);
            if (node == this.selected)
                this.ShowPanes();
        }

        private void Select(ScopeNode node)
        {
            if (node == this.selected)
                return;
            // The node must be visible in the tree: its parents are expanded first.
            Stack<ScopeNode> parents = new Stack<ScopeNode>();
            for (ScopeNode parent = node.Parent; parent != null; parent = parent.Parent)
                parents.Push(parent);
            while (parents.Count > 0)
                this.Expand(parents.Pop());
            ScopeNode previous = this.selected;
            this.selected = node;
            this.CloseView();
            if (previous != null)
                previous.Deactivate();
            this.tree.SelectedNode = this.treeNodes[node];
            this.ShowPanes();
        }

        private FormView Open(ScopeNode node, FormViewDescription description)
        {
            this.CloseView();
            FormView view = (FormView)Activator.CreateInstance(description.ViewType);
            view.ScopeNode = node;
            Control control = (Control)Activator.CreateInstance(description.ControlType);
            control.Dock = DockStyle.Fill;
            view.Control = control;
            this.resultPane.Controls.Add(control);
            this.currentView = view;
            this.currentDescription = description;
            this.ShowPanes();
            ((IFormViewControl)control).Initialize(view);
            view.DoInitialize(this.NewStatus<AsyncStatus>());
            return view;
        }

        private void CloseView()
        {
            if (this.currentView == null)
                return;
            FormView view = this.currentView;
            Control control = view.Control;
            this.currentView = null;
            this.currentDescription = null;
            this.resultPane.Controls.Remove(control);
            control.Dispose();
            // As in MMC, destroying a node's view deactivates the node's actions.
            view.ScopeNode.Deactivate();
        }

        /// <summary>Shows the view tabs and the actions of the selected node.</summary>
        private void ShowPanes()
        {
            ScopeNode node = this.selected;
            this.viewTabs.Items.Clear();
            foreach (FormViewDescription description in node.ViewDescriptions)
            {
                FormViewDescription d = description;
                ToolStripButton tab = new ToolStripButton(d.DisplayName) { Checked = d == this.currentDescription };
                tab.Click += (s, e) => this.BeginInvoke((System.Action)(() => this.Open(node, d)));
                this.viewTabs.Items.Add(tab);
            }

            List<Control> old = this.actionsPane.Controls.Cast<Control>().ToList();
            this.actionsPane.Controls.Clear();
            old.ForEach(c => c.Dispose());
            this.actionsPane.Controls.Add(new Label { Text = node.DisplayName, Font = new Font(this.Font, FontStyle.Bold), AutoSize = true });
            // Only Refresh and Delete become links, as the only verbs the enum here defines. MMC's
            // standard verbs also include others, such as Copy, Rename and Properties.
            if ((node.EnabledStandardVerbs & StandardVerbs.Refresh) != 0)
                this.AddActionLink("Refresh", () => this.Refresh(node));
            if ((node.EnabledStandardVerbs & StandardVerbs.Delete) != 0)
                this.AddActionLink("Delete", () => this.Delete(node));
            foreach (Action action in node.ActionsPaneItems.OfType<Action>())
            {
                string name = action.DisplayName;
                this.AddActionLink(name, () => this.RunAction(node, name));
            }
        }

        private void AddActionLink(string text, System.Action run)
        {
            LinkLabel link = new LinkLabel { Text = text, AutoSize = true };
            link.LinkClicked += (s, e) => this.BeginInvoke(run);
            this.actionsPane.Controls.Add(link);
        }
    }
}
