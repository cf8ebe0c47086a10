/*
 * Hosts one XmlNotepadForm inside a panel. The constructor creates the form, adds it as a child
 * control and shows it, and the property exposes it so callers can load and read XML.
 */
using System.Windows.Forms;

namespace ESBconsole.UserControls
{
    /// <summary>
    /// Panel filled by an XmlNotepadForm.
    /// </summary>
    public class XmlNotepadPanelControl : Panel
    {
        private XmlNotepadForm xmlNotepadForm;

        public XmlNotepadPanelControl()
        {
            this.xmlNotepadForm = new XmlNotepadForm();
            this.Controls.Add(this.xmlNotepadForm);
            this.xmlNotepadForm.Show();
        }

        public XmlNotepadForm XmlNotepadForm
        {
            get { return this.xmlNotepadForm; }
        }
    }
}
