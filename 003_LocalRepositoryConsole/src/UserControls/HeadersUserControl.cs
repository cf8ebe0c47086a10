/*
 * Lets the user build message headers. A popup list picks a schema, which is read from the
 * repository and compiled. Its top-level element and type names then fill a second combo. The add
 * button turns the chosen name into a header entry merged into the XML document held in the
 * embedded editor. comboBoxSchema.Tag carries the schema id as a string and comboBoxType.Tag
 * carries the compiled XmlSchema; the add step needs both, so a schema must be picked before a
 * type.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

using Microsoft.ManagementConsole;

namespace LocalRepositoryConsole.UserControls
{
    public partial class HeadersUserControl : UserControl, IFormViewControl
    {
        private FormView _view = null;
        /// <summary>
        /// Popup list of repository schemas shown as comboBoxSchema's drop-down; disposed in
        /// Cleanup.
        /// </summary>
        private PopupSchemasUserControl popupSchemas = null;

        public HeadersUserControl()
        {
            InitializeComponent();
            this.ResizeRedraw = true;
            // Splits the editor's panes at half the control's client width.
            this.xmlNotepadPanelControlHeaders.XmlNotepadForm.ResizerPosition = this.ClientSize.Width / 2;
            buttonAddHeader.Enabled = false;
            // Defaults to the None entry; the add button parses this text back into a
            // ProtectionLevel, so the combo items must match enum member names.
            comboBoxProtectionLevel.Text = System.Net.Security.ProtectionLevel.None.ToString();
        }

        protected override void DestroyHandle()
        {
            Cleanup();
            base.DestroyHandle();
        }

        /// <summary>
        /// Disposes the popup, if Initialize created one, and the editor form; DestroyHandle calls
        /// it before the base teardown.
        /// </summary>
        public void Cleanup()
        {
            if (popupSchemas != null)
                popupSchemas.Dispose();

            this.xmlNotepadPanelControlHeaders.XmlNotepadForm.Dispose();            
        }

        /// <summary>
        /// Text of the document in the editor; setting it replaces the editor contents with the
        /// given XML.
        /// </summary>
        public string Headers
        {
            get
            {
                return this.xmlNotepadPanelControlHeaders.XmlNotepadForm.GetCurrentXmlDocument;
            }
            set
            {
                this.xmlNotepadPanelControlHeaders.XmlNotepadForm.LoadXmlDocument(value);
            }
        }

        public void Initialize(FormView view)
        {
            this.Dock = DockStyle.Fill;
            _view = view;

            // The popup is initialized with the same view so it can list the repository schemas; a
            // double click in it reports the chosen schema to OnSchemaDoubleSelect.
            popupSchemas = new PopupSchemasUserControl();
            popupSchemas.Initialize(view);
            this.comboBoxSchema.DropDownControl = popupSchemas;
            popupSchemas.SubscribeSchemaDoubleSelect(new SelectEventHandler(OnSchemaDoubleSelect));

            // Under a MessagesNode, a refresh reinitializes the popup so its schema list follows
            // the repository.
            if (view.ScopeNode is LocalRepositoryConsole.ContractModel.MessagesNode)
            {
                LocalRepositoryConsole.ContractModel.MessagesNode node = (view.ScopeNode as LocalRepositoryConsole.ContractModel.MessagesNode);
                node.RaiseEventOnRefresh += delegate(object source, System.EventArgs args)
                {
                    popupSchemas.Initialize(view);
                };
            }
        }

        /// <summary>
        /// Replaces the combo items with the single chosen name and stores the id in Tag; setting
        /// SelectedIndex changes Text, which raises TextChanged and loads the type list.
        /// </summary>
        private void OnSchemaDoubleSelect(object sender, SelectEventArgs e)
        {
            comboBoxSchema.Items.Clear();
            comboBoxSchema.Items.Add(e.Name);
            comboBoxSchema.Tag = e.Id;
            comboBoxSchema.SelectedIndex = 0;
            comboBoxSchema.HideDropDown();
        }

        private void comboBoxSchema_TextChanged(object sender, EventArgs e)
        {
            if (!comboBoxSchema.Enabled)
                return;

            try
            {
                LocalRepositoryDataContext repository = ((LocalRepositorySnapIn)_view.SnapIn).Repository;
                string ns = comboBoxSchema.Text;
                Guid id = new Guid((string)comboBoxSchema.Tag);

                comboBoxType.Items.Clear();

                // The combo text is compared with the schema's namespace column together with the
                // id, so the name the popup reports is treated as a namespace.
                var schema = repository.Schemas.FirstOrDefault(item => item.@namespace == ns && item.id == id).schema1;
                if (schema == null)
                    throw new Exception("Selected schema doesn't exist in the repository");

                // Because a validation handler is passed, schema errors are reported to
                // OnSchemaValidationHandler instead of thrown, and that handler ignores them, so a
                // schema with errors still fills the list.
                XmlSchema s = XmlSchema.Read(XmlReader.Create(new StringReader(schema.ToString())), OnSchemaValidationHandler);
                if (s == null)
                    throw new Exception("Error to create a schema from repository");

                s.Compile(OnSchemaValidationHandler);

                // Takes global elements declared without a type attribute (inline or untyped),
                // then every named global type.
                foreach (XmlSchemaElement element in s.Elements.Values)
                {
                    if ((element.RefName.IsEmpty) && (String.IsNullOrEmpty(element.SchemaTypeName.Name)))
                        comboBoxType.Items.Add(element.QualifiedName.Name);
                }

                foreach (XmlSchemaType type in s.SchemaTypes.Values)
                {
                    comboBoxType.Items.Add(type.QualifiedName.Name);
                }

                // The combo is sorted, so the empty entry lands at index 0 and index 1 is the
                // first name alphabetically. For example, Token and Header give the order '',
                // Header, Token, and Header is selected. With no names only the empty entry
                // exists, index 0 is chosen and the add button stays off.
                comboBoxType.Items.Add(String.Empty);
                comboBoxType.Tag = s;

                comboBoxType.SelectedIndex = (comboBoxType.Items.Count > 1) ? 1 : 0;
            }
            catch (Exception ex)
            {
                // Any failure, including a schema row that is not found, is shown in a message
                // box, using the inner exception's message when there is one.
                MessageBox.Show((ex.InnerException == null) ? ex.Message : ex.InnerException.Message, "Loading resource 'schemaType'", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnSchemaValidationHandler(object source, ValidationEventArgs e)
        {

        }

        /// <summary>
        /// The add button is enabled only while a non-empty type name is selected.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(comboBoxType.Text))
                buttonAddHeader.Enabled = false;
            else
                buttonAddHeader.Enabled = true;
        }

        /// <summary>
        /// Builds one header from the selected schema and type, merges it into the editor document,
        /// then reloads and expands the editor to show it.
        /// </summary>
        private void buttonAddHeader_Click(object sender, EventArgs e)
        {
            try
            {
                LocalRepositoryDataContext repository = ((LocalRepositorySnapIn)_view.SnapIn).Repository;

                if (comboBoxSchema.Tag == null)
                    throw new NullReferenceException("Schema Id can not be null");

                Guid schemaId = new Guid((string)comboBoxSchema.Tag);
                
                // The source URL is looked up by schema id alone, without the namespace match used
                // when the types were loaded.
                string sourceUrl = repository.Schemas.FirstOrDefault(item => item.id == schemaId).sourceUrl;

                if (sourceUrl == null)
                    throw new NullReferenceException("sourceUrl");

                XmlSchema s = comboBoxType.Tag as XmlSchema;
                if (s == null)
                    throw new NullReferenceException("schema");

                // The type name is qualified with the compiled schema's target namespace;
                // WsdlHelper.GetMessageBody turns it into XML text that is parsed as the header's
                // schema element.
                XmlQualifiedName name = new XmlQualifiedName(comboBoxType.Text, s.TargetNamespace);
                string text = WsdlHelper.GetMessageBody(s, name);

                string doc = this.xmlNotepadPanelControlHeaders.XmlNotepadForm.GetCurrentXmlDocument;
                // Every header added here is typed, must be understood, is not multiple and has an
                // empty actor; only the name, namespace, protection level, source URL and body
                // vary.
                MessageHeader xmlHeader = new MessageHeader() 
                    { 
                        Name = name.Name,
                        Namespace = name.Namespace, 
                        Actor = String.Empty, 
                        Multiple = false,
                        TypedHeader = true,
                        MustUnderstand = true, 
                        ProtectionLevel = (System.Net.Security.ProtectionLevel)Enum.Parse(typeof(System.Net.Security.ProtectionLevel), comboBoxProtectionLevel.Text), 
                        SourceUrl = sourceUrl,
                        Schema = XElement.Parse(text)
                    }; 
                
                // AddXmlHeader returns the whole updated document, which then replaces the editor
                // contents.
                doc = WsdlHelper.AddXmlHeader(xmlHeader, doc);
                this.xmlNotepadPanelControlHeaders.XmlNotepadForm.LoadXmlDocument(doc);
                this.xmlNotepadPanelControlHeaders.XmlNotepadForm.ExpandAll();
            }
            catch (Exception ex)
            {
                MessageBox.Show((ex.InnerException == null) ? ex.Message : ex.InnerException.Message, "Adding header", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
