/*
 * Checks what expanding the snap-in's root does. When the connection dialog is answered with a
 * repository file, the root builds the contract-model tree and opens the database. When no such
 * file exists, the expand fails and a message says why. Dialogs.Answer presses a button on each
 * shown form, after an optional callback that fills in the connection dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LocalRepositoryConsole.ContractModel;
using LocalRepositoryConsole.Views;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.StandIn;
using Xunit;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// Expanding the snap-in's root connects to the repository through the connection dialog.
    /// </summary>
    public class SnapInTests
    {
        [Fact]
        public void ExpandingTheRootWithARepositoryFileOpensTheContractModel()
        {
            string file;
            using (ConsoleWindow window = TestRepository.Open(out file))
            {
                ScopeNode model = Assert.IsType<ContractModelNode>(window.SnapIn.RootNode.Children.Single());
                // The six child types are compared in order, so reordering the tree breaks this
                // assertion.
                Assert.Equal(new[] { typeof(EndpointsNode), typeof(BindingsNode), typeof(ContractsNode), typeof(OperationsNode), typeof(MessagesNode), typeof(SchemasNode) },
                             model.Children.Select(c => c.GetType()));
                // WsdlNode is the single child of the first, Endpoints, node.
                Assert.IsType<WsdlNode>(model.Children[0].Children.Single());
                Assert.True(TestRepository.Repository(window).DatabaseExists());

                // Every node's default view opens without an error message.
                foreach (ScopeNode node in model.Children.Concat(model.Children[0].Children))
                    Assert.Empty(Dialogs.Answer("OK", () => window.ShowView(node)));
            }
        }

        [Fact]
        public void ExpandingTheRootWithoutARepositoryShowsWhy()
        {
            // A random file name in the temp directory ensures no database exists there.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
            // The expected text embeds the connection string built from the dialog's Source and
            // Database values.
            Assert.Equal(new[] { "Database access failed on 'Data Source=localhost;Initial Catalog=" + missing + ";Integrated Security=True'. Please close the MMC." },
                         Connect("OK", missing));
            // Cancel on the connection dialog aborts instead of trying to connect.
            Assert.Equal(new[] { "The MMC has been aborted by user." }, Connect("Cancel", missing));
        }

        /// <summary>
        /// Expands the root of a new console, answering the connection dialog with button and
        /// database; the expand fails. Returns the messages shown after the dialog.
        /// </summary>
        private static IEnumerable<string> Connect(string button, string database)
        {
            using (var window = new ConsoleWindow(new LocalRepositorySnapIn()))
            {
                window.Show();
                // Starts true so the later Assert.False fails unless Expand ran and returned
                // false.
                bool expanded = true;
                // Other forms, such as message boxes, are left unchanged because the as-cast gives
                // null for them.
                List<string> texts = Dialogs.Answer(button, () => expanded = window.Expand(window.SnapIn.RootNode), form =>
                {
                    var dialog = form as ConnectionToLocalRepository;
                    if (dialog != null)
                    {
                        dialog.Source = "localhost";
                        dialog.Database = database;
                    }
                });
                Assert.False(expanded);
                Assert.Empty(window.SnapIn.RootNode.Children);
                Assert.Null(TestRepository.Repository(window));
                // Skip(1) drops the first text, from the connection dialog itself, leaving the
                // messages shown after it.
                return texts.Skip(1);
            }
        }
    }
}
