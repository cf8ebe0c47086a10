using System;
using System.Drawing;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.ContractModel;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Edits the fields of the contract selected on the contracts node and saves them.
    /// </summary>
    public class ModifyContractUserControl : UserControl, IFormViewControl
    {
        private FormView view = null;
        private string contractId = null;
        private TextBox textBoxName = new TextBox() { Name = "textBoxName", MaxLength = 256 };
        private TextBox textBoxNamespace = new TextBox() { Name = "textBoxNamespace", MaxLength = 256 };
        private TextBox textBoxConfigurationName = new TextBox() { Name = "textBoxConfigurationName", MaxLength = 256 };
        private TextBox textBoxVersion = new TextBox() { Name = "textBoxVersion", MaxLength = 24 };
        private ComboBox comboBoxSessionMode = new ComboBox() { Name = "comboBoxSessionMode", DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox comboBoxProtectionLevel = new ComboBox() { Name = "comboBoxProtectionLevel", DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox textBoxDescription = new TextBox() { Name = "textBoxDescription", Multiline = true, Height = 60, MaxLength = 512 };
        private Button buttonSave = new Button() { Name = "buttonSave", Text = "Save" };

        public ModifyContractUserControl()
        {
            Size = new Size(793, 536);
            int y = 12;
            foreach (var field in new Tuple<string, Control>[] {
                Tuple.Create("Name:", (Control)textBoxName), Tuple.Create("Namespace:", (Control)textBoxNamespace),
                Tuple.Create("ConfigurationName:", (Control)textBoxConfigurationName), Tuple.Create("Version:", (Control)textBoxVersion),
                Tuple.Create("SessionMode:", (Control)comboBoxSessionMode), Tuple.Create("ProtectionLevel:", (Control)comboBoxProtectionLevel),
                Tuple.Create("Description:", (Control)textBoxDescription) })
            {
                Controls.Add(new Label() { Text = field.Item1, Location = new Point(12, y + 3), AutoSize = true });
                field.Item2.Location = new Point(130, y);
                field.Item2.Width = 450;
                field.Item2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                Controls.Add(field.Item2);
                y += field.Item2.Height + 6;
            }
            buttonSave.Location = new Point(505, y + 6);
            buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSave.Click += new EventHandler(buttonSave_Click);
            Controls.Add(buttonSave);
            BackColor = Color.AliceBlue;
        }

        /// <summary>
        /// Takes the contract to edit from the contracts node and follows its selection
        /// </summary>
        public void Initialize(FormView view)
        {
            Dock = DockStyle.Fill;
            this.view = view;

            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            comboBoxSessionMode.Items.AddRange(dataContext.SessionModes.Select(s => s.name).ToArray());
            comboBoxProtectionLevel.Items.AddRange(dataContext.ProtectionLevels.Select(p => p.name).ToArray());

            if (view.ScopeNode is ContractsNode)
            {
                ContractsNode node = view.ScopeNode as ContractsNode;
                node.RaiseEventContractSelect += delegate(object source, SelectEventArgs e)
                {
                    LoadContract(e.Id);
                };
                LoadContract(node.SelectedContract);
            }
        }

        private void LoadContract(string id)
        {
            contractId = id;
            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            Contract contract = string.IsNullOrEmpty(id) ? null : dataContext.Contracts.FirstOrDefault(c => c.id == new Guid(id));
            buttonSave.Enabled = contract != null;
            if (contract == null)
                return;

            textBoxName.Text = contract.name;
            textBoxNamespace.Text = contract.@namespace;
            textBoxConfigurationName.Text = contract.configurationName;
            textBoxVersion.Text = contract.version;
            comboBoxSessionMode.SelectedItem = contract.SessionMode1.name;
            comboBoxProtectionLevel.SelectedItem = contract.ProtectionLevel1.name;
            textBoxDescription.Text = contract.description;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                string sessionMode = (string)comboBoxSessionMode.SelectedItem;
                string protectionLevel = (string)comboBoxProtectionLevel.SelectedItem;
                using (TransactionScope ts = new TransactionScope())
                {
                    Contract contract = dataContext.Contracts.FirstOrDefault(c => c.id == new Guid(contractId));
                    if (contract == null)
                        throw new Exception("The contract doesn't exist in the repository");

                    contract.name = textBoxName.Text;
                    contract.@namespace = textBoxNamespace.Text;
                    contract.configurationName = textBoxConfigurationName.Text;
                    contract.version = textBoxVersion.Text;
                    contract.SessionMode1 = dataContext.SessionModes.First(s => s.name == sessionMode);
                    contract.ProtectionLevel1 = dataContext.ProtectionLevels.First(p => p.name == protectionLevel);
                    contract.description = textBoxDescription.Text;
                    dataContext.SubmitChanges();
                    ts.Complete();
                }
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
