/*
 * Lists messages in a grid and shows the selected one's details in a nested message control below
 * a horizontal splitter. Rows come either from a WSDL importer, kept in the grid's Tag, or from
 * the snap-in's repository, in which case Tag is null. The click handler checks Tag to decide
 * where details are loaded from. Initialize must run first: it stores the form view whose snap-in
 * supplies the repository, and it wires the scope node's refresh, delete and compile events to the
 * methods here. Deleting checks operation references inside a transaction, and compiling tries up
 * to three serializers for as long as the user keeps choosing Retry.
 */
namespace LocalRepositoryConsole.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using System.ServiceModel.Description;
    using LocalRepositoryConsole;
    using System.Transactions;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using LocalRepositoryConsole.UserControls;
    using System.Collections;
    using System.Reflection.Emit;
    using Microsoft.ManagementConsole;
    using System.Reflection;
    using System.Linq.Expressions;

    //--------------------------------------------------------------------------------
    // Shows a message list from current operation or Select a message
    //--------------------------------------------------------------------------------
    public partial class MessagesUserControl : UserControl, IFormViewControl
    {
        /// <summary>
        /// Set in Initialize. Every repository access goes through this view's snap-in, so loading,
        /// deleting and compiling all depend on Initialize having run.
        /// </summary>
        private Microsoft.ManagementConsole.FormView view;

        /// <summary>
        /// Index of the row whose details are shown; -1 means none. The click handler reloads
        /// details only when the clicked row differs from this value.
        /// </summary>
        private int selectedRow = -1;
        
        /// <summary>
        /// Raised on every click that hits a row, including a repeated click on the same row.
        /// </summary>
        public event System.EventHandler RaiseEventMessageSelect;

        public MessagesUserControl(): base()
        {
            this.InitializeComponent();
            // The Select checkbox column is hidden by default and is shown only when rows come
            // from a WSDL importer.
            this.dataGridViewMessages.Columns["ColumnSelect"].Visible = false;

            this.dataGridViewMessages.Sort(this.dataGridViewMessages.Columns["ColumnName"], ListSortDirection.Ascending);
        }

        // overrides
        protected override void DestroyHandle()
        {
            // The nested detail control is disposed explicitly before the base class destroys this
            // control's handle.
            this.messageUserControl1.Dispose();
            base.DestroyHandle();
        }

        public void ClearMessages()
        {
            // This clears only the grid and detail pane; the grid's Tag and selectedRow are left
            // as they are.
            this.dataGridViewMessages.Rows.Clear();
            this.messageUserControl1.DefaultProperties();
        }

        #region Interface "IFormViewControl"
        
		public virtual void Initialize(Microsoft.ManagementConsole.FormView view)
        {
            this.Dock = DockStyle.Fill;
            this.view = view;

            // Gives the grid one third of the current height and the detail control the remaining
            // two thirds.
            this.splitContainer1.SplitterDistance = this.splitContainer1.ClientSize.Height / 3; 

            this.MessageUserControl.Initialize(view);
            this.MessageUserControl.DefaultProperties();
            // In list mode the detail control starts with header editing off; double-clicking a
            // row turns it on.
            this.MessageUserControl.EnableXmlNotepadHeaders = false;
            
            // The schema of an edited message is picked from a popup list of the repository's schemas.
            PopupSchemasUserControl popupSchemas = new PopupSchemasUserControl();
            popupSchemas.Initialize(view);
            this.MessageUserControl.RegisterSchemaDropDownControl(popupSchemas);
            popupSchemas.SubscribeSchemaDoubleSelect(delegate(object source, SelectEventArgs e) { this.MessageUserControl.UpdateSchemaProperty(e.Name, e.Id); });

            // The node's event wiring is done only when the view's scope node is a MessagesNode.
            // For other nodes, refresh, delete and compile never reach this control.
            if (view.ScopeNode is LocalRepositoryConsole.ContractModel.MessagesNode)
            {
                LocalRepositoryConsole.ContractModel.MessagesNode node = view.ScopeNode as LocalRepositoryConsole.ContractModel.MessagesNode;
                Microsoft.ManagementConsole.Action itemCompile = new Microsoft.ManagementConsole.Action("Compile Message", "Compile selected message to CLR types", 0, "CompileMessage");
                // A refresh empties the grid and reloads every repository message, whichever
                // direction was listed before.
                node.RaiseEventOnRefresh += delegate(object source, EventArgs args) { this.ClearMessages(); this.LoadMessages(); };
                // The list is reloaded only when DeleteSelectedMessage reports success. On failure
                // the error has already been shown and the grid stays as it is.
                node.RaiseEventOnDelete += delegate(object source, EventArgs args) { if (this.DeleteSelectedMessage()) this.LoadMessages(); };
                // Compiles the message in the selected row. SelectedMessage parses that row's Id
                // cell, so a row must be selected.
                node.RaiseEventOnCompile += delegate(object source, EventArgs args) { this.CompileMessage(this.SelectedMessage); };
                // The Contains check means the first row click adds the Compile action to the
                // actions pane once, and later clicks leave it unchanged.
                this.RaiseEventMessageSelect += delegate(object source, EventArgs args) { if (!node.ActionsPaneItems.Contains(itemCompile)) node.ActionsPaneItems.Add(itemCompile); };
            }
        }
        
        #endregion

         
		public MessageUserControl MessageUserControl { get { return this.messageUserControl1; } }

        public string ActionProperty
        {
            get
            {
                // Returns null for an empty grid; otherwise returns the Action cell of the first
                // selected row.
                if (this.dataGridViewMessages.Rows.Count > 0)
                    return (string)this.dataGridViewMessages.SelectedRows[0].Cells["ColumnAction"].Value;
                else return null;

            }
        }


        public Guid SelectedMessage
        {
            get {
                // new Guid throws when the Id cell is null or not a GUID string, so callers need a
                // selected row that came from the repository.
                return new Guid((string)this.dataGridViewMessages.SelectedRows[0].Cells["ColumnId"].Value); 
            }
        }

        #region UserControl methods

		// Load input/output messages from an WsdlImporter
		public void LoadMessages(WsdlImporter importer)
		{
			if (importer == null)
				return;
			try
			{
                // Storing the importer in Tag switches later row clicks to load details from the
                // WSDL instead of from the repository.
                dataGridViewMessages.Tag = importer;

                // Only the operations of the first imported contract are listed. With no
                // contracts, FirstOrDefault yields null, and the Operations access throws into the
                // catch below.
                OperationDescriptionCollection operations = importer.ImportAllContracts().FirstOrDefault().Operations;

                this.dataGridViewMessages.Rows.Clear();
                // Reset with the rows so the first click after a reload always loads its details.
                this.selectedRow = -1;
                // For imported rows the Select column is visible; clicking it toggles the row's
                // checkbox.
                this.dataGridViewMessages.Columns["ColumnSelect"].Visible = true;

                // for e/o operation create a row
                foreach (OperationDescription operation in operations)
                {
                    if (operation.Messages.Count > 0)
                        this.dataGridViewMessages.Rows.Add(new Object[] { false, operation.Name, "1.0.0.0", operation.Messages[0].Action,
                            operation.Messages[0].Direction.ToString(), operation.Messages[0].Body.WrapperNamespace, operation.Messages[0].Body.WrapperName, operation.Messages[0].ProtectionLevel.ToString() });

                    if (operation.Messages.Count > 1)
                        this.dataGridViewMessages.Rows.Add(new Object[] { false, operation.Name, "1.0.0.0", operation.Messages[1].Action,
                            operation.Messages[1].Direction.ToString(), operation.Messages[1].Body.WrapperNamespace, operation.Messages[1].Body.WrapperName, operation.Messages[1].ProtectionLevel.ToString() });
                }
                if (dataGridViewMessages.Rows.Count > 0)
                {
                    // Details come from row 0 in the order the rows were added; the name sort
                    // happens afterwards.
                    LoadMessage(importer, dataGridViewMessages.Rows[0]); 
                    dataGridViewMessages.Sort(dataGridViewMessages.Columns["ColumnName"], ListSortDirection.Ascending);
                }
            }

			catch (Exception e)
			{
                // Shows the inner exception's message when one exists, otherwise the exception's
                // own message.
                MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        private void LoadMessage(WsdlImporter importer, DataGridViewRow row)
        {
            string name = (string)row.Cells["ColumnName"].Value;
            string contractName = (string)row.Cells["ColumnContractName"].Value;
            string direction = (string)row.Cells["ColumnDirection"].Value;
            // The index is chosen from the Direction text: "Input..." gives 0, and anything else,
            // such as "Output", gives 1. It is passed to WsdlHelper.GetMessage together with the
            // contract name and operation name.
            int j = direction.StartsWith("Input") ? 0 : 1;

            MessageProperties msg = WsdlHelper.GetMessage(importer, contractName, name, j);
            this.messageUserControl1.ShowProperties(msg);
        }


        /// <summary>
        /// This method does nothing here; the click handler calls it before selecting the clicked
        /// row.
        /// </summary>
        protected virtual void OnMessageClick()
        {
        }

        private void dataGridViewMessages_MouseClick(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            var hit = dgv.HitTest(e.X, e.Y);
            // A negative RowIndex means the click landed outside any data row, for example on a
            // column header; then nothing is selected or raised.
            if (hit.RowIndex < 0)       // no rows selected!
                return;

            this.OnMessageClick();     // no performs on base class level!!
            dataGridViewMessages.Rows[hit.RowIndex].Selected = true;

            // Column index 0 is ColumnSelect, the first column added. The grid is read-only, so
            // the checkbox value is flipped in code here.
            if (hit.ColumnIndex == 0)
                this.dataGridViewMessages.SelectedRows[0].Cells["ColumnSelect"].Value = !(bool)dataGridViewMessages.SelectedRows[0].Cells["ColumnSelect"].Value;
                
            // Clicking the row already shown skips the reload. The message-select event below
            // still fires.
            if (selectedRow != hit.RowIndex)
            {
                this.selectedRow = hit.RowIndex;
                // A WsdlImporter in Tag means the rows were imported, so details are read from the
                // importer. Otherwise the row's Id is looked up in the repository.
                if (dgv.Tag is WsdlImporter)
                {
                    WsdlImporter importer = dgv.Tag as WsdlImporter;
                    this.LoadMessage(importer, this.dataGridViewMessages.SelectedRows[0]);
                }
                else
                {
                    string id = (string)this.dataGridViewMessages.SelectedRows[0].Cells["ColumnId"].Value;
                    this.LoadDetailMessage(new Guid(id));
                }
            }
            if (RaiseEventMessageSelect != null)
            {
                RaiseEventMessageSelect(sender, new EventArgs());
            }
        }

        private void dataGridViewMessages_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;

            var hit = dgv.HitTest(e.X, e.Y);
            if (hit.RowIndex < 0)       // no rows selected!
                return;

            // Shrinks the grid to its 112-pixel minimum plus 2, which is 114 pixels, leaving most
            // of the height to the editor.
            splitContainer1.SplitterDistance = splitContainer1.Panel1MinSize + 2;
            // The double-clicked message opens for editing; Finish saves the edit into that message.
            this.messageUserControl1.ModifyProperties(this.SelectedMessage);
            this.messageUserControl1.EnableXmlNotepadHeaders = true;

        }

        public bool DeleteSelectedMessage()
        {
            bool isDeleted = false;
            IQueryable<Operation> qryOper = null;

            LocalRepositoryDataContext ctx;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // process selected rows
                if (this.dataGridViewMessages.SelectedRows.Count == 1)
                {
                    ctx = ((LocalRepositoryConsole.LocalRepositorySnapIn)this.view.SnapIn).Repository;

                    // If an exception leaves this block before Complete is called, disposing the
                    // scope rolls back the work done inside it.
                    using (var transaction = new TransactionScope())
                    {
                        var id = new Guid((string)this.dataGridViewMessages.SelectedRows[0].Cells["ColumnId"].Value);
                        LocalRepositoryConsole.Message msg = (from m in ctx.Messages
                                     where m.id == id
                                     select m).FirstOrDefault<LocalRepositoryConsole.Message>();
                        if (msg == null)
                            throw new Exception("Internal error: the requested message doesn't exist in the repository");

                            qryOper = from o in ctx.Operations
                                      where (o.inputMessageId == id || o.outputMessageId == id)
                                      select o;

                        // Deletion is refused while any operation uses the message as its input or
                        // output. For example, with two referencing operations the user sees "is
                        // active by 2 operation(s)" and false is returned.
                        if (qryOper.Count() > 0)
                            throw new Exception(string.Format("Delete denied. The Message '{0}' is active by {1} operation(s):\r\n", msg.name, qryOper.Count()));

                        ctx.Messages.DeleteOnSubmit(msg);
                        ctx.SubmitChanges();

                        transaction.Complete();
                    }
                    
                    isDeleted = true;
                }
            }

            catch (Exception e)
            {
                // Errors, including the refusals above, are shown here and leave isDeleted false.
                MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Deleting resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The wait cursor set at the start is restored whether the delete succeeded or
                // threw.
                this.Cursor = Cursors.Default;
            }

            return isDeleted;
        }


        /// <summary>
        /// A null direction lists all messages, false lists input messages and true lists output
        /// messages, matching the repository's direction flag, where true is shown as "Output".
        /// </summary>
        public void LoadMessages()
        {
            LoadMessages((bool?)null);
        }

        public void LoadInputMessages()
        {
            LoadMessages(false);
        }

        public void LoadOutputMessages()
        {
            LoadMessages(true);
        }

        // Load input/output messages from repository
        public void LoadMessages(bool? direction)
        {
            try
            {
                this.dataGridViewMessages.Columns["ColumnSelect"].Visible = false;

                // Clearing Tag switches row clicks back to loading details from the repository.
                dataGridViewMessages.Tag = null;

                this.dataGridViewMessages.Rows.Clear();
                // Reset with the rows so the first click after a reload always loads its details.
                this.selectedRow = -1;

                LocalRepositoryDataContext ctx = ((LocalRepositorySnapIn)this.view.SnapIn).Repository;

                IEnumerable<LocalRepositoryConsole.Message> qry = null;
                if( direction == null)
                    qry = from m in ctx.Messages select m;
                else qry = from m in ctx.Messages 
                           where m.direction == direction
                           select m;

                foreach (var message in qry)
                    this.dataGridViewMessages.Rows.Add(new Object[] { false, message.name, message.version, message.action, message.direction ? "Output" : "Input", message.Schema.@namespace, message.schemaType, message.ProtectionLevel1.name, message.createdDT.ToString(), message.description, message.sourceUrl, message.id.ToString() });

                // First message loads automatically
                if (this.dataGridViewMessages.Rows.Count > 0)
                {
                    string id = (string)this.dataGridViewMessages.Rows[0].Cells["ColumnId"].Value;
                    // Details come from the first message in query order. The name sort runs
                    // afterwards, so the shown details need not belong to the row that ends up on
                    // top.
                    LoadDetailMessage(new Guid(id));

                    dataGridViewMessages.Sort(dataGridViewMessages.Columns["ColumnName"], ListSortDirection.Ascending);
                }
            }

            catch (Exception e)
            {
                MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoadDetailMessage(Guid messageId)
        {
            var ctx = ((LocalRepositorySnapIn)this.view.SnapIn).Repository;
            // An id that is not in the repository leaves the detail pane unchanged.
            LocalRepositoryConsole.Message message = ctx.Messages.FirstOrDefault(e => e.id == messageId);
            if (message != null)
            {
                MessageProperties msg = new MessageProperties()
                {
                    Id = message.id.ToString(),
                    Action = message.action,
                    Name = message.name,
                    Version = message.version,
                    ProtectionLevel = message.ProtectionLevel1.name, 
                    Direction = message.direction ? "Output" : "Input",
                    Schema = message.Schema.@namespace,
                    Type = message.schemaType,
                    Description = message.description,
                    CreatedDT = message.createdDT.ToString(),
                    Body = message.body == null ? string.Empty : message.body.ToString(),
                    Headers = message.headers == null ? string.Empty : message.headers.ToString()
                };

                this.messageUserControl1.EnableXmlNotepadHeaders = false;
                this.messageUserControl1.ShowProperties(msg);
            }
        }
        #endregion

        #region MessageBodyCompiler
        ///<summary>Compile for an especific message id with all serializers</summary>
        public void CompileMessage(Guid msgId)
        {
            // The format stays Default on every attempt; only the serializer changes between the
            // three attempts.
            SerializerOption option = new SerializerOption() { Serializer = SerializerTypes.AutoSerializer, Format = SerializerFormat.Default };

            // Each later attempt runs only when the previous one returned true, meaning the user
            // chose Retry. For example, if Auto fails and the user picks Retry, DataContract is
            // tried next; picking Abort or Ignore at any step ends the chain without a further
            // message.
            bool retry = CompileMessage(msgId, option);
            if (retry)
            {
                // Retry compilation using the DataContractSerializer
                option.Serializer = SerializerTypes.DataContractSerializer;
                retry = CompileMessage(msgId, option);

                if (retry)
                {
                    // Retry compilation using the xmlSerializer
                    option.Serializer = SerializerTypes.XmlSerializer;
                    retry = CompileMessage(msgId, option);

                    if (retry)
                        MessageBox.Show("Compilation failed for all serializers", "Compile resource");
                }
            }
        }

        ///<summary>Compile for an especific message id and serializer type</summary>
        public bool CompileMessage(Guid msgId, SerializerOption option)
        {
            // Only the Retry choice in the error dialog sets this to true. Success, Abort and
            // Ignore all leave it false.
            bool retry = false;
            try
            {
                // The loop body runs once: it either reaches break or throws into the catch.
                while (true)
                {
                    LocalRepositoryDataContext ctx = ((LocalRepositorySnapIn)this.view.SnapIn).Repository;
                    LocalRepositoryConsole.Message msg = ctx.Messages.FirstOrDefault(m => m.id == msgId);
                    if (msg == null)
                        throw new Exception("The message is not in the repository");

                    // Prepare parameters
                    string @namespace = msg.Schema.@namespace;
                    Guid? schemaId = msg.schemaId;
                    string schemaType = msg.schemaType;
                    string headers = msg.headers == null ? null : msg.headers.ToString();
                    // The schema set is built from the message's schema id, namespace and header
                    // XML. Without headers, null is passed.
                    XmlSchemaSet schemaSet = WsdlHelper.CreateXmlSchemaSet(ctx, schemaId, @namespace, headers);

                    // =======================================================
                    // Can create the type from the schema?
                    // =======================================================
                    Assembly assembly = WsdlHelper.GenerateTypesFromSchema(schemaSet, null, option);

                    // The body type must be found by its schema type name and namespace in the
                    // generated assembly; otherwise the attempt fails.
                    Type type = WsdlHelper.GetTypeFromAssembly(assembly, schemaType, @namespace);
                    if (type == null)
                        throw new Exception(string.Format("Can't create type from message '{0}.{1}'", @namespace, schemaType));

                    // =======================================================
                    // If headers, Can create the types from headers?
                    // =======================================================
                    List<MessageHeader> myheaders = WsdlHelper.LoadXmlHeaders(headers);

                    // Every header needs a generated type with the same simple name. With an empty
                    // header list, only the body type is checked.
                    foreach (MessageHeader header in myheaders)
                    {
                        if (assembly.GetTypes().FirstOrDefault(t => t.Name == header.Name) == null)
                            throw new Exception(string.Format("Can't create type from header '{0}.{1}'", header.Namespace, header.Name));
                    }
                    break;
                }
            }
            catch (Exception e)
            {
                // Retry compilation using all serializers
                if (MessageBox.Show(e.InnerException == null ? e.Message : e.InnerException.Message, "Compile resource by " + option.Serializer.ToString(), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error) == DialogResult.Retry)
                    retry = true;
            }
            return retry;
        }
        #endregion
    }
}
