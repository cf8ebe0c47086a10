using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using LocalRepositoryConsole.ContractModel;
using Microsoft.ManagementConsole.StandIn;
using Xunit;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// The bindings of the repository under the Bindings node.
    /// </summary>
    public class BindingsTests
    {
        /// <summary>
        /// A basicHttpBinding section with one binding named Orders. The 1234 is checked after
        /// storing, and replacing it with "many" makes the section fail to deserialize.
        /// </summary>
        const string Good = "<basicHttpBinding><binding name=\"Orders\" maxReceivedMessageSize=\"1234\" /></basicHttpBinding>";

        [Fact]
        public void AddNewBindingStoresACompiledBindingAndRefusesADuplicateOrABadOne()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                // The name box and the XML editor are found by control name, so renaming them in
                // the view breaks this test.
                Control add = window.ShowView(TestRepository.Node<BindingsNode>(window), "Add New Binding").Control;
                add.Controls.Find("textBoxName", true)[0].Text = "Orders";
                EndpointsTests.Editor(add).LoadXmlDocument(Good);
                Assert.Empty(Dialogs.Answer("OK", () => Press(add, "buttonCompile")));
                Assert.Empty(Dialogs.Answer("OK", () => Press(add, "buttonFinish")));
                Binding stored = TestRepository.Repository(window).Bindings.Single();
                Assert.Equal(new object[] { "Orders", "1.0.0.0", "1234" }, new object[] { stored.name, stored.version, (string)stored.body.Element("binding").Attribute("maxReceivedMessageSize") });

                Press(add, "buttonCompile");
                // A second Finish with the same name gives only this message; the check below
                // confirms that no second row was stored.
                Assert.Equal(new[] { "The binding 'Orders' already exists in the repository" }, Dialogs.Answer("OK", () => Press(add, "buttonFinish")));

                EndpointsTests.Editor(add).LoadXmlDocument(Good.Replace("1234", "many"));
                // With an invalid size, compiling shows a DeserializeSection error, and Finish
                // then stays disabled.
                Assert.StartsWith("DeserializeSection", Dialogs.Answer("OK", () => Press(add, "buttonCompile")).Single());
                Assert.False(add.Controls.Find("buttonFinish", true)[0].Enabled);
                Assert.Single(TestRepository.Repository(window).Bindings);
            }
        }

        [Fact]
        public void AllBindingsListsCompilesAndDeletesTheSelectedBindingThatNoEndpointUses()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                // Each seeded endpoint brings a binding named after it plus "Binding". The grid
                // lists them by name, so Billing comes first although it was seeded second.
                EndpointsTests.Seed(window, "Orders");
                Endpoint billing = EndpointsTests.Seed(window, "Billing");
                BindingsNode node = TestRepository.Node<BindingsNode>(window);
                Control list = window.ShowView(node).Control;
                Assert.Equal(new[] { "BillingBinding", "OrdersBinding" }, EndpointsTests.Names(list, "dataGridViewBindings"));

                EndpointsTests.Click(list, "dataGridViewBindings", "OrdersBinding");
                // Clicking a row loads that binding's body into the editor.
                Assert.Equal("OrdersBinding", (string)XElement.Parse(EndpointsTests.Editor(list).GetCurrentXmlDocument).Element("binding").Attribute("name"));
                Assert.Empty(Dialogs.Answer("OK", () => window.RunAction(node, "Compile Binding")));

                // After a Refresh, a click on the row clicked before shows its body.
                EndpointsTests.Click(list, "dataGridViewBindings", "BillingBinding");
                window.Refresh(node);
                EndpointsTests.Click(list, "dataGridViewBindings", "BillingBinding");
                Assert.Equal("BillingBinding", (string)XElement.Parse(EndpointsTests.Editor(list).GetCurrentXmlDocument).Element("binding").Attribute("name"));

                // The Orders endpoint still uses its binding: the repository refuses the delete.
                EndpointsTests.Click(list, "dataGridViewBindings", "OrdersBinding");
                // "Yes" confirms the delete. The repository's error is the last dialog, after the
                // confirmation.
                Assert.Contains("FOREIGN KEY", Dialogs.Answer("Yes", () => window.Delete(node)).Last());

                // The refused delete is not sent again with the next one.
                TestRepository.Repository(window).Endpoints.DeleteOnSubmit(billing);
                // Removing Billing's endpoint straight through the data context leaves
                // BillingBinding unused.
                TestRepository.Repository(window).SubmitChanges();
                EndpointsTests.Click(list, "dataGridViewBindings", "BillingBinding");
                // One dialog, the confirmation, means the delete went through with no error and
                // without the refused Orders delete being sent again.
                Assert.Single(Dialogs.Answer("Yes", () => window.Delete(node)));
                Assert.Equal(new[] { "OrdersBinding" }, EndpointsTests.Names(list, "dataGridViewBindings"));
                Assert.Equal(new[] { "OrdersBinding" }, TestRepository.Repository(window).Bindings.Select(b => b.name));
            }
        }

        /// <summary>
        /// Takes the first control with that name among all descendants; a name that is not found
        /// throws IndexOutOfRangeException from the [0].
        /// </summary>
        internal static void Press(Control view, string button)
        {
            ((Button)view.Controls.Find(button, true)[0]).PerformClick();
        }
    }
}
