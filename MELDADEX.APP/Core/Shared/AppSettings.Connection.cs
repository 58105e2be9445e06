using System.Data.SqlClient;
using MELDADEX.APP.Core.Shared.Contracts;

namespace MELDADEX.APP.Core.Shared
{
    public partial class AppSettings
    {
        /// <summary>
        /// Sets the application's database to the one of the connection string. A store database
        /// whose extended configuration (CONFIGURATIONEXT) is in central mode is reached through the
        /// central service (RMSService); any other is a plain SQL Server database.
        /// </summary>
        public AppSettings(string connectionString)
        {
            Database = new DatabaseSettings { ConnectionString = connectionString, DatabaseType = DatabaseType.SQLServer };
            try
            {
                using (var connection = new SqlConnection(connectionString))
                using (var command = new SqlCommand("SELECT TOP 1 XmlData.value('(Configuration/CentralMode)[1]', 'nvarchar(10)') FROM CONFIGURATIONEXT", connection))
                {
                    connection.Open();
                    if (command.ExecuteScalar() as string == "1") Database.DatabaseType = DatabaseType.RMSService;
                }
            }
            catch (SqlException)
            {
                // No extended configuration: not in central mode.
            }
        }
    }
}
