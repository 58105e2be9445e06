using System.Data.SqlClient;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Windows;

namespace SelneRia.Loyalty.Common.Controllers
{
    /// <summary>
    /// A class that represents a manager controller
    /// </summary>
    public abstract class LoyaltyManagerControllerBase : ManagerControllerBase
    {
        /// <summary>
        /// Register the components.
        /// </summary>
        protected override void RegisterComponents()
        {
            // The logger and transaction model are registered after the base components.
            base.RegisterComponents();
            RegisterComponent<ILogger>(new TraceLogger("SelneRia.Loyalty.log"));
            RegisterComponent(new LoyaltyTransactionModel());
        }

        /// <summary>
        /// Called when [initialize].
        /// </summary>
        protected override void OnInitialize()
        {
            // Check database connection
            if (!CheckConnection())
            {
                // Inform user that the application is about to shutdown
                MessageBox.Show(Strings.Manager_DataUnavailable_Message);

                // Shutdown the application with unavailable data exit code
                Application.Current.Shutdown(1);
            }

            // Shutdown only schedules the exit, so this base call still runs after a failed check.
            base.OnInitialize();
        }

        /// <summary>
        /// Checks the connection.
        /// </summary>
        /// <returns>True is succeeded or False otherwise</returns>
        private bool CheckConnection()
        {
            // Checks run cheapest first. Any exception, such as a malformed connection string,
            // counts as unavailable.
            var connectionString = ModelHelper.ConnectionString;
            try
            {
                // Check if the connection string is populated
                if (string.IsNullOrEmpty(connectionString)) return false;

                // Create the sql connection string builder
                var strBuilder = new SqlConnectionStringBuilder(connectionString);

                // Check if the data source is populated
                if (string.IsNullOrWhiteSpace(strBuilder.DataSource)) return false;

                // Check if the initial catalog is populated
                if (string.IsNullOrWhiteSpace(strBuilder.InitialCatalog)) return false;

                // Test connection
                using (var con = new SqlConnection(connectionString))
                {
                    // Opening the connection and running SELECT 1 proves the server answers
                    // queries, not only that the settings are filled in.
                    con.Open();
                    using (var command = new SqlCommand("SELECT 1", con))
                    {
                        var result = command.ExecuteScalar().ToString();
                        return result != null && result.Equals("1");
                    }
                }
            }
            catch
            {
                // Consider connection unavailable if it fails
                return false;
            }
        }
    }
}
