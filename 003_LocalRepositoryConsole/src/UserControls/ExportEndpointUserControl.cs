using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.ManagementConsole;
using ESBconsole.UserControls;
using LocalRepositoryConsole.ContractModel;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// The endpoint EndpointId exported as WCF configuration: a system.serviceModel fragment with its
    /// client endpoint and its stored binding, which the user can write to a file.
    /// </summary>
    public class ExportEndpointUserControl : UserControl, IFormViewControl
    {
        private Panel panel1;
        private Label labelTitle;
        private Button buttonExport;
        private XmlNotepadPanelControl xmlNotepadPanelControl1;
        private FormView view;

        public string EndpointId { get; set; }

        public ExportEndpointUserControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelTitle = new Label();
            this.buttonExport = new Button();
            this.xmlNotepadPanelControl1 = new XmlNotepadPanelControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Controls.Add(this.buttonExport);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(887, 32);
            this.panel1.TabIndex = 0;
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = DockStyle.Fill;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.labelTitle.TabIndex = 0;
            // 
            // buttonExport
            // 
            this.buttonExport.Dock = DockStyle.Right;
            this.buttonExport.Enabled = false;
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new Size(100, 32);
            this.buttonExport.TabIndex = 1;
            this.buttonExport.Text = "Export...";
            this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
            // 
            // xmlNotepadPanelControl1
            // 
            this.xmlNotepadPanelControl1.Dock = DockStyle.Fill;
            this.xmlNotepadPanelControl1.Location = new Point(0, 32);
            this.xmlNotepadPanelControl1.Name = "xmlNotepadPanelControl1";
            this.xmlNotepadPanelControl1.Size = new Size(887, 446);
            this.xmlNotepadPanelControl1.TabIndex = 1;
            // 
            // ExportEndpointUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.xmlNotepadPanelControl1);
            this.Controls.Add(this.panel1);
            this.Name = "ExportEndpointUserControl";
            this.Size = new Size(887, 478);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public virtual void Initialize(FormView view)
        {
            this.Dock = DockStyle.Fill;
            this.view = view;
            if (view.ScopeNode is EndpointsNode)
                EndpointId = (view.ScopeNode as EndpointsNode).SelectedEndpoint;
            RefreshViews();
        }

        /// <summary>
        /// Shows the configuration of EndpointId; no id or an unknown one leaves the view empty.
        /// </summary>
        public void RefreshViews()
        {
            buttonExport.Enabled = false;
            labelTitle.Text = string.Empty;
            xmlNotepadPanelControl1.XmlNotepadForm.ClearXmlDocument();
            try
            {
                if (string.IsNullOrEmpty(EndpointId)) return;
                var repository = (view.SnapIn as LocalRepositorySnapIn).Repository;
                var id = new Guid(EndpointId);
                var endpoint = repository.Endpoints.FirstOrDefault(e => e.id == id);
                if (endpoint == null) return;

                // The stored binding must build, or nothing is exported.
                ConfigHelper.CreateBinding(endpoint.Binding.name, endpoint.bindingNamespace, endpoint.Binding.body.ToString());

                // The binding body holds its binding-kind element (e.g. basicHttpBinding), whose
                // name is the endpoint's binding attribute.
                var config = new XElement("system.serviceModel",
                    new XElement("client",
                        new XElement("endpoint",
                            new XAttribute("name", endpoint.name),
                            new XAttribute("address", endpoint.address),
                            new XAttribute("binding", endpoint.Binding.body.Name.LocalName),
                            new XAttribute("bindingConfiguration", endpoint.Binding.name),
                            new XAttribute("contract", endpoint.Contract.configurationName),
                            string.IsNullOrEmpty(endpoint.listenUri) ? null : new XAttribute("listenUri", endpoint.listenUri),
                            string.IsNullOrEmpty(endpoint.listenUriMode) ? null : new XAttribute("listenUriMode", endpoint.listenUriMode),
                            string.IsNullOrEmpty(endpoint.behaviorConfiguration) ? null : new XAttribute("behaviorConfiguration", endpoint.behaviorConfiguration))),
                    new XElement("bindings", new XElement(endpoint.Binding.body)));

                labelTitle.Text = string.Format("Endpoint '{0}' version {1}", endpoint.name, endpoint.version);
                xmlNotepadPanelControl1.XmlNotepadForm.LoadXmlDocument(config.ToString());
                buttonExport.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Exporting resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Configuration files (*.config)|*.config|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    File.WriteAllText(dialog.FileName, xmlNotepadPanelControl1.XmlNotepadForm.GetCurrentXmlDocument);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Exporting resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
