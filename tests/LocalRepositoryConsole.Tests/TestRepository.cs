using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LocalRepositoryConsole.Views;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.StandIn;
using Mono.Data.Sqlite;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// Repository files made from database/LocalRepository.sql, and the snap-in opened on one in
    /// the MMC stand-in's console window.
    /// </summary>
    static class TestRepository
    {
        /// <summary>
        /// A new repository file (temp *.sdf) made from database/LocalRepository.sql.
        /// </summary>
        public static string NewFile()
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(directory, "database", "LocalRepository.sql")))
                directory = Path.GetDirectoryName(directory.TrimEnd(Path.DirectorySeparatorChar));
            string file = Path.Combine(Path.GetTempPath(), "LocalRepository-" + Guid.NewGuid().ToString("N") + ".sdf");
            using (var connection = new SqliteConnection("Data Source=" + file))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = File.ReadAllText(Path.Combine(directory, "database", "LocalRepository.sql"));
                command.ExecuteNonQuery();
            }
            return file;
        }

        /// <summary>
        /// The console window on a new LocalRepositorySnapIn, its root expanded through the
        /// connection dialog answered with a new repository file.
        /// </summary>
        public static ConsoleWindow Open(out string file)
        {
            string path = file = NewFile();
            var window = new ConsoleWindow(new LocalRepositorySnapIn());
            window.Show();
            Dialogs.Answer("OK", () => window.Expand(window.SnapIn.RootNode), form =>
            {
                var dialog = form as ConnectionToLocalRepository;
                if (dialog != null)
                {
                    dialog.Source = "localhost";
                    dialog.Database = path;
                }
            });
            return window;
        }

        /// <summary>
        /// The ContractModel node of that type (WsdlNode is under EndpointsNode).
        /// </summary>
        public static T Node<T>(ConsoleWindow window) where T : ScopeNode
        {
            return Descendants(window.SnapIn.RootNode.Children[0]).OfType<T>().First();
        }

        public static LocalRepositoryDataContext Repository(ConsoleWindow window)
        {
            return ((LocalRepositorySnapIn)window.SnapIn).Repository;
        }

        private static IEnumerable<ScopeNode> Descendants(ScopeNode node)
        {
            return node.Children.SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
