/*
 * Form view that reads service metadata, either from a file holding WSDL or a metadata set or from
 * a metadata exchange address. The user picks one of its contracts and some of its operations and
 * stores those operations into a repository contract chosen from a list. Load builds a
 * WsdlImporter and fills the contract list; choosing a contract hands the importer to the
 * operations control and rebuilds the target list, where a stored contract of the same name and
 * namespace is preselected, or else the imported one is offered as new. Finish creates that new
 * contract if needed and saves the chosen operations in one transaction. Initialize must run
 * first, because the target list reads the repository through the view's snap-in.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel.Description;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using Microsoft.ManagementConsole;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Imports selected operations of a contract, with their messages and schemas, from a WSDL or
    /// metadata source (a file, or a metadata exchange address) into a repository contract. The
    /// imported contract itself is offered as a new repository contract when it isn't there.
    /// </summary>
    public class AddOperationUserControl : UserControl, IFormViewControl
    {
        private FormView view = null;
        /// <summary>
        /// Null until the first successful read; a failed read keeps the previous importer, because
        /// the assignment only happens after ReadMetadata returns.
        /// </summary>
        private WsdlImporter importer = null;
        private Panel panelSource = new Panel() { Dock = DockStyle.Top, Size = new Size(793, 64), BackColor = Color.AliceBlue };
        private TextBox textBoxSource = new TextBox() { Name = "textBoxSource", Location = new Point(110, 8), Width = 580, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private Button buttonLoad = new Button() { Name = "buttonLoad", Text = "Load", Location = new Point(700, 6), Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private ComboBox comboBoxContracts = new ComboBox() { Name = "comboBoxContracts", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 36), Width = 250 };
        private ComboBox comboBoxRepositoryContracts = new ComboBox() { Name = "comboBoxRepositoryContracts", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(440, 36), Width = 250, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private Button buttonFinish = new Button() { Name = "buttonImport", Text = "Finish", Location = new Point(700, 34), Anchor = AnchorStyles.Top | AnchorStyles.Right, Enabled = false };
        private OperationsUserControl operationsUserControl1 = new OperationsUserControl() { Dock = DockStyle.Fill };

        /// <summary>
        /// A repository contract to store into; Id is null for the imported contract not yet stored.
        /// </summary>
        private class ContractItem
        {
            public Guid? Id;
            public string Text;
            /// <summary>
            /// ToString gives the combo box its display text.
            /// </summary>
            public override string ToString() { return Text; }
        }

        public AddOperationUserControl()
        {
            panelSource.Controls.Add(new Label() { Text = "WSDL / metadata:", Location = new Point(8, 11), AutoSize = true });
            panelSource.Controls.Add(new Label() { Text = "Contract:", Location = new Point(8, 39), AutoSize = true });
            panelSource.Controls.Add(new Label() { Text = "Store into:", Location = new Point(370, 39), AutoSize = true });
            panelSource.Controls.AddRange(new Control[] { textBoxSource, buttonLoad, comboBoxContracts, comboBoxRepositoryContracts, buttonFinish });
            Controls.Add(operationsUserControl1);
            Controls.Add(panelSource);
            Size = new Size(793, 536);
            buttonLoad.Click += new EventHandler(buttonLoad_Click);
            buttonFinish.Click += new EventHandler(buttonFinish_Click);
            comboBoxContracts.SelectedIndexChanged += new EventHandler(comboBoxContracts_SelectedIndexChanged);
        }

        public void Initialize(FormView view)
        {
            Dock = DockStyle.Fill;
            this.view = view;
            operationsUserControl1.Initialize(view);
        }

        /// <summary>
        /// A file holds a wsdl:definitions or a wsx:Metadata document; anything else is taken as
        /// a metadata exchange address.
        /// </summary>
        private static MetadataSet ReadMetadata(string source)
        {
            // A path that names no existing file is taken as an address; a string that isn't a
            // valid URI makes new Uri throw, and the Load handler shows that error.
            if (!File.Exists(source))
            {
                // Under Mono GetMetadata leaves a transaction of its own as the ambient one; the
                // caller's comes back, so that later TransactionScopes commit.
                Transaction ambient = Transaction.Current;
                try
                {
                    return new MetadataExchangeClient(new Uri(source), MetadataExchangeClientMode.MetadataExchange).GetMetadata();
                }
                finally
                {
                    Transaction.Current = ambient;
                }
            }

            using (XmlReader reader = XmlReader.Create(source))
            {
                reader.MoveToContent();
                // The root element's local name decides the format: Metadata is read as a whole
                // metadata set, and any other root, such as wsdl:definitions, is parsed as one
                // WSDL document and wrapped as the set's single section.
                if (reader.LocalName == "Metadata")
                    return MetadataSet.ReadFrom(reader);
                MetadataSet metadata = new MetadataSet();
                metadata.MetadataSections.Add(MetadataSection.CreateFromServiceDescription(System.Web.Services.Description.ServiceDescription.Read(reader)));
                return metadata;
            }
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Finish stays disabled until a contract is picked, since it needs both the
                // importer and a selected contract.
                buttonFinish.Enabled = false;
                comboBoxContracts.Items.Clear();
                operationsUserControl1.ClearOperations();

                importer = new WsdlImporter(ReadMetadata(textBoxSource.Text));
                foreach (ContractDescription contract in importer.ImportAllContracts())
                    comboBoxContracts.Items.Add(contract.Name);
                // A source with no contracts is reported through the same error box as a read
                // failure.
                if (comboBoxContracts.Items.Count == 0)
                    throw new Exception(string.Format("No contract found in '{0}'", textBoxSource.Text));
                // Setting the index raises SelectedIndexChanged, which loads that contract's
                // operations and the target list and enables Finish.
                comboBoxContracts.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void comboBoxContracts_SelectedIndexChanged(object sender, EventArgs e)
        {
            operationsUserControl1.LoadOperations(importer, (string)comboBoxContracts.SelectedItem);
            operationsUserControl1.EnableSelectOperation = true;
            LoadRepositoryContracts();
            buttonFinish.Enabled = true;
        }

        /// <summary>
        /// Lists the repository contracts and selects the one of the imported contract's name and
        /// namespace, or offers the imported contract as a new one.
        /// </summary>
        private void LoadRepositoryContracts()
        {
            ContractDescription imported = ImportedContract();
            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            comboBoxRepositoryContracts.Items.Clear();
            foreach (Contract contract in dataContext.Contracts)
            {
                int index = comboBoxRepositoryContracts.Items.Add(new ContractItem() { Id = contract.id, Text = contract.name + " " + contract.version });
                if (contract.name == imported.Name && contract.@namespace == imported.Namespace)
                    comboBoxRepositoryContracts.SelectedIndex = index;
            }
            // SelectedIndex is still -1 only when no stored contract matched; the new entry is
            // inserted first so it becomes index 0.
            if (comboBoxRepositoryContracts.SelectedIndex < 0)
            {
                comboBoxRepositoryContracts.Items.Insert(0, new ContractItem() { Id = null, Text = imported.Name + " (new)" });
                comboBoxRepositoryContracts.SelectedIndex = 0;
            }
        }

        private ContractDescription ImportedContract()
        {
            string name = (string)comboBoxContracts.SelectedItem;
            // Imports all contracts again and takes the first with the chosen name; if two
            // imported contracts share a name in different namespaces, the first one found is
            // used.
            return importer.ImportAllContracts().First(c => c.Name == name);
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ContractDescription imported = ImportedContract();
                // A null Id means the imported contract isn't stored yet and is created below.
                Guid? contractId = ((ContractItem)comboBoxRepositoryContracts.SelectedItem).Id;
                LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                // The new contract row and the saved operations commit together: an exception
                // before Complete ends the scope without it, and the transaction is rolled back.
                using (TransactionScope ts = new TransactionScope())
                {
                    if (!contractId.HasValue)
                    {
                        Contract contract = new Contract()
                        {
                            id = Guid.NewGuid(),
                            name = imported.Name,
                            @namespace = imported.Namespace,
                            configurationName = string.IsNullOrEmpty(imported.ConfigurationName) ? imported.Name : imported.ConfigurationName,
                            version = "1.0.0.0",
                            sessionMode = (byte)imported.SessionMode,
                            protectionLevel = (byte)imported.ProtectionLevel,
                            createdDT = DateTime.Now,
                            sourceUrl = textBoxSource.Text,
                            description = string.Empty
                        };
                        dataContext.Contracts.InsertOnSubmit(contract);
                        // Submitted inside the scope before the operations are saved under the new
                        // id.
                        dataContext.SubmitChanges();
                        contractId = contract.id;
                    }
                    operationsUserControl1.SaveOperations(contractId.Value, imported.Name, textBoxSource.Text);
                    ts.Complete();
                }
                // After the commit the selection is cleared and the target list rebuilt, so a
                // just-created contract now appears under its name and version, preselected,
                // instead of as new.
                operationsUserControl1.ClearSelectedOperations();
                operationsUserControl1.UpdateStatus();
                LoadRepositoryContracts();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Saving resource", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
