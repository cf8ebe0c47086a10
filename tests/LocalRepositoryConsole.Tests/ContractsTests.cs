/*
 * Both tests drive the Contracts node. Each first imports a WSDL written by OperationsTests'
 * WriteWsdl, naming GetOrder and PlaceOrder, which yields contract IOrders, and then works on the
 * contracts grid. The first checks that a delete is refused while an endpoint uses the contract,
 * and that once allowed it removes the contract and its operation groups but keeps the operations.
 * The second compiles the contract to show its generated types, then saves edited fields through
 * Modify Contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LocalRepositoryConsole.ContractModel;
using Microsoft.ManagementConsole.StandIn;
using Xunit;
using static LocalRepositoryConsole.Tests.OperationsTests;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// The contracts of the repository under the Contracts node, with their operations and endpoints.
    /// </summary>
    public class ContractsTests
    {
        [Fact]
        public void DeleteIsRefusedWhileAnEndpointUsesTheContractThenRemovesItWithItsGroups()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                Import(window, WriteWsdl(), "GetOrder", "PlaceOrder");
                LocalRepositoryDataContext repository = TestRepository.Repository(window);
                // Seed gives the endpoint its own contract. Pointing the endpoint at IOrders and
                // deleting the seeded contract leaves IOrders as the only contract, used by one
                // endpoint.
                Endpoint endpoint = EndpointsTests.Seed(window, "Orders2");
                Contract seeded = endpoint.Contract;
                endpoint.Contract = repository.Contracts.Single(c => c.name == "IOrders");
                repository.Contracts.DeleteOnSubmit(seeded);
                repository.SubmitChanges();

                ContractsNode node = TestRepository.Node<ContractsNode>(window);
                Control list = window.ShowView(node).Control;
                // Click, Find, Import and WriteWsdl come from OperationsTests through using
                // static. This Click picks the row by the ColumnName column.
                Click(list, "dataGridViewContracts", "IOrders", "ColumnName");
                Assert.Equal(new[] { "IOrders" }, EndpointsTests.Column(list, "dataGridViewContracts", "ColumnName"));
                Assert.Equal(new[] { "GetOrder", "PlaceOrder" }, EndpointsTests.Column(list, "dataGridViewOperations", "ColumnName"));
                Assert.Equal(new[] { "Orders2" }, EndpointsTests.Column(list, "dataGridViewEndpoints", "ColumnEndpointName"));
                // The message counts the endpoints that use the contract, here 1.
                Assert.StartsWith("Delete denied. The Contract 'IOrders' is active by 1 endpoint(s)", Dialogs.Answer("Yes", () => window.Delete(node)).Last());

                repository.Endpoints.DeleteOnSubmit(endpoint);
                repository.SubmitChanges();
                // The refresh makes the view read the repository again after the endpoint was
                // removed outside it.
                window.Refresh(node);
                // Only the confirmation dialog appears, so this time the delete went through.
                Assert.Single(Dialogs.Answer("Yes", () => window.Delete(node)));
                Assert.Empty(EndpointsTests.Column(list, "dataGridViewContracts", "ColumnName"));
                Assert.Empty(repository.Contracts);
                Assert.Empty(repository.GroupOfOperations);
                // Both operation rows survive the delete; only the contract and its groups go.
                Assert.Equal(2, repository.Operations.Count());
            }
        }

        [Fact]
        public void CompileContractShowsTheGeneratedTypesAndModifyContractSavesTheFields()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                Import(window, WriteWsdl(), "GetOrder", "PlaceOrder");
                ContractsNode node = TestRepository.Node<ContractsNode>(window);
                Control list = window.ShowView(node).Control;
                Click(list, "dataGridViewContracts", "IOrders", "ColumnName");

                // "Abort" would answer any dialog, but none is expected. The compile switches the
                // view to the Generated Types tab.
                Assert.Empty(Dialogs.Answer("Abort", () => window.RunAction(node, "Compile Contract")));
                Assert.Equal("Generated Types", Find<TabControl>(list, "tabControlContract").SelectedTab.Text);
                string types = Find<TextBox>(list, "textBoxGeneratedTypes").Text;
                // The listing gives each type as "class" with its full name, and then its members
                // one per line, indented four spaces, with \n line ends.
                Assert.Contains("class example.org.orders.Order\n    ExtensionDataObject ExtensionData\n    Int32 Id\n    String Item", types);
                Assert.Contains("class example.org.orders.PlaceOrderResponse", types);

                Control modify = window.ShowView(node, "Modify Contract").Control;
                Assert.Equal("IOrders", Find<TextBox>(modify, "textBoxName").Text);
                Find<TextBox>(modify, "textBoxVersion").Text = "2.0";
                // "Required" is saved as sessionMode (byte)1, as the check below shows.
                Find<ComboBox>(modify, "comboBoxSessionMode").SelectedItem = "Required";
                Find<TextBox>(modify, "textBoxDescription").Text = "orders service";
                Assert.Empty(Dialogs.Answer("OK", () => Find<Button>(modify, "buttonSave").PerformClick()));

                Contract saved = TestRepository.Repository(window).Contracts.Single();
                // The name stays IOrders, and only the edited version, session mode and
                // description change.
                Assert.Equal(new object[] { "IOrders", "2.0", (byte)1, "orders service" }, new object[] { saved.name, saved.version, saved.sessionMode, saved.description });
            }
        }
    }
}
