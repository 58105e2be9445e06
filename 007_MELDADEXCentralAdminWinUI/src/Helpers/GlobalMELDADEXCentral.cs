using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using MELDADEX.Central.Admin.UiControllers.AdminUi;

namespace MELDADEX.Central.Admin.WinUI.Helpers
{
    /// <summary>
    /// The database the administrator is connected to, as the main window last set it, and the
    /// server queries the database screens share.
    /// </summary>
    public static class GlobalMELDADEXCentral
    {
        /// <summary>
        /// The connected database's connection string; empty while disconnected.
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        /// The connected database; null while disconnected.
        /// </summary>
        public static AdminConfigDatabase AdminConfigDatabase { get; set; }

        /// <summary>
        /// True when the database is a head office one: it holds HQConfiguration, the table the
        /// Central Manager's connection test reads. False too when it cannot be reached.
        /// </summary>
        public static bool IsCentralDatabase(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    var command = new SqlCommand("SELECT CASE WHEN OBJECT_ID(N'dbo.HQConfiguration') IS NULL THEN 0 ELSE 1 END", connection);
                    return System.Convert.ToInt32(command.ExecuteScalar()) == 1;
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }

        /// <summary>
        /// The names of the server's databases, in name order.
        /// </summary>
        public static List<string> GetAllDatabse(SqlConnection connection)
        {
            var names = new List<string>();
            using (var reader = new SqlCommand("SELECT name FROM sys.databases ORDER BY name", connection).ExecuteReader())
            {
                while (reader.Read()) names.Add(reader.GetString(0));
            }
            return names;
        }

        /// <summary>
        /// One row on the server: where its error log, data and log files are (MAsterDBPath is the
        /// folder new database files go in), whether it compares case, its precision, full-text
        /// and collation.
        /// </summary>
        public static DataSet MasterDBDetails(SqlConnection connection)
        {
            const string sql = @"SELECT CAST(SERVERPROPERTY('ErrorLogFileName') AS nvarchar(512)) AS ErrorLogPath,
    CAST(SERVERPROPERTY('InstanceDefaultDataPath') AS nvarchar(512)) AS RootDirectory,
    CASE WHEN N'a' = N'A' THEN 0 ELSE 1 END AS IsCaseSensitive,
    @@MAX_PRECISION AS MaxPrecision,
    FULLTEXTSERVICEPROPERTY('IsFullTextInstalled') AS IsFullTextInstalled,
    CAST(SERVERPROPERTY('InstanceDefaultLogPath') AS nvarchar(512)) AS MasterDBLogPath,
    CAST(SERVERPROPERTY('InstanceDefaultDataPath') AS nvarchar(512)) AS MAsterDBPath,
    CAST(SERVERPROPERTY('Collation') AS nvarchar(128)) AS Collation";
            var details = new DataSet();
            new SqlDataAdapter(new SqlCommand(sql, connection)).Fill(details);
            return details;
        }
    }
}
