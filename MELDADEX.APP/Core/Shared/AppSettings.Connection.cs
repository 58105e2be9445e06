using MELDADEX.APP.Core.Shared.Contracts;

namespace MELDADEX.APP.Core.Shared
{
    public partial class AppSettings
    {
        /// <summary>
        /// Sets the application's database to the SQL Server database of the connection string.
        /// </summary>
        public AppSettings(string connectionString)
        {
            Database = new DatabaseSettings { ConnectionString = connectionString, DatabaseType = DatabaseType.MSSQLDatabase };
        }
    }
}
