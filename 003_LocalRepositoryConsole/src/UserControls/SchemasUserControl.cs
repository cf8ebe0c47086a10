/*
 * Presents the schemas stored in the snap-in's local repository as a grid, with an XML editor
 * beneath it, inside a form view. Initialize stores the FormView that every repository access goes
 * through, so it has to be called before loading, saving, deleting or compiling. LoadSchemas fills
 * the grid. A row click loads that row's XML into the editor and raises a selection event, and
 * SaveSchema, DeleteSelectedSchema and CompileSchema then act on the selected row. The
 * bEnableSchemaDirty flag is turned off around code-driven editor loads, so editor change
 * notifications leave IsSchemaDirty false and only user edits mark the schema dirty.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Drawing;
using System.Linq;
using System.ServiceModel.Description;
using System.Transactions;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.ManagementConsole;
using ESBconsole.UserControls;

namespace LocalRepositoryConsole.UserControls
{
    /// <summary>
    /// Grid of schemas on top and XML editor below; implements IFormViewControl so a FormView can
    /// host it and hand itself over through Initialize.
    /// </summary>
    public class SchemasUserControl : UserControl, IFormViewControl
    {
        private SplitContainer splitContainer1;
        private DataGridView dataGridViewSchemas;
        private XmlNotepadPanelControl xmlNotepadPanelControl1;
        private DataGridViewCheckBoxColumn ColumnSelect;
        private DataGridViewTextBoxColumn ColumnPrefix;
        private DataGridViewTextBoxColumn ColumnNamespace;
        private DataGridViewTextBoxColumn ColumnSourceUrl;
        private DataGridViewTextBoxColumn ColumnCreatedDT;
        private DataGridViewTextBoxColumn ColumnDescription;
        private DataGridViewTextBoxColumn ColumnId;
        /// <summary>
        /// Host view set by Initialize; its SnapIn is cast to LocalRepositorySnapIn to reach the
        /// Repository, so this is null until Initialize runs.
        /// </summary>
        private FormView view;
        private IContainer components = null;

        /// <summary>
        /// Raised on a double click over a data row, carrying the selected row's Select flag, Id
        /// and Namespace.
        /// </summary>
        public event SelectEventHandler RaiseEventSchemaDoubleSelect;
        /// <summary>
        /// Forwarded from the editor's model-changed event on every change, whether or not the
        /// change marks the schema dirty.
        /// </summary>
        public event EventHandler RaiseEventSchemaChanged;
        /// <summary>
        /// Raised after a row click has loaded the schema, carrying the same fields as the
        /// double-click event.
        /// </summary>
        public event SelectEventHandler RaiseEventSchemaSelected;

        /// <summary>
        /// Value copied into IsSchemaDirty whenever the editor model changes. It is held false
        /// while code loads or saves, so those changes do not count as user edits, and each finally
        /// block sets it back to true.
        /// </summary>
        private Boolean bEnableSchemaDirty = true;
        
        public SchemasUserControl()
        {
            InitializeComponent();
            // The Select checkbox column starts hidden; LoadSchemas hides it again on every
            // reload.
            this.dataGridViewSchemas.Columns["ColumnSelect"].Visible = false;

            // Controls[0] of the editor form is taken as its splitter. Double-clicking it resets
            // the outer split to half height, so a client height of 478 gives 239.
            var splitter = this.xmlNotepadPanelControl1.XmlNotepadForm.Controls[0];
            splitter.MouseDoubleClick += (source, e) =>
            {
                this.splitContainer1.SplitterDistance = this.splitContainer1.ClientSize.Height / 2;
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a horizontal split with the read-only, full-row, single-selection grid in the top
        /// panel and the XML editor filling the bottom. The column order set here makes column 0
        /// the Select checkbox, which the click handler relies on.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainer();
            this.dataGridViewSchemas = new DataGridView();
            this.xmlNotepadPanelControl1 = new XmlNotepadPanelControl();
            this.ColumnSelect = new DataGridViewCheckBoxColumn();
            this.ColumnPrefix = new DataGridViewTextBoxColumn();
            this.ColumnNamespace = new DataGridViewTextBoxColumn();
            this.ColumnSourceUrl = new DataGridViewTextBoxColumn();
            this.ColumnCreatedDT = new DataGridViewTextBoxColumn();
            this.ColumnDescription = new DataGridViewTextBoxColumn();
            this.ColumnId = new DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewSchemas).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dataGridViewSchemas);
            this.splitContainer1.Panel2.Controls.Add(this.xmlNotepadPanelControl1);
            this.splitContainer1.Size = new Size(887, 478);
            this.splitContainer1.SplitterDistance = 188;
            this.splitContainer1.TabIndex = 1;
            // 
            // dataGridViewSchemas
            // 
            this.dataGridViewSchemas.AllowUserToAddRows = false;
            this.dataGridViewSchemas.AllowUserToDeleteRows = false;
            this.dataGridViewSchemas.AllowUserToOrderColumns = true;
            this.dataGridViewSchemas.AllowUserToResizeRows = false;
            this.dataGridViewSchemas.BackgroundColor = SystemColors.Window;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.ControlLight;
            headerStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewSchemas.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridViewSchemas.ColumnHeadersHeight = 25;
            this.dataGridViewSchemas.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewSchemas.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnSelect,
                this.ColumnPrefix,
                this.ColumnNamespace,
                this.ColumnSourceUrl,
                this.ColumnCreatedDT,
                this.ColumnDescription,
                this.ColumnId});
            this.dataGridViewSchemas.Dock = DockStyle.Fill;
            this.dataGridViewSchemas.GridColor = SystemColors.ControlLight;
            this.dataGridViewSchemas.Location = new Point(0, 0);
            this.dataGridViewSchemas.MultiSelect = false;
            this.dataGridViewSchemas.Name = "dataGridViewSchemas";
            this.dataGridViewSchemas.ReadOnly = true;
            this.dataGridViewSchemas.RowHeadersVisible = false;
            this.dataGridViewSchemas.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSchemas.Size = new Size(887, 188);
            this.dataGridViewSchemas.TabIndex = 0;
            this.dataGridViewSchemas.MouseClick += new MouseEventHandler(this.dataGridViewSchemas_MouseClick);
            this.dataGridViewSchemas.MouseDoubleClick += new MouseEventHandler(this.dataGridViewSchemas_MouseDoubleClick);
            // 
            // xmlNotepadPanelControl1
            // 
            this.xmlNotepadPanelControl1.Dock = DockStyle.Fill;
            this.xmlNotepadPanelControl1.Location = new Point(0, 0);
            this.xmlNotepadPanelControl1.Name = "xmlNotepadPanelControl1";
            this.xmlNotepadPanelControl1.Size = new Size(887, 286);
            this.xmlNotepadPanelControl1.TabIndex = 0;
            // 
            // ColumnSelect
            // 
            this.ColumnSelect.HeaderText = "Select";
            this.ColumnSelect.MinimumWidth = 40;
            this.ColumnSelect.Name = "ColumnSelect";
            this.ColumnSelect.ReadOnly = true;
            this.ColumnSelect.Resizable = DataGridViewTriState.False;
            this.ColumnSelect.Width = 40;
            // 
            // ColumnPrefix
            // 
            this.ColumnPrefix.HeaderText = "Prefix";
            this.ColumnPrefix.Name = "ColumnPrefix";
            this.ColumnPrefix.ReadOnly = true;
            this.ColumnPrefix.Width = 40;
            // 
            // ColumnNamespace
            // 
            this.ColumnNamespace.HeaderText = "Namespace";
            this.ColumnNamespace.Name = "ColumnNamespace";
            this.ColumnNamespace.ReadOnly = true;
            this.ColumnNamespace.Width = 450;
            // 
            // ColumnSourceUrl
            // 
            this.ColumnSourceUrl.HeaderText = "SourceUrl";
            this.ColumnSourceUrl.Name = "ColumnSourceUrl";
            this.ColumnSourceUrl.ReadOnly = true;
            this.ColumnSourceUrl.Width = 450;
            // 
            // ColumnCreatedDT
            // 
            this.ColumnCreatedDT.HeaderText = "CreatedDT";
            this.ColumnCreatedDT.Name = "ColumnCreatedDT";
            this.ColumnCreatedDT.ReadOnly = true;
            this.ColumnCreatedDT.Width = 130;
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.HeaderText = "Description";
            this.ColumnDescription.Name = "ColumnDescription";
            this.ColumnDescription.ReadOnly = true;
            this.ColumnDescription.Width = 200;
            // 
            // ColumnId
            // 
            this.ColumnId.HeaderText = "Id";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            this.ColumnId.Width = 250;
            // 
            // SchemasUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SchemasUserControl";
            this.Size = new Size(887, 478);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridViewSchemas).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Must run before any repository-backed method, since each of them dereferences view. The
        /// editor subscription is added here rather than in the constructor, and IsSchemaDirty
        /// starts false.
        /// </summary>
        public virtual void Initialize(FormView view)
        {
            this.Dock = DockStyle.Fill;
            this.view = view;
            this.splitContainer1.SplitterDistance = this.splitContainer1.ClientSize.Height / 2;
            this.xmlNotepadPanelControl1.XmlNotepadForm.RaiseEventOnModelChanged += (source, e) => 
            {
                // During a code-driven load bEnableSchemaDirty is false, so the change clears the
                // dirty flag instead of setting it.
                IsSchemaDirty = bEnableSchemaDirty;
                if (RaiseEventSchemaChanged != null) RaiseEventSchemaChanged(source, e);
            };
            IsSchemaDirty = false;
        }

        /// <summary>
        /// Overridable hook, empty here, called on each data-row click before the schema is loaded.
        /// </summary>
        virtual protected void OnSchemaClick()
        {
        }

        private void dataGridViewSchemas_MouseClick(object sender, MouseEventArgs e)
        {
            var dataGridView = sender as DataGridView;
            var info = dataGridView.HitTest(e.X, e.Y);
            // HitTest gives RowIndex -1 for headers and empty space, so only clicks on data rows
            // act.
            if (info.RowIndex >= 0)
            {
                OnSchemaClick();
                
                // Column 0 is the Select checkbox, and because the grid is read-only its value is
                // flipped in code. The cell holds a bool because LoadSchemas adds false for every
                // row.
                if (info.ColumnIndex == 0)
                {
                    this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnSelect"].Value = !((bool)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnSelect"].Value);
                }

                // A WsdlImporter in Tag selects the importer overload. Otherwise the row's Id
                // string is parsed as a Guid and the schema is read from the repository.
                // LoadSchemas sets Tag to null, so repository rows take the second path.
                if (dataGridView.Tag is WsdlImporter)
                {
                    var importer = dataGridView.Tag as WsdlImporter;
                    this.LoadSchema(importer, this.dataGridViewSchemas.SelectedRows[0]);
                }
                else
                {
                    var id = (string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnId"].Value;
                    LoadSchema(new Guid(id));
                }
                // Loading has just replaced the editor content, so the schema is reported clean.
                this.IsSchemaDirty = false;
                if (RaiseEventSchemaSelected != null && dataGridViewSchemas.SelectedRows.Count > 0)
                {
                    var selected = (bool)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnSelect"].Value;
                    var id = (string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnId"].Value;
                    var ns = (string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnNamespace"].Value;

                    RaiseEventSchemaSelected(sender, new SelectEventArgs()
                    {
                        IsSelected = selected,
                        Id = id,
                        Name = ns
                    });
                }
            }
        }

        private void dataGridViewSchemas_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var dataGridView = sender as DataGridView;
            var info = dataGridView.HitTest(e.X, e.Y);
            if (info.RowIndex >= 0)
            {
                // Unlike a single click, a double click loads nothing and only raises the event.
                if (RaiseEventSchemaDoubleSelect != null)
                {
                    var selected = (bool)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnSelect"].Value;
                    var id = (string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnId"].Value;
                    var ns = (string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnNamespace"].Value;

                    RaiseEventSchemaDoubleSelect(sender, new SelectEventArgs()
                    {
                        IsSelected = selected,
                        Id = id,
                        Name = ns
                    });
                }
            }
        }

        /// <summary>
        /// Becomes true once the editor model changes while bEnableSchemaDirty is true. It is reset
        /// to false by Initialize and after each row click; SaveSchema does not reset it.
        /// </summary>
        public Boolean IsSchemaDirty { get; set; }

        public void MinimizeXmlPanel()
        {
            // Leaves 25 px for the editor panel, so with a client height of 478 the splitter sits
            // at 453.
            this.splitContainer1.SplitterDistance = this.splitContainer1.ClientSize.Height - 25;
        }

        private void LoadSchema(WsdlImporter importer, DataGridViewRow row)
        {
            this.bEnableSchemaDirty = false;

            this.bEnableSchemaDirty = true;
        }

        /// <summary>
        /// Empties the editor only; this method touches neither the grid rows nor the repository.
        /// </summary>
        public void ClearSchema()
        {
            this.xmlNotepadPanelControl1.XmlNotepadForm.ClearXmlDocument();
        }

        /// <summary>
        /// Tries serializers in the order AutoSerializer, DataContractSerializer, XmlSerializer.
        /// The private overload returns true only when an attempt failed and the user chose Retry,
        /// so each Retry moves on to the next serializer instead of repeating the same one.
        /// Success, Abort or Ignore stop the chain. For example, if Auto fails and the user picks
        /// Retry, then DataContract succeeds, XmlSerializer is never tried. The final message
        /// appears only after Retry on the third failure.
        /// </summary>
        public void CompileSchema()
        {
            var option = new SerializerOption()
            {
                Serializer = SerializerTypes.AutoSerializer,
                Format = SerializerFormat.Default
            };

            if (CompileSchema(option))
            {
                option.Serializer = SerializerTypes.DataContractSerializer;
                if (CompileSchema(option))
                {
                    option.Serializer = SerializerTypes.XmlSerializer;
                    if (CompileSchema(option))
                    {
                        MessageBox.Show("Compilation failed for all serializers", "Compile resource");
                    }
                }
            }
        }

        /// <summary>
        /// Checks and compiles the editor's current XML for the selected row using one serializer
        /// option.
        /// </summary>
        private Boolean CompileSchema(SerializerOption option)
        {
            // Success and Abort/Ignore both return false.
            Boolean retry = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                var repository = (view.SnapIn as LocalRepositorySnapIn).Repository;
                var xml = this.xmlNotepadPanelControl1.XmlNotepadForm.GetCurrentXmlDocument;
                var ns = (string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnNamespace"].Value;
                var url = (string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnSourceUrl"].Value;

                var element = XElement.Parse(xml);
                // The root element must carry a targetNamespace equal to the row's Namespace. A
                // row of 'urn:a' with a targetNamespace of 'urn:b' throws and goes to the
                // Abort/Retry/Ignore prompt. Malformed XML makes XElement.Parse throw and lands
                // there too.
                var attr = element.Attributes().FirstOrDefault(a => a.Name == "targetNamespace" && a.Value == ns);
                if (attr == null) throw new Exception(string.Format("The schema namespace '{0}' and targetNamespace are different", ns));

                WsdlHelper.GenerateTypesFromSchema(repository, xml, ns, url, null, option);
            }
            catch (Exception ex)
            {
                // The inner exception's message is shown when there is one, as in the other
                // handlers, and the dialog title names the serializer that failed.
                retry = MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message,
                        "Compile resource by " + option.Serializer.ToString(),
                        MessageBoxButtons.AbortRetryIgnore,
                        MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Retry;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            return retry;
        }

        /// <summary>
        /// Returns true only when exactly one row is selected and the delete is committed. Any
        /// failure is shown in a message box and yields false. The grid row is left in place by
        /// this method.
        /// </summary>
        public Boolean DeleteSelectedSchema()
        {
            Boolean del = false;

            IQueryable<Message> messages = null;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.bEnableSchemaDirty = false;

                if (this.dataGridViewSchemas.SelectedRows.Count == 1)
                {
                    var repository = (view.SnapIn as LocalRepositorySnapIn).Repository;

                    // If anything throws before Complete, the scope is disposed uncommitted and
                    // the deletion rolls back.
                    using (var transaction = new TransactionScope())
                    {
                        var id = new Guid((string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnId"].Value);
                        var schemaToDelete = repository.Schemas.FirstOrDefault(e => e.id == id);
                        if (schemaToDelete == null) throw new Exception("Internal error: the requested schema doesn't exist in the repository");

                        // A schema still referenced by any Message row is refused, and the count
                        // goes into the error text.
                        messages = repository.Messages.Where(m => m.schemaId == id);
                        if (messages.Count() > 0)
                        {
                            throw new Exception(
                                string.Format("Delete denied. The Schema '{0}' is active by {1} messages:\r\n", schemaToDelete.@namespace, messages.Count()));
                        }

                        repository.Schemas.DeleteOnSubmit(schemaToDelete);
                        repository.SubmitChanges();
                        transaction.Complete();
                    }
                    del = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Deleting resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                this.bEnableSchemaDirty = true;
            }

            return del;
        }

        /// <summary>
        /// Rebuilds the grid from every repository schema. Exceptions are shown rather than thrown,
        /// leaving whatever rows were added before the failure.
        /// </summary>
        public void LoadSchemas()
        {
            try
            {
                this.bEnableSchemaDirty = false;
                this.dataGridViewSchemas.Columns["ColumnSelect"].Visible = false;
                // Clearing Tag routes later row clicks to the Guid-based load.
                this.dataGridViewSchemas.Tag = null;
                this.dataGridViewSchemas.Rows.Clear();

                var repository = (view.SnapIn as LocalRepositorySnapIn).Repository;
                var schemas = from s in repository.Schemas select s;

                foreach (var schema in schemas)
                {
                    dataGridViewSchemas.Rows.Add(
                                    new object[] {
                                                    false,
                                                    schema.prefix,
                                                    schema.@namespace,
                                                    schema.sourceUrl, 
                                                    schema.createdDT.ToString(), 
                                                    schema.description,
                                                    schema.id.ToString()});
                }

                // The first row is loaded into the editor before sorting by Namespace. The editor
                // therefore shows the schema that came first from the query, which may not be the
                // top row after the sort. Nothing is loaded when the repository has no schemas.
                if (this.dataGridViewSchemas.Rows.Count > 0)
                {
                    var id = (string)this.dataGridViewSchemas.Rows[0].Cells["ColumnId"].Value;
                    LoadSchema(new Guid(id));
                    dataGridViewSchemas.Sort(dataGridViewSchemas.Columns["ColumnNamespace"], ListSortDirection.Ascending);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.bEnableSchemaDirty = true;
            }
        }

        /// <summary>
        /// Looks the schema up by id and loads its XML into the editor. A missing schema or a null
        /// schema1 leaves the editor unchanged.
        /// </summary>
        private void LoadSchema(Guid schemaId)
        {
            try
            {
                this.bEnableSchemaDirty = false;

                var repository = (view.SnapIn as LocalRepositorySnapIn).Repository;
                var schema = repository.Schemas.FirstOrDefault(e => e.id == schemaId);
                if (schema != null && schema.schema1 != null)
                {
                    this.xmlNotepadPanelControl1.XmlNotepadForm.LoadXmlDocument(schema.schema1.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.bEnableSchemaDirty = true;
            }
        }

        /// <summary>
        /// Writes the editor's XML back to the selected row's schema inside a transaction. If
        /// XElement.Parse rejects the text, or the row's id no longer exists, an error is shown and
        /// the stored schema stays as it was.
        /// </summary>
        public void SaveSchema()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.bEnableSchemaDirty = false;

                var repository = (view.SnapIn as LocalRepositorySnapIn).Repository;

                var id = (string)this.dataGridViewSchemas.SelectedRows[0].Cells["ColumnId"].Value;
                using (var transaction = new TransactionScope())
                {
                    var schemaToUpdate = repository.Schemas.FirstOrDefault(e => e.id == new Guid(id));
                    if (schemaToUpdate == null) throw new Exception("Schema doesn't exist in the repository");

                    schemaToUpdate.schema1 = XElement.Parse(this.xmlNotepadPanelControl1.XmlNotepadForm.GetCurrentXmlDocument);
                    repository.SubmitChanges();
                    transaction.Complete();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Saving resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.bEnableSchemaDirty = true;
                this.Cursor = Cursors.Default;
            }
        }
    }
}
