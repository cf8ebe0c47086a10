using System;
using System.Drawing;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.ContractModel;
using LocalRepositoryConsole.Views;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Edits the fields of the operation selected on the operations node and saves them.
    /// </summary>
    public class UpdateOperationUserControl : UserControl, IFormViewControl
    {
        private FormView view = null;
        private string operationId = null;
        private TextBox textBoxName = new TextBox() { Name = "textBoxName", ReadOnly = true };
        private TextBox textBoxVersion = new TextBox() { Name = "textBoxVersion" };
        private TextBox textBoxAction = new TextBox() { Name = "textBoxAction" };
        private TextBox textBoxReplyAction = new TextBox() { Name = "textBoxReplyAction" };
        private CheckBox checkBoxIsOneWay = new CheckBox() { Name = "checkBoxIsOneWay", Text = "IsOneWay" };
        private CheckBox checkBoxIsInitiating = new CheckBox() { Name = "checkBoxIsInitiating", Text = "IsInitiating" };
        private CheckBox checkBoxIsTerminating = new CheckBox() { Name = "checkBoxIsTerminating", Text = "IsTerminating" };
        private ComboBox comboBoxProtectionLevel = new ComboBox() { Name = "comboBoxProtectionLevel", DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox textBoxDescription = new TextBox() { Name = "textBoxDescription", Multiline = true, Height = 60, MaxLength = 512 };
        private TextBox textBoxPolicy = new TextBox() { Name = "textBoxPolicy" };
        private Button buttonSave = new Button() { Name = "buttonSave", Text = "Save" };

        public UpdateOperationUserControl()
        {
            Size = new Size(793, 536);
            int y = 12;
            foreach (var field in new Tuple<string, Control>[] {
                Tuple.Create("Name:", (Control)textBoxName), Tuple.Create("Version:", (Control)textBoxVersion),
                Tuple.Create("Action:", (Control)textBoxAction), Tuple.Create("ReplyAction:", (Control)textBoxReplyAction),
                Tuple.Create("", (Control)checkBoxIsOneWay), Tuple.Create("", (Control)checkBoxIsInitiating), Tuple.Create("", (Control)checkBoxIsTerminating),
                Tuple.Create("ProtectionLevel:", (Control)comboBoxProtectionLevel), Tuple.Create("Description:", (Control)textBoxDescription),
                Tuple.Create("Policy:", (Control)textBoxPolicy) })
            {
                Controls.Add(new Label() { Text = field.Item1, Location = new Point(12, y + 3), AutoSize = true });
                field.Item2.Location = new Point(120, y);
                field.Item2.Width = 450;
                field.Item2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                Controls.Add(field.Item2);
                y += field.Item2.Height + 6;
            }
            textBoxAction.Width = textBoxReplyAction.Width = 415;
            AddPropertyButton(textBoxAction, "Action");
            AddPropertyButton(textBoxReplyAction, "ReplyAction");
            buttonSave.Location = new Point(495, y + 6);
            buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSave.Click += new EventHandler(buttonSave_Click);
            Controls.Add(buttonSave);
            BackColor = Color.AliceBlue;
        }

        /// <summary>
        /// Takes the operation to edit from the operations node and follows its selection
        /// </summary>
        public void Initialize(FormView view)
        {
            Dock = DockStyle.Fill;
            this.view = view;

            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            comboBoxProtectionLevel.Items.AddRange(dataContext.ProtectionLevels.Select(p => p.name).ToArray());

            if (view.ScopeNode is OperationsNode)
            {
                OperationsNode node = view.ScopeNode as OperationsNode;
                node.RaiseEventOperationSelect += delegate(object source, SelectEventArgs e)
                {
                    LoadOperation(e.Id);
                };
                LoadOperation(node.SelectedOperation);
            }
        }

        private void AddPropertyButton(TextBox textBox, string property)
        {
            Button button = new Button() { Text = "...", Width = 30, Location = new Point(540, textBox.Top - 1), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            button.Click += delegate(object sender, EventArgs e)
            {
                UpdatePropertyForm updatePropertyForm = new UpdatePropertyForm(property, textBox.Text);
                if (updatePropertyForm.ShowDialog() == DialogResult.OK)
                    textBox.Text = updatePropertyForm.Value;
            };
            Controls.Add(button);
        }

        private void LoadOperation(string id)
        {
            operationId = id;
            LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
            Operation operation = string.IsNullOrEmpty(id) ? null : dataContext.Operations.FirstOrDefault(o => o.id == new Guid(id));
            buttonSave.Enabled = operation != null;
            if (operation == null)
                return;

            textBoxName.Text = operation.name;
            textBoxVersion.Text = operation.version;
            textBoxAction.Text = operation.action;
            textBoxReplyAction.Text = operation.replyAction;
            checkBoxIsOneWay.Checked = operation.isOneWay;
            checkBoxIsInitiating.Checked = operation.isInitiating;
            checkBoxIsTerminating.Checked = operation.isTerminating;
            comboBoxProtectionLevel.SelectedItem = operation.ProtectionLevel1.name;
            textBoxDescription.Text = operation.description;
            textBoxPolicy.Text = operation.policyId.HasValue ? operation.policyId.ToString() : string.Empty;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                LocalRepositoryDataContext dataContext = ((LocalRepositorySnapIn)view.SnapIn).Repository;
                string protectionLevel = (string)comboBoxProtectionLevel.SelectedItem;
                Guid? policyId = string.IsNullOrEmpty(textBoxPolicy.Text) ? (Guid?)null : new Guid(textBoxPolicy.Text);
                using (TransactionScope ts = new TransactionScope())
                {
                    Operation operation = dataContext.Operations.FirstOrDefault(o => o.id == new Guid(operationId));
                    if (operation == null)
                        throw new Exception("The operation doesn't exist in the repository");

                    operation.version = textBoxVersion.Text;
                    operation.action = textBoxAction.Text;
                    operation.replyAction = textBoxReplyAction.Text;
                    operation.isOneWay = checkBoxIsOneWay.Checked;
                    operation.isInitiating = checkBoxIsInitiating.Checked;
                    operation.isTerminating = checkBoxIsTerminating.Checked;
                    operation.ProtectionLevel1 = dataContext.ProtectionLevels.First(p => p.name == protectionLevel);
                    operation.description = textBoxDescription.Text;
                    operation.policyId = policyId;
                    operation.updatedDT = DateTime.Now;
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
