/*
 * Edits one repository endpoint's address and name through a LINQ to SQL data context, and
 * rewrites that address inside the endpoint's stored WSDL. The constructor finds the endpoint by
 * id and splits its address into a fixed scheme label and an editable box. buttonModify_Click
 * rebuilds the address and rejects it if it clashes with another endpoint of the same version. It
 * then applies both changes in one TransactionScope and closes with DialogResult.Yes. Any failure
 * is shown in the red error label instead.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Xml.Linq;
using System.ComponentModel.Design;
using System.Transactions;
using System.Security.Cryptography.X509Certificates;

namespace LocalRepositoryConsole.Views
{
    public partial class ModifyEndpointAddressDialog : Form
    {
        private LocalRepositoryDataContext repository = null;
        private Guid? endpointId = null;

        public ModifyEndpointAddressDialog(LocalRepositoryDataContext repository, string endpointId)
        {
            InitializeComponent();

            this.repository = repository;
            // Guid's constructor throws FormatException for a malformed id string.
            this.endpointId = new Guid(endpointId);
            Endpoint endpoint =  repository.Endpoints.FirstOrDefault(e => e.id == this.endpointId);
            if (endpoint == null)
            {
                labelSchema.Visible = false;
                textBoxAddress.Clear();
                textBoxAddress.Enabled = false;
                buttonModify.Enabled = false;
                labelErrorLine.Visible = true;
                labelErrorLine.Text = "Internal Error: There is no endpoint resource in the repository";
            }
            else
            {
                Uri uri = new Uri(endpoint.address);
                labelSchema.Text = uri.Scheme + "://";
                textBoxAddress.Text = uri.Authority + uri.AbsolutePath;
                textBoxName.Text = endpoint.name;
                textBoxVersion.Text = endpoint.version;
            }
        }

        private void buttonModify_Click(object sender, EventArgs e)
        {
            try
            {
                string newAddress = labelSchema.Text + textBoxAddress.Text.Trim();
                string name = textBoxName.Text.Trim();
                string version = textBoxVersion.Text;

                // Built only to validate the address. A UriFormatException lands in the catch and
                // is shown to the user.
                Uri uri = new Uri(newAddress);

                using (TransactionScope ts = new TransactionScope())
                {
                    // Check for existing address
                    Endpoint endpoint = repository.Endpoints.FirstOrDefault(ep => ep.address.ToLower() == newAddress.ToLower() &&
                                                                             ep.version == version &&
                                                                             ep.id != endpointId);
                    // A clash means the same address ignoring case, the same version and a
                    // different id.
                    if (endpoint != null)
                        throw new Exception("Error: The address already exist in the repository. Please change the address.");

                    // Modify address
                    Endpoint modEndpoint = repository.Endpoints.FirstOrDefault(ep => ep.id == endpointId);
                    if (modEndpoint == null)
                        throw new Exception("Internal Error: There is no endpoint resource in the repository");

                    // Addresses are compared ignoring case, so a change of case alone with the
                    // same name counts as nothing to change.
                    if (modEndpoint.address.ToLower() == newAddress.ToLower() &&
                        modEndpoint.name == name)
                        throw new Exception("Nothing to change in the endpoint address");

                    // Modify wsdl address
                    if (modEndpoint.wsdlId.HasValue)
                    {
                        // The metadata is turned into text so that both address forms can be
                        // replaced as plain strings.
                        string wsdlStr = modEndpoint.Wsdl.metadata.ToString();
                        string locStr = string.Format("location=\"{0}\"", modEndpoint.address);
                        string addrStr = string.Format("Address>{0}<", modEndpoint.address);
                        string newLocStr = string.Format("location=\"{0}\"", newAddress);
                        string newAddrStr = string.Format("Address>{0}<", newAddress);

                        // For address A, the check looks for location="A" or Address>A<, and fails
                        // if neither appears.
                        if (wsdlStr.IndexOf(locStr) < 0 && wsdlStr.IndexOf(addrStr) < 0)
                            throw new Exception(string.Format("Error: The endpoint address '{0}' doesn't exist in the wsdl resource", modEndpoint.address));

                        // modify address in the wsdl
                        string replaceStr = wsdlStr.Replace(locStr, newLocStr);
                        replaceStr = replaceStr.Replace(addrStr, newAddrStr);
                        // XElement.Parse throws if the replaced text is no longer well-formed XML.
                        modEndpoint.Wsdl.metadata = XElement.Parse(replaceStr);
                        modEndpoint.Wsdl.updatedDT = DateTime.Now;
                    }

                    modEndpoint.address = newAddress;
                    modEndpoint.name = name;
                    modEndpoint.updatedDT = DateTime.Now;

                    repository.SubmitChanges();

                    // Complete runs only after SubmitChanges succeeds. Any earlier exception
                    // leaves the scope incomplete, so its changes are rolled back on dispose.
                    ts.Complete();
                }

                DialogResult = DialogResult.Yes;
            }
            catch (Exception ex)
            {
                labelErrorLine.Visible = true;
                // The inner exception's message is shown when there is one.
                labelErrorLine.Text = (ex.InnerException == null) ? ex.Message : ex.InnerException.Message;
                // The button stays disabled until a text box changes and its TextChanged handler
                // enables it again.
                buttonModify.Enabled = false;
                return;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void textBoxAddress_TextChanged(object sender, EventArgs e)
        {
            labelErrorLine.Visible = false;
            // Checks only this box. The read-only version box is wired to this handler too.
            buttonModify.Enabled = !string.IsNullOrEmpty(textBoxAddress.Text);
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            labelErrorLine.Visible = false;
            // Checks only the name, so editing it re-enables Modify even when the address box is
            // empty.
            buttonModify.Enabled = !string.IsNullOrEmpty(textBoxName.Text);
        }
    }
}
