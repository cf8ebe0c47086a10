// Stand-in of Microsoft.XmlNotepad.XmlTreeView for this project; not the original library.
// It shows an XmlDocument as a tree (left) and the selected node's value (right, editable; the XML text for
// an element) with a resizer between them.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.XmlNotepad
{
    public class XmlTreeView : UserControl
    {
        private const int ResizerWidth = 5;
        private readonly TreeView tree = new TreeView();
        private readonly TextBox editor = new TextBox();
        private XmlDocument document = new XmlDocument();
        private int resizerPosition = 200;
        private bool dragging;
        private bool showing;

        /// <summary>Raised when the user changes the document through the value side.</summary>
        public event EventHandler DocumentChanged;

        public XmlTreeView()
        {
            tree.HideSelection = false;
            tree.Cursor = Cursors.Default;
            tree.AfterSelect += (s, e) => { if (!showing) ShowValue(); };
            editor.Multiline = true;
            editor.Cursor = Cursors.IBeam;
            editor.ScrollBars = ScrollBars.Both;
            editor.WordWrap = false;
            editor.AcceptsReturn = true;
            editor.AcceptsTab = true;
            editor.Font = new Font(FontFamily.GenericMonospace, 9F);
            editor.TextChanged += (s, e) => ApplyValue();
            Controls.Add(tree);
            Controls.Add(editor);
            Cursor = Cursors.VSplit;
        }

        /// <summary>Width of the tree side in pixels.</summary>
        public int ResizerPosition
        {
            get { return resizerPosition; }
            set { resizerPosition = Math.Max(0, value); LayoutSides(); }
        }

        public XmlDocument Document
        {
            get { return document; }
            set
            {
                document = value;
                tree.BeginUpdate();
                tree.Nodes.Clear();
                foreach (XmlNode child in document.ChildNodes)
                    tree.Nodes.Add(CreateTreeNode(child));
                tree.EndUpdate();
                if (tree.Nodes.Count > 0)
                    tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1];
                else
                    ShowValue();
            }
        }

        public void ExpandAll()
        {
            tree.ExpandAll();
        }

        private TreeNode CreateTreeNode(XmlNode node)
        {
            var treeNode = new TreeNode(Label(node)) { Tag = node };
            if (node.Attributes != null)
                foreach (XmlAttribute attribute in node.Attributes)
                    treeNode.Nodes.Add(CreateTreeNode(attribute));
            if (node.NodeType == XmlNodeType.Element)
                foreach (XmlNode child in node.ChildNodes)
                    treeNode.Nodes.Add(CreateTreeNode(child));
            return treeNode;
        }

        private static string Label(XmlNode node)
        {
            switch (node.NodeType)
            {
                case XmlNodeType.Element: return node.Name;
                case XmlNodeType.Attribute: return node.Name + " = \"" + node.Value + "\"";
                case XmlNodeType.Comment: return "<!--" + node.Value + "-->";
                case XmlNodeType.CDATA: return "<![CDATA[" + node.Value + "]]>";
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.XmlDeclaration: return "<?" + node.Name + " " + node.Value + "?>";
                default: return node.Value;
            }
        }

        private void ShowValue()
        {
            showing = true;
            var node = tree.SelectedNode == null ? null : (XmlNode)tree.SelectedNode.Tag;
            editor.Text = node == null ? string.Empty : node.NodeType == XmlNodeType.Element ? ElementText(node) : node.Value;
            editor.BackColor = SystemColors.Window;
            showing = false;
        }

        private static string ElementText(XmlNode node)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
                node.WriteTo(writer);
            return text.ToString();
        }

        // An element takes the edited text once it parses as one element; other nodes take it as their value.
        // An empty document takes the typed text as its element once it parses.
        private void ApplyValue()
        {
            var treeNode = tree.SelectedNode;
            if (showing || (treeNode == null && document.DocumentElement != null))
                return;
            var node = treeNode == null ? null : (XmlNode)treeNode.Tag;
            if (node == null || node.NodeType == XmlNodeType.Element)
            {
                XmlNode replacement;
                try
                {
                    var parsed = new XmlDocument();
                    parsed.LoadXml(editor.Text);
                    replacement = document.ImportNode(parsed.DocumentElement, true);
                }
                catch (XmlException)
                {
                    replacement = null;
                }
                editor.BackColor = replacement == null ? Color.MistyRose : SystemColors.Window;
                if (replacement == null)
                    return;
                if (node == null)
                {
                    document.AppendChild(replacement);
                    showing = true;
                    tree.SelectedNode = treeNode = tree.Nodes.Add(string.Empty);
                    showing = false;
                }
                else
                    node.ParentNode.ReplaceChild(replacement, node);
                var fresh = CreateTreeNode(replacement);
                treeNode.Tag = replacement;
                treeNode.Text = fresh.Text;
                treeNode.Nodes.Clear();
                while (fresh.Nodes.Count > 0)
                {
                    var child = fresh.Nodes[0];
                    fresh.Nodes.RemoveAt(0);
                    treeNode.Nodes.Add(child);
                }
            }
            else
            {
                node.Value = editor.Text;
                treeNode.Text = Label(node);
            }
            if (DocumentChanged != null)
                DocumentChanged(this, EventArgs.Empty);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutSides();
        }

        private void LayoutSides()
        {
            var width = ClientSize.Width;
            var left = Math.Min(resizerPosition, Math.Max(0, width - ResizerWidth));
            tree.SetBounds(0, 0, left, ClientSize.Height);
            editor.SetBounds(left + ResizerWidth, 0, Math.Max(0, width - left - ResizerWidth), ClientSize.Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            dragging = e.Button == MouseButtons.Left;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
                ResizerPosition = e.X;
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            base.OnMouseUp(e);
        }
    }
}
