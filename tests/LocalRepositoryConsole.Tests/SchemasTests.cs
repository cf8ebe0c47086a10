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
    /// The schemas of the repository under the Schemas node.
    /// </summary>
    public class SchemasTests
    {
        [Fact]
        public void UpdateSchemaStoresTheEditAndCompileSchemaChecksTheNamespace()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                // Seed returns the seeded schema; clicking its namespace row loads it into the
                // editor that later steps read through EndpointsTests.Editor.
                Schema schema = MessagesTests.Seed(window);
                SchemasNode node = TestRepository.Node<SchemasNode>(window);
                Control list = window.ShowView(node).Control;
                MessagesTests.Mouse(list, "dataGridViewSchemas", schema.@namespace, "OnMouseClick");
                // Compiling the unedited schema must show no message, so any later message comes
                // from the edit.
                Assert.Empty(Dialogs.Answer("Abort", () => window.RunAction(node, "Compile Schema")));

                XElement edited = XElement.Parse(EndpointsTests.Editor(list).GetCurrentXmlDocument);
                // Appends a sibling with the same element name as the first child, named
                // CancelOrder, so the stored schema can be recognised by that text.
                edited.Add(new XElement(edited.Elements().First().Name, new XAttribute("name", "CancelOrder")));
                EndpointsTests.Editor(list).LoadXmlDocument(edited.ToString());
                Assert.Empty(Dialogs.Answer("OK", () => window.RunAction(node, "Update Schema")));
                // Single requires exactly one schema row in the repository, the seeded one.
                Assert.Contains("CancelOrder", TestRepository.Repository(window).Schemas.Single().schema1.ToString());
                // After a successful update the action is no longer offered in the actions pane.
                Assert.DoesNotContain("Update Schema", node.ActionsPaneItems.Select(a => a.DisplayName));

                // Replace changes every occurrence of the namespace text, including
                // targetNamespace, while the row keeps its own namespace, so Compile Schema finds
                // them different.
                EndpointsTests.Editor(list).LoadXmlDocument(edited.ToString().Replace("http://example.org/orders", "urn:other"));
                Assert.Equal(new[] { "The schema namespace 'http://example.org/orders' and targetNamespace are different" },
                             Dialogs.Answer("Abort", () => window.RunAction(node, "Compile Schema")));
            }
        }

        [Fact]
        public void DeleteIsRefusedWhileAMessageUsesTheSchema()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                MessagesTests.Seed(window);
                LocalRepositoryDataContext repository = TestRepository.Repository(window);
                // Inserted through the data context before the view is shown, so the grid lists it
                // alongside the seeded schema; no message refers to it.
                repository.Schemas.InsertOnSubmit(new Schema { id = Guid.NewGuid(), @namespace = "urn:spare", createdDT = DateTime.Now,
                                                               schema1 = XElement.Parse("<xs:schema targetNamespace=\"urn:spare\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" />") });
                repository.SubmitChanges();
                SchemasNode node = TestRepository.Node<SchemasNode>(window);
                Control list = window.ShowView(node).Control;

                MessagesTests.Mouse(list, "dataGridViewSchemas", "http://example.org/orders", "OnMouseClick");
                // Last skips the Yes-answered confirmation and takes the refusal, which counts the
                // 2 seeded messages using the schema.
                Assert.Equal("Delete denied. The Schema 'http://example.org/orders' is active by 2 messages:\r\n", Dialogs.Answer("Yes", () => window.Delete(node)).Last());

                MessagesTests.Mouse(list, "dataGridViewSchemas", "urn:spare", "OnMouseClick");
                Dialogs.Answer("Yes", () => window.Delete(node));
                // Both the grid and the stored rows keep only the used schema.
                Assert.Equal(new[] { "http://example.org/orders" }, EndpointsTests.Column(list, "dataGridViewSchemas", "ColumnNamespace"));
                Assert.Equal(new[] { "http://example.org/orders" }, repository.Schemas.Select(s => s.@namespace));
            }
        }
    }
}
