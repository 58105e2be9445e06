using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// A SQL Server database the application works on: its connection string, a name and
    /// feature flags the admin screens carry along, and scopes that run commands on it.
    /// </summary>
    public class SqlDatabase
    {
        private readonly string _connectionString;
        private SqlDatabaseScope _default;

        public SqlDatabase(string connectionString)
            : this(connectionString, null, 0)
        {
        }

        public SqlDatabase(string connectionString, string name, int features)
        {
            _connectionString = connectionString;
            Name = name ?? new SqlConnectionStringBuilder(connectionString).InitialCatalog;
            Features = features;
        }

        public string ConnectionString
        {
            get { return _connectionString; }
        }

        public string Name { get; }

        public int Features { get; }

        /// <summary>
        /// SQL Server 2005 or later: the only servers the application supports, so always true.
        /// </summary>
        public bool SQL2005
        {
            get { return true; }
        }

        /// <summary>
        /// A scope without a transaction, each command on a connection of its own.
        /// </summary>
        public SqlDatabaseScope DefaultScope
        {
            get
            {
                if (_default == null) _default = new SqlDatabaseScope(this, SqlDatabaseScopeType.Default, false);
                return _default;
            }
        }

        /// <summary>
        /// A private scope on one open connection; with a transaction when asked, which Commit
        /// commits and disposing without Commit rolls back.
        /// </summary>
        public SqlDatabaseScope CreateScope(bool withoutTransaction)
        {
            return new SqlDatabaseScope(this, SqlDatabaseScopeType.Private, !withoutTransaction);
        }

        public SqlConnection CreateConnection()
        {
            return new SqlConnection(_connectionString);
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return DefaultScope.ExecuteNonQuery(commandType, commandText);
        }
    }
}
