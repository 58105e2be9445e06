/*
 * Static helpers for SQL Server databases: probing a connection string, checking whether a
 * database looks like a store or a usable template, backing it up, dropping it, granting file
 * access and loading embedded table scripts. The query methods each open and close their own
 * SqlConnection from the string they are given, so no state is shared between calls. On failure
 * some validators return false and others rethrow, depending on the method. The scalar checks go
 * through the private ExecuteScalar pair, which turns a query error into an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace MELDADEX.Central.Admin.UiControllers
{
    public static class DatabaseHelper
    {
        /// <summary>
        /// Adds an allow rule to the file's existing ACL that gives the World SID full control; the
        /// file must exist or GetAccessControl throws.
        /// </summary>
        public static void AddFilePermission(string fileName)
        {
            FileSecurity fileSecurity = File.GetAccessControl(fileName);
            var identity = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            fileSecurity.AddAccessRule(new FileSystemAccessRule(identity, FileSystemRights.FullControl, AccessControlType.Allow));
            File.SetAccessControl(fileName, fileSecurity);
        }

        /// <summary>
        /// Backs up the database named by the connection string's InitialCatalog to a path as seen
        /// by the SQL Server machine. It returns ExecuteNonQuery's count rather than a success
        /// flag, and errors from opening or from the BACKUP statement propagate to the caller.
        /// </summary>
        public static int BackupDatabase(string connectionString, string saveFileLocation)
        {
            int result;

            SqlConnectionStringBuilder myBuilder = new SqlConnectionStringBuilder(connectionString);

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();

                System.Text.StringBuilder sb = new System.Text.StringBuilder(
                        "BACKUP DATABASE @DatabaseName\n"
                );
                sb.Append("TO  DISK = @SaveFileLocation" );

                SqlCommand cmd = new SqlCommand(sb.ToString(), con);
                cmd.Parameters.AddWithValue("@DatabaseName", myBuilder.InitialCatalog);
                // A null path is sent as an empty string because a parameter whose value is null
                // is not sent, and the command would fail for a missing parameter.
                cmd.Parameters.AddWithValue("@SaveFileLocation", (object)saveFileLocation ?? string.Empty);
                cmd.CommandTimeout = 0; //no time limit to completion
                result = cmd.ExecuteNonQuery();
                con.Close();

              
            }

            return result;
        }

        public static bool CheckConnection(string connectionString)
        {
           return CheckConnection(connectionString, null);
        }
        /// <summary>
        /// Only a null or empty tableName triggers a real probe through TestConnection; any other
        /// value reaches exists = true without contacting the server. SqlException and
        /// InvalidOperationException are rethrown, while any other exception is swallowed and
        /// yields false.
        /// </summary>
        public static bool CheckConnection(string connectionString, string tableName)
        {
            bool exists = false;
            try
            {
                if (string.IsNullOrEmpty(tableName))
                {
                    TestConnection(connectionString);
                }
                exists = true;
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            catch (InvalidOperationException ex)
            {
                throw ex;
            }
            catch
            {
            }

            return exists;
        }

        /// <summary>
        /// Runs queries against Configuration, Customer and Item in one batch. ExecuteNonQuery
        /// returns -1 for SELECT statements, and Convert.ToBoolean(-1) is true, so the result is
        /// true when all three tables can be read and false on any exception, including a failed
        /// connect.
        /// </summary>
        public static bool CheckDatabase(string connectionString)
        {
            bool exists = false;

            try
            {
                using (SqlConnection conn = new SqlConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = "SELECT * FROM Configuration;SELECT TOP 1 ID FROM Customer;SELECT TOP 1 ID FROM Item";

                        exists = Convert.ToBoolean(cmd.ExecuteNonQuery());
                    }
                }

                return exists;
            }
            catch
            {
                return exists;
            }
        }

        /// <summary>
        /// A database counts as a valid template only when it has no HQVersionHistory table. The
        /// bit comes back through ExecuteScalar as a bool whose text is "False" or "True", hence
        /// the lowercase comparison. A blank server or catalog, an empty result from a failed
        /// query, or any exception gives false.
        /// </summary>
        public static bool CheckIfDbIsValidStoreTemplate(string connStr)
        {
            bool isValid = true;
            try
            {
                if (string.IsNullOrEmpty(connStr)) return false;
                SqlConnectionStringBuilder myBuilder = new SqlConnectionStringBuilder(connStr);
                if (myBuilder.DataSource == "") return false;
                if (myBuilder.InitialCatalog == "") return false;

                string script = @"DECLARE @HasHQVer AS BIT 
                IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'HQVersionHistory')
                  SET @HasHQVer = 1 
                ELSE SET @HasHQVer = 0 
                SELECT @HasHQVer AS HasHQVersionHistory";
                var res = ExecuteScalar(script, connStr);
                isValid = (res != null && (res.Equals("0") || res.ToLower().Equals("false")));

            }
            catch
            {
                isValid = false;
            }

            return isValid;

        }

        /// <summary>
        /// Returns true only when the connection probe succeeds, none of the four excluded tables
        /// exist and all six mandatory tables do. For example, a database with Item, Transaction,
        /// Receipt, Register, Cashier and Customer and no excluded table gives six matches and
        /// true; adding HQConfiguration makes it false.
        /// </summary>
        public static bool CheckStoreDbConnection(string connectionString)
        {
            if (CheckConnection(connectionString))
            {
                string[] tableToExclude = new[] { "ItemDynamic", "HQRecordDelegedLog", "HQConfiguration", "CentralHolderUpstream" };
                string[] mandatoryTables = new[] { "Item", "Transaction", "Receipt", "Register", "Cashier", "Customer" };
                // The fixed names are quoted into one IN list, so all ten tables are looked up in
                // a single query.
                string query = @"SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES
                    WHERE TABLE_NAME IN(" + string.Join(",", tableToExclude.Concat(mandatoryTables).Select(x => "'" + x + "'")) + ")";
                using (var con = new SqlConnection(connectionString))
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand(query, con);
                    SqlDataReader rd = cmd.ExecuteReader();
                    List<string> existingTables = new List<string>();

                    while (rd.Read()) //store the existing table in the database locally
                    {
                        existingTables.Add(Convert.ToString(rd["TABLE_NAME"])); 
                    }
                    if (existingTables.Count == 0) return false;
                    if (existingTables.Intersect(tableToExclude).Count() > 0) return false;
                    // Intersect removes duplicates, so a table name found under several schemas
                    // still counts only once toward the six.
                    if (existingTables.Intersect(mandatoryTables).Count() == mandatoryTables.Count()) return true;
                }
            }

            return false;
            
        }

        public static void DeleteDatabase(string connectionString)
        {
            SqlConnectionStringBuilder myBuilder = new SqlConnectionStringBuilder(connectionString);
            var databaseName = myBuilder.InitialCatalog;
            myBuilder.InitialCatalog = "Master";
            using (var conn = new SqlConnection(myBuilder.ToString()))
            {
                conn.Open();
                var cmd = new SqlCommand(@"DECLARE @SQL nvarchar(max)

                    SELECT @SQL = COALESCE(@SQL, '') + 'Kill ' + Convert(varchar, SPId) + ';'
                    FROM MASTER..SysProcesses
                    WHERE DBId = DB_ID(@DatabaseName) AND SPId<> @@SPId

                    EXEC(@SQL)

                    SET @SQL = N'DROP DATABASE ' + QUOTENAME(@DatabaseName)
                    EXEC(@SQL)", conn);
                cmd.Parameters.AddWithValue("@DatabaseName", databaseName);
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the server's product version text; a failure to open or to query propagates to
        /// the caller.
        /// </summary>
        public static string TestConnection(string connectionString)
        {
            try
            {
                string ver = "";

                using (SqlConnection conn = new SqlConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = "SELECT SERVERPROPERTY('productversion')";

                        ver = Convert.ToString(cmd.ExecuteScalar());
                    }
                    conn.Close();
                    conn.Dispose();
                }

                return ver;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True only when the string names both a server and a database and SELECT 1 comes back as
        /// "1". A failed query yields "" from ExecuteScalar and so false, while a malformed string
        /// or a failed open throws.
        /// </summary>
        public static bool TestDBConnection(string connStr)
        {
            try
            {
                if (string.IsNullOrEmpty(connStr)) return false;
                SqlConnectionStringBuilder myBuilder = new SqlConnectionStringBuilder(connStr);
                if (myBuilder.DataSource == "") return false;
                if (myBuilder.InitialCatalog == "") return false;

                var res = ExecuteScalar("SELECT 1", connStr);
                return (res != null && res.Equals("1"));

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The scripts that make the tables a new store database needs beside its template's (the
        /// .sql files embedded from this assembly's Scripts folder), in name order. The caller
        /// runs them, and closes each stream.
        /// </summary>
        public static IEnumerable<Stream> GetCreateTableScripts()
        {
            // ToList opens every matching resource stream now, so all of them are open before the
            // caller reads the first. Ordinal sorting is case-sensitive, so at the same position
            // uppercase letters sort before lowercase ones.
            var assembly = typeof(DatabaseHelper).Assembly;
            return assembly.GetManifestResourceNames()
                .Where(name => name.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
                .OrderBy(name => name, StringComparer.Ordinal)
                .Select(assembly.GetManifestResourceStream)
                .ToList();
        }

        /// <summary>
        /// Owns the connection for this one query and disposes it afterwards.
        /// </summary>
        private static string ExecuteScalar(string sql, string conString)
        {
            using (SqlConnection conn = new SqlConnection(conString))
            {
                return ExecuteScalar(conn, sql);
            }
        }

        /// <summary>
        /// Opens the connection only if it is not already open and closes it only if this call
        /// opened it, so a connection the caller opened stays open. A query error, or a null result
        /// whose ToString throws, comes back as an empty string; a failure to open still throws.
        /// </summary>
        private static string ExecuteScalar(SqlConnection conn, string sql)
        {
            bool wasClosed = false;
            if (conn.State != System.Data.ConnectionState.Open)
            {
                wasClosed = true;
                conn.Open();
            }
            SqlCommand cmd = new SqlCommand(sql, conn);
            try
            {
                return cmd.ExecuteScalar().ToString();
            }
            catch
            {
                return "";
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open && wasClosed)
                    conn.Close();

            }
        }
    }
}
