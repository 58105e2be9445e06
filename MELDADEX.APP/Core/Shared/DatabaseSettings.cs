using System.Data.SqlClient;
using MELDADEX.APP.Core.Shared.Contracts;

namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// The database the running application works on: its kind and connection string.
    /// </summary>
    public class DatabaseSettings
    {
        public DatabaseType DatabaseType { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>The server the connection string names.</summary>
        public string Server => new SqlConnectionStringBuilder(ConnectionString).DataSource;

        /// <summary>The database the connection string names.</summary>
        public string Name => new SqlConnectionStringBuilder(ConnectionString).InitialCatalog;
    }
}
