/*
 * Tests the WSDL node's view. Two endpoints seeded through EndpointsTests.Seed each bring a WSDL
 * row, listed by name in the dataGridViewWsdl grid. Clicking a row loads its metadata into the XML
 * editor and its mex address into the arguments box. Update Wsdl stores the editor's content for
 * the row being edited, and Delete clears the selected endpoint's WSDL link. The static using lets
 * Seed, Names, Click and Editor be called unqualified.
 */
using System.Data.Linq;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using LocalRepositoryConsole.ContractModel;
using Microsoft.ManagementConsole.StandIn;
using Xunit;
using static LocalRepositoryConsole.Tests.EndpointsTests;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// The WSDL resources under the Endpoints node.
    /// </summary>
    public class WsdlTests
    {
        [Fact]
        public void EditedWsdlIsStoredByUpdateWsdl()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                Endpoint orders = Seed(window, "Orders");
                Endpoint billing = Seed(window, "Billing");
                WsdlNode node = TestRepository.Node<WsdlNode>(window);
                Control view = window.ShowView(node).Control;
                // Rows appear in seeding order.
                Assert.Equal(new[] { "Orders", "Billing" }, Names(view, "dataGridViewWsdl"));

                Click(view, "dataGridViewWsdl", "Billing");
                Assert.Equal(billing.Wsdl.metadata.ToString(), XElement.Parse(Editor(view).GetCurrentXmlDocument).ToString());
                // The address ends with the endpoint name after "mex?", so each row's text
                // differs.
                Assert.Equal("http://localhost:8090/repository/mex?Billing", view.Controls.Find("textBoxArguments", true)[0].Text);

                // After a Refresh the editor shows the first row; the user edits the root element's text there.
                window.Refresh(node);
                // The edit goes through the tree view's single TextBox, as a user would type it,
                // rather than LoadXmlDocument.
                TextBox text = Editor(view).XmlTreeView.Controls.OfType<TextBox>().Single();
                text.Text = text.Text.Replace("OrdersPort", "OrdersPort2");
                window.RunAction(node, "Update Wsdl");
                // Reloads both Wsdl entities from the database, overwriting cached values, so the
                // assertions see what Update Wsdl stored.
                TestRepository.Repository(window).Refresh(RefreshMode.OverwriteCurrentValues, orders.Wsdl, billing.Wsdl);
                Assert.Contains("OrdersPort2", orders.Wsdl.metadata.ToString());
                // Billing stays unchanged, showing the update went to the row shown after Refresh
                // and not to the earlier selection.
                Assert.DoesNotContain("OrdersPort", billing.Wsdl.metadata.ToString());
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedWsdlFromItsEndpoint()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                Endpoint orders = Seed(window, "Orders");
                Endpoint billing = Seed(window, "Billing");
                WsdlNode node = TestRepository.Node<WsdlNode>(window);
                Control view = window.ShowView(node).Control;
                Click(view, "dataGridViewWsdl", "Billing");
                Dialogs.Answer("Yes", () => window.Delete(node));
                Assert.Equal(new[] { "Orders" }, Names(view, "dataGridViewWsdl"));
                // The held Billing entity loses its wsdlId, while Orders keeps its link.
                Assert.Null(billing.wsdlId);
                Assert.NotNull(orders.wsdlId);
            }
        }
    }
}
