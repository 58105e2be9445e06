using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Checks on SQL Server the admin screens run before they use a database: the servers and
    /// databases to pick from, whether a connection works, whether the database is one the
    /// application can use, and whether the login may change it.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The SQL Server instances the network announces ("server\instance").
        /// </summary>
        public static List<string> Servers()
        {
            var list = new List<string>();
            try
            {
                DataTable table = SqlDataSourceEnumerator.Instance.GetDataSources();
                foreach (DataRow row in table.Rows)
                {
                    string server = Convert.ToString(row["ServerName"]);
                    string instance = Convert.ToString(row["InstanceName"]);
                    list.Add(string.IsNullOrEmpty(instance) ? server : server + "\\" + instance);
                }
            }
            catch (Exception ex) when (ex is NotImplementedException || ex is NotSupportedException || ex is InvalidOperationException)
            {
                // No server browsing on this platform: the list stays empty and the name is typed.
            }
            return list;
        }

        /// <summary>
        /// The user databases of the server the connection string names.
        /// </summary>
        public static List<string> Databases(string connectionString)
        {
            var builder = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "master" };
            var list = new List<string>();
            using (var cnn = new SqlConnection(builder.ConnectionString))
            {
                cnn.Open();
                using (SqlDataReader r = new SqlCommand("SELECT name FROM sys.databases WHERE name NOT IN ('master', 'tempdb', 'model', 'msdb') ORDER BY name", cnn).ExecuteReader())
                {
                    while (r.Read()) list.Add(r.GetString(0));
                }
            }
            return list;
        }

        /// <summary>
        /// Opens and closes a connection; throws what the server answered when it fails.
        /// </summary>
        public static void TestConnection(string connectionString)
        {
            using (var cnn = new SqlConnection(connectionString))
            {
                cnn.Open();
            }
        }

        public static bool CheckConnection(string connectionString)
        {
            try
            {
                TestConnection(connectionString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether the database is one of the application's: one that holds its version record
        /// (RR_APPLICATION) or is still empty.
        /// </summary>
        public static bool CheckDatabase(string connectionString)
        {
            var database = new SqlDatabase(connectionString);
            SqlDatabaseScope scope = database.DefaultScope;
            if (TableExists(scope, "RR_APPLICATION")) return true;
            return Convert.ToInt32(scope.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES")) == 0;
        }

        /// <summary>
        /// Whether the login owns the database (db_owner) or administers the server (sysadmin).
        /// </summary>
        public static bool ValidateRoleMember(string connectionString)
        {
            using (var cnn = new SqlConnection(connectionString))
            {
                cnn.Open();
                object result = new SqlCommand("SELECT CASE WHEN IS_MEMBER('db_owner') = 1 OR IS_SRVROLEMEMBER('sysadmin') = 1 THEN 1 ELSE 0 END", cnn).ExecuteScalar();
                return Convert.ToInt32(result) == 1;
            }
        }

        public static bool TableExists(SqlDatabaseScope scope, string table)
        {
            var cmd = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @table");
            cmd.Parameters.AddWithValue("@table", table);
            return Convert.ToInt32(scope.ExecuteScalar(cmd)) > 0;
        }
    }
}
