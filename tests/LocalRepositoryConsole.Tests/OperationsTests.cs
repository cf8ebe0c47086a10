/*
 * Drives the Operations node with a real WSDL. Metadata exports IOrders through WsdlExporter, and
 * WriteWsdl turns that into a single file with inline and included schemas. Import feeds a file or
 * URL to the Add New Operation view, ticks operations and clicks Import. The tests then check what
 * the data context stores, how delete and update behave, and, with an example host serving
 * metadata from its own repository file, that a metadata address works as a source too. Find and
 * Click look controls up by name and raise grid clicks through the protected OnMouseClick. Sql
 * works on the repository file over a separate SQLite connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using LocalRepositoryConsole.ContractModel;
using Microsoft.ManagementConsole.StandIn;
using Mono.Data.Sqlite;
using Xunit;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// Operations imported from a WSDL file, listed, updated and deleted under the Operations node.
    /// </summary>
    public class OperationsTests
    {
        [DataContract(Name = "Order", Namespace = "http://example.org/orders")]
        public class Order
        {
            [DataMember] public int Id;
            [DataMember] public string Item;
        }

        /// <summary>
        /// This service contract is what WsdlExporter turns into the test WSDL, and its name
        /// becomes the repository contract IOrders.
        /// </summary>
        [ServiceContract(Namespace = "http://example.org/orders")]
        public interface IOrders
        {
            /// <summary>
            /// The exporter wraps GetOrder's messages in the elements GetOrder and
            /// GetOrderResponse, the schema types the first test expects.
            /// </summary>
            [OperationContract] Order GetOrder(int id);
            [OperationContract] Order PlaceOrder(Order order);
        }

        [Fact]
        public void AddNewOperationImportsTheSelectedOperationsWithTheirMessagesAndSchemas()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                string wsdl = WriteWsdl();
                // An empty list means the import showed no dialog.
                Assert.Empty(Import(window, wsdl, "GetOrder"));

                LocalRepositoryDataContext repository = TestRepository.Repository(window);
                Operation operation = repository.Operations.Single();
                // sourceUrl keeps the very path that the import was given.
                Assert.Equal(new[] { "GetOrder", wsdl }, new[] { operation.name, operation.sourceUrl });
                Message input = repository.Messages.Single(m => m.id == operation.inputMessageId);
                Message output = repository.Messages.Single(m => m.id == operation.outputMessageId);
                Assert.Equal(new[] { "GetOrder", "GetOrderResponse" }, new[] { input.schemaType, output.schemaType });
                // The input message links to the stored schema of the contract's namespace.
                Assert.Equal("http://example.org/orders", input.Schema.@namespace);
                Assert.Contains("http://example.org/orders", repository.Schemas.Select(s => s.@namespace));
                Contract contract = repository.Contracts.Single();
                Assert.Equal(new[] { "IOrders", "http://example.org/orders" }, new[] { contract.name, contract.@namespace });
                // The contract and the operation are joined through a GroupOfOperations row.
                Assert.Equal(contract.id, repository.GroupOfOperations.Single(g => g.operationId == operation.id).contractId);

                // Imported again: refused, and nothing more is stored.
                Assert.Equal(new[] { "The operation 'GetOrder' already exists in the repository" }, Import(window, wsdl, "GetOrder"));
                // The count is taken after the refused import, so a second GetOrder row would fail
                // it.
                Assert.Equal(1, repository.Operations.Count());
            }
        }

        [Fact]
        public void DeleteIsRefusedWhileGroupedAndUpdateOperationSavesTheFields()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                // Both operations are imported into one contract, which is why PlaceOrder counts
                // as in use below.
                Import(window, WriteWsdl(), "GetOrder", "PlaceOrder");
                OperationsNode node = TestRepository.Node<OperationsNode>(window);
                Control list = window.ShowView(node).Control;
                Click(list, "dataGridViewOperations", "PlaceOrder", "ColumnName");

                // Last is the refusal that follows the confirmation clicked Yes, and the next line
                // checks that both operations are still stored.
                Assert.StartsWith("Delete denied. The Operation 'PlaceOrder' is active by 1 contract(s)", Dialogs.Answer("Yes", () => window.Delete(node)).Last());
                Assert.Equal(2, TestRepository.Repository(window).Operations.Count());

                Assert.Empty(Dialogs.Answer("Abort", () => window.RunAction(node, "Compile Operation")));

                // After a Refresh or a sort, a click on the row index clicked before shows the messages of its row.
                TextBox inputName = Find<TextBox>(Find<Control>(list, "messageUserControlInput"), "textBoxName");
                window.Refresh(node);
                Click(list, "dataGridViewOperations", "PlaceOrder", "ColumnName");
                Assert.Equal("PlaceOrder", inputName.Text);
                DataGridView grid = Find<DataGridView>(list, "dataGridViewOperations");
                // A descending sort changes the row indexes, so the clicks that follow tell the
                // row clicked apart from the index held before.
                grid.Sort(grid.Columns["ColumnName"], System.ComponentModel.ListSortDirection.Descending);
                Click(list, "dataGridViewOperations", "GetOrder", "ColumnName");
                Assert.Equal("GetOrder", inputName.Text);
                Click(list, "dataGridViewOperations", "PlaceOrder", "ColumnName");

                // A double-click on the message tabs gives the messages the most room.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<TabControl>(list, "tabControlMessages"), new object[] { EventArgs.Empty });
                SplitContainer split = Find<SplitContainer>(list, "splitContainer1");
                // Giving the messages the most room shows as the splitter sitting at Panel1's
                // minimum size.
                Assert.Equal(split.Panel1MinSize, split.SplitterDistance);

                // The Update Operation view opens on the row selected last, PlaceOrder.
                Control update = window.ShowView(node, "Update Operation").Control;
                Assert.Equal("PlaceOrder", Find<TextBox>(update, "textBoxName").Text);
                Find<TextBox>(update, "textBoxVersion").Text = "2.0";
                Find<CheckBox>(update, "checkBoxIsTerminating").Checked = true;
                // Sign is chosen as a string item, and the stored protectionLevel is expected as
                // the byte 1.
                Find<ComboBox>(update, "comboBoxProtectionLevel").SelectedItem = "Sign";
                Find<TextBox>(update, "textBoxDescription").Text = "places an order";
                Assert.Empty(Dialogs.Answer("OK", () => Find<Button>(update, "buttonSave").PerformClick()));

                Operation saved = TestRepository.Repository(window).Operations.Single(o => o.name == "PlaceOrder");
                // updatedDT having a value shows that the save stamped the row.
                Assert.Equal(new object[] { "2.0", true, (byte)1, "places an order", true },
                             new object[] { saved.version, saved.isTerminating, saved.protectionLevel, saved.description, saved.updatedDT.HasValue });
            }
        }

        [Fact]
        public void DeletingTheLastOperationLeavesOnlyRefreshEnabled()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                // MessagesTests.Seed stores exactly one operation, GetOrder, along with its
                // messages and schema.
                MessagesTests.Seed(window);
                OperationsNode node = TestRepository.Node<OperationsNode>(window);
                Control list = window.ShowView(node).Control;
                Click(list, "dataGridViewOperations", "GetOrder", "ColumnName");
                // The second Delete finds no operation left to delete.
                Dialogs.Answer("Yes", () => { window.Delete(node); window.Delete(node); });
                Assert.Empty(TestRepository.Repository(window).Operations);
                // The whole flags value is compared, so Refresh must be the only verb enabled.
                Assert.Equal(Microsoft.ManagementConsole.StandardVerbs.Refresh, node.EnabledStandardVerbs);
            }
        }

        [Fact]
        public void OperationsImportedFromTheExampleHostsMetadataAddressReachTheFile()
        {
            // The example host serves IOrders as the WSDL 'Orders' of the repository file in its folder.
            string folder = Path.Combine(Path.GetTempPath(), "LocalRepository-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The new repository file is moved into the host's folder under the name
            // LocalRepository.sdf.
            File.Move(TestRepository.NewFile(), Path.Combine(folder, "LocalRepository.sdf"));
            // The exported IOrders metadata is stored as the WSDL named Orders. Sql binds the two
            // values to @p0 and @p1.
            Sql(Path.Combine(folder, "LocalRepository.sdf"), "INSERT INTO Wsdl (id, name, topic, version, createdDT, metadata) VALUES (@p0, 'Orders', 'test', '1.0', datetime('now'), @p1)",
                Guid.NewGuid().ToString(), Metadata().Root.ToString());
            string file;
            using (new LocalRepository.Tests.HostProcess("ExampleHost.exe", folder, "Listening on"))
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                // The source is a URL on the host rather than a file, and its query Orders matches
                // the name of the WSDL row inserted above.
                Assert.Empty(Import(window, "http://localhost:8090/repository/mex?Orders", "GetOrder"));
                // A file import into the same repository follows, so both kinds of source are
                // checked together.
                Assert.Empty(Import(window, WriteWsdl(), "PlaceOrder"));
                // The subquery orders the names, and group_concat joins them with spaces. The
                // check runs on the console's own repository file.
                Assert.Equal("GetOrder PlaceOrder", Sql(file, "SELECT group_concat(name, ' ') FROM (SELECT name FROM Operations ORDER BY name)"));
            }
        }

        /// <summary>
        /// Runs the SQL on a connection of its own to the file; the first value of its result.
        /// </summary>
        static object Sql(string file, string sql, params object[] values)
        {
            // Each call opens a connection of its own, so the file is read and written apart from
            // the console's data context.
            using (var connection = new SqliteConnection("Data Source=" + file))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                // values[i] binds to @p followed by i, so the first value fills @p0.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                // ExecuteScalar gives the first column of the first row, or null when no rows come
                // back, as for an INSERT.
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The metadata of IOrders written by WsdlExporter.
        /// </summary>
        static XDocument Metadata()
        {
            WsdlExporter exporter = new WsdlExporter();
            // GetContract builds the description from the attributes on IOrders and Order.
            exporter.ExportContract(ContractDescription.GetContract(typeof(IOrders)));
            XDocument metadata = new XDocument();
            // The XDocument is filled through its writer, which is disposed before the document is
            // returned so that the written content is complete.
            using (XmlWriter writer = metadata.CreateWriter())
                exporter.GetGeneratedMetadata().WriteTo(writer);
            return metadata;
        }

        /// <summary>
        /// A WSDL file of IOrders exported by WsdlExporter, its schemas added to wsdl:types beside the
        /// exporter's Imports schema, which reaches them through xsd:import, and last a schema
        /// without target namespace that includes another.
        /// </summary>
        internal static string WriteWsdl()
        {
            XDocument metadata = Metadata();
            XNamespace wsdl = "http://schemas.xmlsoap.org/wsdl/";
            XElement definitions = metadata.Descendants(wsdl + "definitions").Single();
            // Only schemas whose parent is a MetadataSection are copied, which leaves out the
            // Imports schema already inside wsdl:types. ToList finishes the query before Add
            // changes the same tree.
            definitions.Element(wsdl + "types").Add(metadata.Descendants(XNamespace.Get(XmlSchema.Namespace) + "schema").Where(s => s.Parent.Name.LocalName == "MetadataSection").ToList());
            // {0} holds an optional include and {1} the single element's name, and neither schema
            // has a target namespace.
            string schema = "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">{0}<xs:element name=\"{1}\" type=\"xs:string\" /></xs:schema>";
            string common = Path.Combine(Path.GetTempPath(), "Common-" + Guid.NewGuid().ToString("N") + ".xsd");
            // The Common file holds the Remark element, and the Note schema added next includes
            // it.
            File.WriteAllText(common, string.Format(schema, "", "Remark"));
            // new Uri turns the temp path into a file URI for schemaLocation.
            definitions.Element(wsdl + "types").Add(XElement.Parse(string.Format(schema, "<xs:include schemaLocation=\"" + new Uri(common) + "\" />", "Note")));
            string file = Path.Combine(Path.GetTempPath(), "Orders-" + Guid.NewGuid().ToString("N") + ".wsdl");
            // Only the definitions element is saved, so wsdl:definitions is the file's root.
            definitions.Save(file);
            return file;
        }

        /// <summary>
        /// Imports those operations of the file's contract through the "Add New Operation" view, into
        /// the repository contract of the same name (new when missing); returns the dialogs shown.
        /// </summary>
        internal static List<string> Import(ConsoleWindow window, string file, params string[] operations)
        {
            Control add = window.ShowView(TestRepository.Node<OperationsNode>(window), "Add New Operation").Control;
            Find<TextBox>(add, "textBoxSource").Text = file;
            // Load reads the source and lists its operations in the view's dataGridViewOperations.
            Find<Button>(add, "buttonLoad").PerformClick();
            foreach (string operation in operations)
                Click(add, "dataGridViewOperations", operation, "ColumnSelect");
            // OK answers any dialogs the import opens, and their texts are returned for the caller
            // to check.
            return Dialogs.Answer("OK", () => Find<Button>(add, "buttonImport").PerformClick());
        }

        internal static T Find<T>(Control view, string name) where T : Control
        {
            // Searches all descendants and takes the first match; no match, or a control of
            // another type, throws.
            return (T)view.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Clicks the cell of that column in the grid's row with that name, as the user does.
        /// </summary>
        internal static void Click(Control view, string grid, string name, string column)
        {
            DataGridView dataGridView = Find<DataGridView>(view, grid);
            // The row is matched by its ColumnName text whatever column is clicked, and First
            // throws when no row has that name.
            DataGridViewCell cell = dataGridView.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["ColumnName"].Value == name).Cells[column];
            // Setting CurrentCell first scrolls the cell into view, so its display rectangle is
            // not empty.
            dataGridView.CurrentCell = cell;
            System.Drawing.Rectangle bounds = dataGridView.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            // The event lands 2 pixels inside the cell so the grid's hit test places it on that
            // cell, as a real single click would.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                           .Invoke(dataGridView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 2, bounds.Y + 2, 0) });
        }
    }
}
