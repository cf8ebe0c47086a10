using System;
using System.Data.SqlClient;
using Microsoft.ManagementConsole;
using System.Windows.Forms;
using LocalRepositoryConsole.Views;
using LocalRepositoryConsole.ContractModel;

namespace LocalRepositoryConsole
{
    /// <summary>
    /// The LocalRepositoryNode class defines the static scope node.
    /// </summary>
    public class LocalRepositoryNode : ScopeNode
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="LocalRepositoryNode"/> class.
        /// </summary>
        public LocalRepositoryNode()
        {
            this.DisplayName = @"ManageableServices-Contract";
            // The default verb when our node is selected should be the Refresh
            // verb.
            this.EnabledStandardVerbs = StandardVerbs.Refresh;
        }

        /// <summary>
        /// Called when the ScopeNode is expanded.
        /// </summary>
        /// <param name="status">An AsyncStatus, used for providing
        /// feedback to the user interface.</param>
        protected override void OnExpand(AsyncStatus status)
        {
            try
            {

                status.Title = "In the process of connection to the Repository";
                // Manual completion keeps the expand pending until status.Complete is called; both
                // the success path and the catch call it, so any new exit path must call it too.
                status.EnableManualCompletion();

                ConnectionToLocalRepository diag = new ConnectionToLocalRepository();
                if (diag.ShowDialog() == DialogResult.OK)
                {
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                    // A null server or database from the dialog becomes an empty string, because
                    // the builder's setters do not accept null.
                    builder.DataSource = diag.Source ?? string.Empty;
                    builder.InitialCatalog = diag.Database ?? string.Empty;
                    // Windows authentication is used, so the connection string never carries a
                    // user name or password.
                    builder.IntegratedSecurity = true;

                    LocalRepositoryDataContext repository = new LocalRepositoryDataContext(builder.ConnectionString);

                    // DatabaseExists is checked before the context is stored, so an unreachable or
                    // missing database never reaches the snap-in.
                    if (!repository.DatabaseExists())
                        throw new Exception(string.Format("Database access failed on '{0}'. Please close the MMC.", repository.Connection.ConnectionString));

                    // Store the DataContext instance for later use.
                    (this.SnapIn as LocalRepositorySnapIn).Repository = repository;

                    // Dynamically create our node hierarchy.
                    this.Children.Add(new ContractModelNode());

                    // Let the user know we have finished expanding.
                    status.Complete("Done", true);
                }
                else
                {
                    // Cancelling the dialog is raised as an exception so that it goes through the
                    // same message box and failed completion as a connection error.
                    throw new Exception("The MMC has been aborted by user.");
                    
                }
            }
            catch (Exception ex)
            {

                // The inner exception's message is shown when there is one, because it usually
                // holds the underlying SQL error rather than a generic wrapper.
                MessageBox.Show((ex.InnerException == null) ? ex.Message : ex.InnerException.Message, "Loading Contract Model", MessageBoxButtons.OK, MessageBoxIcon.Error);
                status.Complete("Done", false);
            }
            // The base class method must be called.
            base.OnExpand(status);
        }
    }
}
