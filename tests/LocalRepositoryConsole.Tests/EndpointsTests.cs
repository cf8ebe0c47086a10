/*
 * Drives the Endpoints node of a console window opened through TestRepository.Open. Each test
 * seeds endpoints straight into the data context, opens the node's views with ShowView, and
 * selects grid rows the way a user would. It then checks both the grid and the stored rows. Seed
 * gives every endpoint its own contract, binding and WSDL, so that export, delete and address
 * changes have related records to work on. Dialogs.Answer clicks through the confirmation boxes
 * and the save dialog that the actions open. The helpers at the end read grid columns by name and
 * click cells by row name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ESBconsole.UserControls;
using LocalRepositoryConsole.ContractModel;
using LocalRepositoryConsole.UserControls;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.StandIn;
using Xunit;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// The endpoints of the repository under the Endpoints node.
    /// </summary>
    public class EndpointsTests
    {
        [Fact]
        public void SelectedEndpointIsExportedAsClientConfiguration()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                // Seeded in this order, and the grid is expected to list them in insertion order,
                // Orders then Billing, not sorted by name.
                Seed(window, "Orders");
                Seed(window, "Billing");
                EndpointsNode node = TestRepository.Node<EndpointsNode>(window);
                // The returned view's Control is the list user control that holds
                // dataGridViewEndpoints.
                Control list = window.ShowView(node).Control;
                Assert.Equal(new[] { "Orders", "Billing" }, Names(list, "dataGridViewEndpoints"));

                // Selecting Billing before Export Endpoint is opened makes the export view work on
                // that row.
                Click(list, "dataGridViewEndpoints", "Billing");
                // Assert.IsType checks the view's type and also returns the control, so export can
                // be searched for its editor and button.
                Control export = Assert.IsType<ExportEndpointUserControl>(window.ShowView(node, "Export Endpoint").Control);
                XElement config = XElement.Parse(Editor(export).GetCurrentXmlDocument);
                Assert.Equal("<endpoint name=\"Billing\" address=\"http://localhost:8080/billing\" binding=\"basicHttpBinding\" bindingConfiguration=\"BillingBinding\" contract=\"IBilling\" />",
                             config.Element("client").Element("endpoint").ToString());
                // The binding element is Seed's binding body, placed under the bindings section
                // beside the client section.
                Assert.Equal("BillingBinding", (string)config.Element("bindings").Element("basicHttpBinding").Element("binding").Attribute("name"));

                // Export writes the fragment to the file the user names in the save dialog.
                string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
                // The click opens a modal save dialog. The fill callback finds its editable combo
                // box (DropDown style, the file-name box) among all nested controls and types
                // target into it before Answer clicks Save.
                Dialogs.Answer("Save", () => ((Button)export.Controls.Find("buttonExport", true)[0]).PerformClick(),
                               form => Controls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = target);
                // Both sides are re-serialized by XElement, so the comparison is of the parsed XML
                // rather than the raw text on disk.
                Assert.Equal(config.ToString(), XElement.Load(target).ToString());
                File.Delete(target);

                // Each time the list opens again, the node still holds one "Export Endpoint" view.
                window.ShowView(node);
                window.ShowView(node);
                // Assert.Single with a predicate fails both on no match and on more than one, so
                // duplicated view descriptions are caught.
                Assert.Single(node.ViewDescriptions, d => d.DisplayName == "Export Endpoint");
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedEndpoint()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                Seed(window, "Orders");
                Seed(window, "Billing");
                EndpointsNode node = TestRepository.Node<EndpointsNode>(window);
                // This first list is opened only to be closed again when the Modify Endpoint view
                // is shown on the next line.
                window.ShowView(node);
                window.ShowView(node, "Modify Endpoint");
                // The node drops the list closed above: the delete and refresh reach the open list once.
                Control list = window.ShowView(node).Control;
                Click(list, "dataGridViewEndpoints", "Billing");
                // Answer returns the text of every dialog shown, so exactly one confirmation is
                // expected, and it is clicked Yes. Refresh then reloads the grid.
                Assert.Equal(new[] { "Are you shure to delete this resource from repository?" },
                             Dialogs.Answer("Yes", () => { window.Delete(node); window.Refresh(node); }));
                // list is the view opened last, so this checks that the open grid was refreshed in
                // place; the next assert checks that the row left the data context too.
                Assert.Equal(new[] { "Orders" }, Names(list, "dataGridViewEndpoints"));
                Assert.Equal(new[] { "Orders" }, TestRepository.Repository(window).Endpoints.Select(e => e.name));

                // With the last endpoint deleted, Refresh stays enabled and Delete does not.
                Click(list, "dataGridViewEndpoints", "Orders");
                // Only the verbs left enabled afterwards matter here, so the dialog texts are not
                // checked.
                Dialogs.Answer("Yes", () => window.Delete(node));
                // The whole flags value is compared, so any verb enabled besides Refresh fails the
                // assert.
                Assert.Equal(StandardVerbs.Refresh, node.EnabledStandardVerbs);
            }
        }

        [Fact]
        public void ModifyAddressRewritesTheWsdlAndRefusesATakenOrUnchangedAddress()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                // orders is the object Seed inserted, and the asserts at the end read its fields
                // after the action has run.
                Endpoint orders = Seed(window, "Orders");
                Seed(window, "Billing");
                EndpointsNode node = TestRepository.Node<EndpointsNode>(window);
                Control list = window.ShowView(node).Control;
                Click(list, "dataGridViewEndpoints", "Orders");

                var errors = new List<string>();
                // Cancel closes the dialog only after fill has tried both addresses in the same
                // open form.
                Dialogs.Answer("Cancel", () => window.RunAction(node, "Modify Address"), form =>
                {
                    foreach (string address in new[] { "localhost:8080/Billing", "localhost:8080/orders" })
                    {
                        form.Controls.Find("textBoxAddress", true)[0].Text = address;
                        ((Button)form.Controls.Find("buttonModify", true)[0]).PerformClick();
                        // The label is read right after each click, so each entry records the
                        // message for that attempt.
                        errors.Add(form.Controls.Find("labelErrorLine", true)[0].Text);
                    }
                });
                Assert.Equal(new[] { "Error: The address already exist in the repository. Please change the address.", "Nothing to change in the endpoint address" }, errors);

                Dialogs.Answer("Modify", () => window.RunAction(node, "Modify Address"),
                               form => form.Controls.Find("textBoxAddress", true)[0].Text = "localhost:9000/orders");
                Assert.Equal("http://localhost:9000/orders", orders.address);
                // The soap12:address location in the linked WSDL is rewritten too, and no trace of
                // the old host and port may remain anywhere in the metadata.
                Assert.Contains("location=\"http://localhost:9000/orders\"", orders.Wsdl.metadata.ToString());
                Assert.DoesNotContain("localhost:8080", orders.Wsdl.metadata.ToString());
                // The address column is read from list, the view opened before the action, so the
                // grid must reflect the change.
                Assert.Contains("http://localhost:9000/orders", Column(list, "dataGridViewEndpoints", "ColumnAddress"));
            }
        }

        /// <summary>
        /// Stores an endpoint named name with its contract I{name}, binding {name}Binding and WSDL {name}.
        /// </summary>
        internal static Endpoint Seed(ConsoleWindow window, string name)
        {
            LocalRepositoryDataContext repository = TestRepository.Repository(window);
            string address = "http://localhost:8080/" + name.ToLower();
            var contract = new Contract { id = Guid.NewGuid(), configurationName = "I" + name, name = "I" + name, version = "1.0", createdDT = DateTime.Now };
            // The body's root names the binding type, and its child carries the name that the
            // export uses as bindingConfiguration.
            var binding = new Binding { id = Guid.NewGuid(), name = name + "Binding", version = "1.0", createdDT = DateTime.Now,
                                        body = XElement.Parse("<basicHttpBinding><binding name=\"" + name + "Binding\" /></basicHttpBinding>") };
            var wsdl = new Wsdl { id = Guid.NewGuid(), name = name, topic = "test", version = "1.0", createdDT = DateTime.Now,
                                  metadata = XElement.Parse("<wsdl:definitions name=\"" + name + "\" xmlns:wsdl=\"http://schemas.xmlsoap.org/wsdl/\" xmlns:soap12=\"http://schemas.xmlsoap.org/wsdl/soap12/\">" +
                                                            "<wsdl:service name=\"" + name + "\"><wsdl:port name=\"" + name + "Port\" binding=\"I" + name + "\">" +
                                                            "<soap12:address location=\"" + address + "\" /></wsdl:port></wsdl:service></wsdl:definitions>") };
            // The endpoint refers to the contract, binding and WSDL only by their ids, which are
            // set on the objects above before anything is submitted.
            var endpoint = new Endpoint { id = Guid.NewGuid(), name = name, version = "1.0", createdDT = DateTime.Now, address = address,
                                          contractId = contract.id, bindingId = binding.id, wsdlId = wsdl.id };
            repository.Contracts.InsertOnSubmit(contract);
            repository.Bindings.InsertOnSubmit(binding);
            repository.Wsdls.InsertOnSubmit(wsdl);
            repository.Endpoints.InsertOnSubmit(endpoint);
            // A single SubmitChanges stores all four rows together.
            repository.SubmitChanges();
            return endpoint;
        }

        /// <summary>
        /// Finds the grid anywhere under view and yields each row's value in that column, in row
        /// order. The rows are read only when the caller enumerates, and a non-string value makes
        /// the cast throw.
        /// </summary>
        internal static IEnumerable<string> Column(Control view, string grid, string column)
        {
            return ((DataGridView)view.Controls.Find(grid, true)[0]).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[column].Value);
        }

        internal static IEnumerable<string> Names(Control view, string grid)
        {
            return Column(view, grid, "ColumnName");
        }

        /// <summary>
        /// Clicks the Name cell of the grid's row with that name, as the user does.
        /// </summary>
        internal static void Click(Control view, string grid, string name)
        {
            // Delegates to OperationsTests.Click, which matches the row by its ColumnName cell and
            // clicks that same column.
            OperationsTests.Click(view, grid, name, "ColumnName");
        }

        private static IEnumerable<Control> Controls(Control control)
        {
            // Yields every descendant depth first, each control before its own children, so
            // controls nested in panels of a dialog are found.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        internal static XmlNotepadForm Editor(Control view)
        {
            // Returns the editor form of the view's XML notepad panel, whose GetCurrentXmlDocument
            // text the export test parses.
            return ((XmlNotepadPanelControl)view.Controls.Find("xmlNotepadPanelControl1", true)[0]).XmlNotepadForm;
        }
    }
}
