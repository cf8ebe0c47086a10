/*
 * Drives the Messages node. Seed stores one schema with two element declarations, an input and an
 * output message typed by them, and an operation that uses only the input, so one message is in
 * use and the other is free. The first test lists, filters, compiles and deletes messages through
 * the node's view and verbs. The second test edits a message in place, picking schemas from a
 * popup grid. Mouse and PickSchema call the protected OnMouse handlers through reflection, so the
 * grid and the combo box react as they would to real clicks.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using LocalRepositoryConsole.ContractModel;
using LocalRepositoryConsole.UserControls;
using Microsoft.ManagementConsole.StandIn;
using Xunit;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// The messages of the repository under the Messages node.
    /// </summary>
    public class MessagesTests
    {
        [Fact]
        public void AllMessagesListsByDirectionCompilesAndRefusesToDeleteAMessageInUse()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                Seed(window);
                MessagesNode node = TestRepository.Node<MessagesNode>(window);
                // The control is cast to MessagesUserControl so that LoadOutputMessages and
                // LoadInputMessages can be called below.
                var list = (MessagesUserControl)window.ShowView(node).Control;
                // direction false is shown as Input and true as Output, and the seeded order puts
                // GetOrder, the input, first.
                Assert.Equal(new[] { "Input", "Output" }, EndpointsTests.Column(list, "dataGridViewMessages", "ColumnDirection"));
                // After a Refresh, a click on the row clicked before shows its details.
                EndpointsTests.Click(list, "dataGridViewMessages", "GetOrderResponse");
                window.Refresh(node);
                EndpointsTests.Click(list, "dataGridViewMessages", "GetOrderResponse");
                // The name is read from the textBoxName inside panelMessage, the details panel.
                Assert.Equal("GetOrderResponse", list.Controls.Find("panelMessage", true)[0].Controls.Find("textBoxName", true)[0].Text);
                // Each Load call replaces the grid rows with the messages of a single direction.
                list.LoadOutputMessages();
                Assert.Equal(new[] { "GetOrderResponse" }, EndpointsTests.Names(list, "dataGridViewMessages"));
                list.LoadInputMessages();
                Assert.Equal(new[] { "GetOrder" }, EndpointsTests.Names(list, "dataGridViewMessages"));

                EndpointsTests.Click(list, "dataGridViewMessages", "GetOrder");
                // Compile is expected to show no dialog. Abort would answer one if it appeared,
                // and the empty list proves none did.
                Assert.Empty(Dialogs.Answer("Abort", () => window.RunAction(node, "Compile Message")));
                // Skip(1) drops the first dialog, the delete confirmation answered Yes. What
                // remains is the refusal, naming the one operation that has GetOrder as its input
                // message.
                Assert.Equal(new[] { "Delete denied. The Message 'GetOrder' is active by 1 operation(s):\r\n" }, Dialogs.Answer("Yes", () => window.Delete(node)).Skip(1));

                // The grid was filtered to inputs above, so Refresh must reload all messages
                // before GetOrderResponse can be clicked.
                window.Refresh(node);
                EndpointsTests.Click(list, "dataGridViewMessages", "GetOrderResponse");
                // No operation uses GetOrderResponse, so this delete goes through.
                Dialogs.Answer("Yes", () => window.Delete(node));
                Assert.Equal(new[] { "GetOrder" }, EndpointsTests.Names(list, "dataGridViewMessages"));
                Assert.Equal(new[] { "GetOrder" }, TestRepository.Repository(window).Messages.Select(m => m.name));
            }
        }

        [Fact]
        public void ADoubleClickedMessageIsEditedAndSavedWithAHeader()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                Seed(window);
                // The id is kept to show that the save updates this row rather than adding a new
                // one.
                Guid id = TestRepository.Repository(window).Messages.Single(m => m.name == "GetOrderResponse").id;
                Control list = window.ShowView(TestRepository.Node<MessagesNode>(window)).Control;
                EndpointsTests.Click(list, "dataGridViewMessages", "GetOrderResponse");
                // A click and then a double-click open the message for editing in panelMessage.
                Mouse(list, "dataGridViewMessages", "GetOrderResponse", "OnMouseDoubleClick");
                Control panel = list.Controls.Find("panelMessage", true)[0], headers = list.Controls.Find("headersUserControl1", true)[0];
                panel.Controls.Find("textBoxName", true)[0].Text = "GetOrderReply";
                PickSchema(panel);
                ((TabControl)list.Controls.Find("tabControlMessage", true)[0]).SelectedIndex = 1;
                PickSchema(headers);
                Assert.Equal("GetOrder", headers.Controls.Find("comboBoxType", true)[0].Text);
                BindingsTests.Press(headers, "buttonAddHeader");
                // Compile and Finish each assert that no dialog appeared.
                Assert.Empty(Dialogs.Answer("Abort", () => BindingsTests.Press(panel, "buttonCompile")));
                Assert.Empty(Dialogs.Answer("OK", () => BindingsTests.Press(panel, "buttonFinish")));

                // The edit is saved into the message itself.
                Message saved = TestRepository.Repository(window).Messages.Single(m => m.name == "GetOrderReply");
                // The id is unchanged, and action and schemaType still name GetOrderResponse, so
                // the rename changed only the name. direction stays true, output.
                Assert.Equal(new object[] { id, "urn:GetOrderResponse", "GetOrderResponse", true, "1.0.0.0" }, new object[] { saved.id, saved.action, saved.schemaType, saved.direction, saved.version });
                // Still two messages: the edit neither added a row nor replaced another.
                Assert.Equal(2, TestRepository.Repository(window).Messages.Count());
                // headers is an XElement whose Header child carries the added header's Name,
                // GetOrder.
                Assert.Equal("GetOrder", (string)saved.headers.Element("Header").Attribute("Name"));
            }
        }

        /// <summary>
        /// Opens the schema drop-down of the view and double-clicks the first schema in it.
        /// </summary>
        static void PickSchema(Control view)
        {
            var combo = (PopupControl.PopupComboBox)view.Controls.Find("comboBoxSchema", true)[0];
            // OnMouseDown is protected, so it is reached through reflection on Control. Invoke
            // still dispatches virtually, so the PopupComboBox's own handling runs.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
            // Passing null text picks the first row of the popup's schema grid.
            Mouse(combo.DropDownControl, "dataGridViewSchemas", null, "OnMouseDoubleClick");
        }

        /// <summary>
        /// Clicks (OnMouseClick) or double-clicks (OnMouseDoubleClick) the first cell of the grid's
        /// row holding that text (the first row for null), as the user does.
        /// </summary>
        internal static void Mouse(Control view, string grid, string text, string click)
        {
            var dataGridView = (DataGridView)view.Controls.Find(grid, true)[0];
            // First throws when no row holds text in any cell. text.Equals compares against the
            // boxed cell value, so cells holding non-string values never match.
            DataGridViewRow row = dataGridView.Rows.Cast<DataGridViewRow>().First(r => text == null || r.Cells.Cast<DataGridViewCell>().Any(c => text.Equals(c.Value)));
            // The first visible cell is taken, since the display rectangle of a hidden cell would
            // be empty.
            DataGridViewCell cell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            // Setting CurrentCell selects the row before the event, as a real click would, and
            // scrolls the cell into view.
            dataGridView.CurrentCell = cell;
            System.Drawing.Rectangle bounds = dataGridView.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            // The event lands 2 pixels inside the cell's top-left corner so the grid's hit test
            // places it on that cell. It carries a click count of 2 whichever handler is named.
            typeof(Control).GetMethod(click, BindingFlags.NonPublic | BindingFlags.Instance)
                           .Invoke(dataGridView, new object[] { new MouseEventArgs(MouseButtons.Left, 2, bounds.X + 2, bounds.Y + 2, 0) });
        }

        /// <summary>
        /// Stores the schema of http://example.org/orders with the input message GetOrder, used by
        /// the operation GetOrder, and the output message GetOrderResponse.
        /// </summary>
        internal static Schema Seed(ConsoleWindow window)
        {
            LocalRepositoryDataContext repository = TestRepository.Repository(window);
            // {0} is replaced by the element name, so GetOrder and GetOrderResponse each become a
            // top-level element with an int id child.
            string element = "<xs:element name=\"{0}\"><xs:complexType><xs:sequence><xs:element name=\"id\" type=\"xs:int\" /></xs:sequence></xs:complexType></xs:element>";
            var schema = new Schema { id = Guid.NewGuid(), @namespace = "http://example.org/orders", sourceUrl = "orders.xsd", createdDT = DateTime.Now,
                                      schema1 = XElement.Parse("<xs:schema targetNamespace=\"http://example.org/orders\" elementFormDefault=\"qualified\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">" +
                                                               string.Format(element, "GetOrder") + string.Format(element, "GetOrderResponse") + "</xs:schema>") };
            // Builds a message whose action is urn: plus its name and whose schemaType is its
            // name. output sets direction, false meaning input.
            Func<string, bool, Message> message = (name, output) => new Message { id = Guid.NewGuid(), name = name, version = "1.0.0.0", action = "urn:" + name, direction = output,
                                                                                   schemaId = schema.id, schemaType = name, sourceUrl = "orders.xsd", createdDT = DateTime.Now };
            Message input = message("GetOrder", false);
            repository.Schemas.InsertOnSubmit(schema);
            repository.Messages.InsertAllOnSubmit(new[] { input, message("GetOrderResponse", true) });
            // The operation references only the input message, which makes GetOrder the message in
            // use and GetOrderResponse deletable.
            repository.Operations.InsertOnSubmit(new Operation { id = Guid.NewGuid(), name = "GetOrder", version = "1.0", inputMessageId = input.id, createdDT = DateTime.Now });
            // A single SubmitChanges stores the schema, both messages and the operation.
            repository.SubmitChanges();
            return schema;
        }
    }
}
