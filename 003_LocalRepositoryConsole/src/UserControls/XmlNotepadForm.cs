using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.XmlNotepad;

namespace ESBconsole.UserControls
{
    /// <summary>
    /// XML editor form shown inside an XmlNotepadPanelControl. It holds the document shown by its XmlTreeView.
    /// </summary>
    public class XmlNotepadForm : Form
    {
        private XmlTreeView xmlTreeView;

        /// <summary>
        /// Raised on every change of the document: a load, a clear or an edit by the user.
        /// </summary>
        public event EventHandler RaiseEventOnModelChanged;

        public XmlNotepadForm()
        {
            this.xmlTreeView = new XmlTreeView();
            this.xmlTreeView.Dock = DockStyle.Fill;
            this.xmlTreeView.DocumentChanged += (source, e) => OnModelChanged();
            this.TopLevel = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;
            this.Controls.Add(this.xmlTreeView);
        }

        public XmlTreeView XmlTreeView
        {
            get { return this.xmlTreeView; }
        }

        public int ResizerPosition
        {
            get { return this.xmlTreeView.ResizerPosition; }
            set { this.xmlTreeView.ResizerPosition = value; }
        }

        /// <summary>
        /// The current document as indented text, the user's edits included; empty when there is no document.
        /// </summary>
        public string GetCurrentXmlDocument
        {
            get
            {
                var document = this.xmlTreeView.Document;
                if (document.DocumentElement == null)
                    return string.Empty;
                var text = new StringWriter();
                using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
                    document.WriteTo(writer);
                return text.ToString();
            }
        }

        /// <summary>
        /// Shows the document of the given XML text; an empty text clears the document.
        /// </summary>
        public void LoadXmlDocument(string xml)
        {
            var document = new XmlDocument();
            if (!string.IsNullOrEmpty(xml))
                document.LoadXml(xml);
            this.xmlTreeView.Document = document;
            OnModelChanged();
        }

        public void ClearXmlDocument()
        {
            LoadXmlDocument(null);
        }

        public void ExpandAll()
        {
            this.xmlTreeView.ExpandAll();
        }

        private void OnModelChanged()
        {
            if (RaiseEventOnModelChanged != null) RaiseEventOnModelChanged(this, EventArgs.Empty);
        }
    }
}
