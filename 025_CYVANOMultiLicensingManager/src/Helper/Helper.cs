/*
 * Static database helpers in two groups. The connection group opens its own SqlConnection from a
 * connection string to test reachability, list servers and databases, and check privileges through
 * a shared CommandApplication instance. The SQL group runs on an ISqlDatabaseScope supplied by the
 * caller. It builds query text with table names passed through SQLQuery.WrapTableName and values
 * sent as parameters, while field and filter names are inserted into the text as given.
 * GetNextNumber reads and then advances a counter in the RR_ number series table named by
 * GetSysTableName.
 */
using MELDADEX.APP.DB;

namespace CYVANO.MultiLicensingManager.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Windows.Forms;
    using Common;

    public static class Helper
    {
        /// <summary>
        /// Column returned as the record key by FindRecordKey's lookups.
        /// </summary>
        private const string PRIMARY_KEY = "ID";

        #region Connection

        public static bool CheckConnection(string connectionString)
        {
            return CheckConnection(connectionString, null);
        }

        /// <summary>
        /// Returns true when the test query runs. SqlException and InvalidOperationException
        /// propagate to the caller, and any other exception is swallowed, giving false. With a null
        /// or empty tableName only the server version is queried; otherwise one row is also read
        /// from that table.
        /// </summary>
        public static bool CheckConnection(string connectionString, string tableName)
        {
            bool result = false;

            try
            {
                if (String.IsNullOrEmpty(tableName))
                {
                    TestConnection(connectionString);
                }
                else
                {
                    TestConnection(connectionString, tableName);
                }

                result = true;
            }
            catch (SqlException sex)
            {
                // Rethrowns exception to be handled on caller
                throw sex;
            }
            catch (InvalidOperationException iex)
            {
                // Rethrowns exception to be handled on caller
                throw iex;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// A single instance shared by every ValidateRoleMember call; its commands are rebound to
        /// each call's connection.
        /// </summary>
        private static CommandApplication cmdApp = new CommandApplication();
        /// <summary>
        /// Opens its own connection, so failures from Open propagate. Returns false after showing a
        /// message naming the database user when that user is not db_owner (Item1 is 0).
        /// </summary>
        public static bool ValidateRoleMember(string _connectionString)
        {
            using (SqlConnection con = new SqlConnection(_connectionString))
            {
                con.Open();
                Tuple<int, string> rolemember = cmdApp.ValidateRoleMember(con);
                if (rolemember.Item1 == 0)
                {
                    MessageBox.Show("Insufficient database privileges for user '" + rolemember.Item2 + "', ensure required privileges to user.");
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// True only when Configuration, Customer and Item can be queried and none of the tables
        /// ITEMDYNAMIC, HQRECORDDELETEDLOG or Worksheet exists. A failure before the first batch
        /// completes returns false.
        /// </summary>
        public static bool CheckDatabase(string connectionString)
        {
            bool result = false;

            try
            {
                using (SqlConnection cn = new SqlConnection())
                {
                    cn.ConnectionString = connectionString;
                    cn.Open();

                    using (SqlCommand cm = new SqlCommand())
                    {
                        cm.Connection = cn;
                        cm.CommandType = CommandType.Text;
                        cm.CommandText = "SELECT * FROM Configuration;SELECT TOP 1 ID FROM Customer;SELECT TOP 1 ID FROM Item";
                        // ExecuteNonQuery returns -1 for SELECT statements, so a successful batch
                        // sets result to true; a missing table throws instead and the catch
                        // returns false.
                        result = Convert.ToBoolean(cm.ExecuteNonQuery());

                        cm.CommandText = "SELECT count(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME\r\n                            IN('ITEMDYNAMIC', 'HQRECORDDELETEDLOG','Worksheet')";
                        // Overwrites the earlier result. It is true only when the count is 0, i.e.
                        // none of the three listed tables is present.
                        result = Convert.ToInt32(cm.ExecuteScalar()) == 0;
                    }
                }
                return result;
            }
            catch
            {
                // Returns whatever result held when the exception was thrown: false if the first
                // batch failed, but true if only the count query failed.
                return result;
            }
        }

        /// <summary>
        /// Test database connectivity with the specified connection string.
        /// </summary>
        /// <param name="connectionString">The connection to be tested.</param>
        public static string TestConnection(string connectionString)
        {
            try
            {
                string retVal = "";

                using (SqlConnection cn = new SqlConnection())
                {
                    cn.ConnectionString = connectionString;
                    cn.Open();

                    using (SqlCommand cm = new SqlCommand())
                    {
                        cm.Connection = cn;
                        cm.CommandType = CommandType.Text;
                        cm.CommandText = "SELECT SERVERPROPERTY('productversion')";
                        // Returns the server product version as text; Convert.ToString turns a
                        // null scalar into an empty string.
                        retVal = Convert.ToString(cm.ExecuteScalar());
                    }

                    cn.Close();
                    cn.Dispose();
                }

                return retVal;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null or empty tableName. Otherwise it opens a
        /// connection and reads the first row, so a missing table or a failed login surfaces as a
        /// SqlException. CheckConnection only calls this overload when a table name is given.
        /// </summary>
        public static void TestConnection(string connectionString, string tableName)
        {
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName");
            }

            using (SqlConnection cn = new SqlConnection())
            {
                cn.ConnectionString = connectionString;
                cn.Open();

                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.CommandType = CommandType.Text;
                    // ExecuteNonQuery still makes the server resolve and read the table, and it
                    // discards the row.
                    cm.CommandText = "Select TOP 1 * From " + SQLQuery.WrapTableName(tableName);
                    cm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Looks the name up as a user table in sysobjects. The wrapped name is placed inside an
        /// N'' literal for object_id, and any returned row means the table exists.
        /// </summary>
        public static bool TableExists(ISqlDatabaseScope scope, string tableName)
        {
            string sql = String.Format("Select ID from sysobjects where id = object_id(N'{0}') " +
                "and OBJECTPROPERTY(id, N'IsUserTable') = 1", SQLQuery.WrapTableName(tableName));
            return (scope.ExecuteScalar(CommandType.Text, sql) != null);
        }

        /// <summary>
        /// Lists SQL Server instances that answer the network enumeration. Column 0 is the server
        /// name and column 1 the instance name.
        /// </summary>
        public static List<string> Servers()
        {
            List<string> serverList = new List<string>();

            DataTable servers = System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources();
            foreach (DataRow row in servers.Rows)
            {
                // A default instance has an empty instance name and is listed by server name
                // alone; a named one becomes server\instance, e.g. DB1 and SQLEXPRESS give
                // "DB1\SQLEXPRESS".
                if (row[1].ToString() == String.Empty)
                {
                    serverList.Add(row[0].ToString());
                }
                else
                {
                    serverList.Add(row[0].ToString() + "\\" + row[1].ToString());
                }
            }

            return serverList;
        }

        /// <summary>
        /// Opens its own connection and reads the database_name column of the "Databases" schema
        /// collection.
        /// </summary>
        public static List<string> Databases(string connectionString)
        {
            List<string> databases = new List<string>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();

                DataTable dbtable = con.GetSchema("Databases");
                foreach (DataRow row in dbtable.Rows)
                {
                    databases.Add(row["database_name"].ToString());
                }
            }

            return databases;
        }

        #endregion

        #region SQL

        /// <summary>
        /// Checks if a value exists in a datable table
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="tableField">The field to be checked.</param>
        /// <param name="Code">The value to be matched.</param>
        /// <param name="ID">The ID field which is to be excluded.</param>
        /// <returns>True if the value is not used, otherwise false.</returns>
        public static bool CheckUniqueCode(ISqlDatabaseScope scope, string tableName, string tableField, string Code, int ID, SqlParamValue[] filters)
        {
            System.Data.SqlClient.SqlCommand cmd = scope.Database.GetSqlStringCommand();
            scope.Database.AddParameter(cmd, "@Code", Code);
            scope.Database.AddParameter(cmd, "@ID", ID);

            StringBuilder sb = new StringBuilder();
            // Excluding @ID lets a record being edited keep its own value, e.g. checking Code "A1"
            // for ID 5 ignores row 5. The field name goes into the text unwrapped.
            sb.AppendFormat("SELECT TOP 1 ID FROM {0} WHERE ({1} = @Code) AND (ID <> @ID) ", SQLQuery.WrapTableName(tableName), tableField);

            if (filters != null)
            {
                foreach (SqlParamValue param in filters)
                {
                    // Each filter adds an equality on a column and a parameter that share the
                    // filter's name, e.g. Name StoreID gives "AND (StoreID = @StoreID)".
                    sb.AppendFormat("AND ({0} = @{0}) ", param.Name);
                    scope.Database.AddParameter(cmd, param);
                }
            }

            cmd.CommandText = sb.ToString();

            // A null scalar means no other row has the value, so the code counts as unique.
            return (scope.ExecuteScalar(cmd) == null);
        }

        /// <summary>
        /// Checks if a record in a table refers to the specified ID
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="filters">Additional field values that must match.</param>
        /// <param name="ID">The ID value to be matched.</param>
        /// <param name="fields">The fields that may refer to the ID.</param>
        /// <returns>True if no record refers to the ID, otherwise false.</returns>
        public static bool CheckTableRelation(ISqlDatabaseScope scope, string tableName, SqlParamValue[] filters, int ID, params string[] fields)
        {
            // With no fields to compare there is nothing that can refer to the ID, so it reports
            // no relation.
            if (fields == null || fields.Length == 0)
            {
                return true;
            }

            System.Data.SqlClient.SqlCommand cmd = scope.Database.GetSqlStringCommand();
            scope.Database.AddParameter(cmd, "@ID", ID);

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT TOP 1 * FROM {0} WHERE (", SQLQuery.WrapTableName(tableName));
            // Joins the fields with OR, e.g. CustomerID and BillToID give "WHERE ([CustomerID] =
            // @ID OR [BillToID] = @ID)". The closing parenthesis below keeps later filters ANDed
            // with the whole OR group.
            for (int i = 0; i < fields.Length; i++)
            {
                if (i != 0)
                {
                    sb.Append(" OR ");
                }
                sb.AppendFormat("[{0}] = @ID", fields[i]);
            }
            sb.Append(")");

            if (filters != null)
            {
                foreach (SqlParamValue param in filters)
                {
                    sb.AppendFormat(" AND ({0} = @{0})", param.Name);
                    scope.Database.AddParameter(cmd, param);
                }
            }

            cmd.CommandText = sb.ToString();

            // Any returned row means some record still refers to the ID, so the result is false.
            using (SqlDataReader reader = scope.ExecuteReader(cmd))
            {
                if (reader.HasRows)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when at least one row matches every filter. The first filter adds WHERE and the
        /// rest add AND; with null or no filters the query is unfiltered, so the result is true
        /// whenever the table has any row.
        /// </summary>
        public static bool CheckRecordExists(ISqlDatabaseScope scope, string tableName, SqlParamValue[] filters)
        {
            var cmd = scope.Database.GetSqlStringCommand();

            int i = 0;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT TOP 1 * FROM {0} ", SQLQuery.WrapTableName(tableName));

            if (filters != null)
            {
                foreach (SqlParamValue param in filters)
                {
                    if (i == 0)
                    {
                        sb.Append("WHERE ");
                    }
                    else
                    {
                        sb.Append("AND ");
                    }

                    sb.AppendFormat("({0} = @{0}) ", param.Name);
                    scope.Database.AddParameter(cmd, param);

                    i++;
                }
            }

            cmd.CommandText = sb.ToString();

            using (SqlDataReader reader = scope.ExecuteReader(cmd))
            {
                if (reader.HasRows)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the ID of a matching row, or 0 when nothing matches, when a loose match is
        /// ambiguous, or when no fields are given.
        /// </summary>
        public static int FindRecordKey(ISqlDatabaseScope scope, string tableName, string value, bool exact, params string[] fields)
        {
            if (fields == null || fields.Length == 0)
            {
                return 0;
            }

            int retVal = 0;

            // An exact search uses only the first field; other fields are ignored.
            if (exact)
            {
                retVal = FindRecordKeyExact(scope, tableName, PRIMARY_KEY, value, fields[0]);
            }
            else
            {
                // A loose search tries each field in order and stops at the first one that yields
                // a single match.
                for (int i = 0; i < fields.Length && retVal == 0; i++)
                {
                    retVal = FindRecordKeyLoose(scope, tableName, PRIMARY_KEY, value, fields[i]);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Find a key value from a specific table.
        /// </summary>
        /// <param name="tableName">The name of the table to search for primary key.</param>
        /// <param name="key">The primary key identifier.</param>
        /// <param name="value">The value to search for.</param>
        /// <param name="field">The field where the value should be found.</param>
        /// <returns>The new record key.</returns>
        public static int FindRecordKeyExact(ISqlDatabaseScope scope, string tableName, string key, string value, string field)
        {
            // A null or empty value returns 0 without querying.
            if (String.IsNullOrEmpty(value))
            {
                return 0;
            }

            SqlCommand cmd = scope.Database.GetSqlStringCommand();
            cmd.CommandText = String.Format("SELECT TOP 1 {2} FROM {0} WHERE ({1} = @Val)", SQLQuery.WrapTableName(tableName), field, key);
            scope.Database.AddParameter(cmd, "@Val", value);

            object result = scope.ExecuteScalar(cmd);

            // Gives the key of the first matching row, or 0 when no row matches.
            return (result != null) ? Convert.ToInt32(result) : 0;
        }

        /// <summary>
        /// Find a key value from a specific table.
        /// </summary>
        /// <param name="tableName">The name of the table to search for primary key.</param>
        /// <param name="key">The primary key identifier.</param>
        /// <param name="value">The value to search for.</param>
        /// <param name="field">The field where the value should be found.</param>
        /// <returns>The new record key.</returns>
        public static int FindRecordKeyLoose(ISqlDatabaseScope scope, string tableName, string key, string value, string field)
        {
            if (String.IsNullOrEmpty(value))
            {
                return 0;
            }

            SqlCommand cmd = scope.Database.GetSqlStringCommand();
            // TOP 2 is enough to tell one match from several.
            cmd.CommandText = String.Format("SELECT TOP 2 {2} FROM {0} WHERE ({1} LIKE @Val)", SQLQuery.WrapTableName(tableName), field, key);
            // The trailing % makes this a prefix match, e.g. "AB" matches "ABC" and "ABD".
            scope.Database.AddParameter(cmd, "@Val", value + "%");

            int retVal = 0;
            bool found = false;

            using (SqlDataReader reader = scope.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // A second row resets the key to 0: a single row with ID 7 gives 7, but rows 7
                    // and 9 give 0.
                    if (found)
                    {
                        // retrn 0 as more than one result was found
                        retVal = 0;
                    }
                    else
                    {
                        // else store the found ID
                        retVal = reader.GetInt32(0);
                    }
                    found = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets the next number in number series.
        /// </summary>
        /// <param name="scope">The database scope.</param>
        /// <param name="ID">The ID of the number series.</param>
        /// <returns>The selected number series value.</returns>
        public static string GetNextNumber(ISqlDatabaseScope scope, int ID)
        {
            // Resolves to RR_NumberSeries.
            string tableName = GetSysTableName(scope, "NumberSeries");
            string retVal = null;
            int num = 0;

            // ID 0 returns null without querying.
            if (ID != 0)
            {
                // Only active series are read. The SERIALIZABLE hint keeps the read range locked
                // until the enclosing transaction ends, so when the scope runs a transaction, the
                // read and the UPDATE below act as one step.
                SqlCommand cmd = scope.Database.GetSqlStringCommand("SELECT Prefix, NoOfDigit, LastUsed FROM " + tableName + " WITH (SERIALIZABLE) WHERE (ID = @ID) AND (Inactive = 0)");
                scope.Database.AddParameter(cmd, "@ID", ID);

                using (SqlDataReader reader = scope.ExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        string prefix = reader.GetString(0);
                        // NoOfDigit is read as a byte, so the column must hold a tinyint.
                        int digits = reader.GetByte(1);
                        num = reader.GetInt32(2) + 1;
                        // The number is zero-padded to NoOfDigit places after the trimmed prefix,
                        // e.g. prefix "INV ", 5 digits and LastUsed 41 give "INV00042". A longer
                        // number is not cut, so 123 with 2 digits gives "123".
                        retVal = prefix.Trim() + num.ToString(new string(Convert.ToChar("0"), digits));
                    }
                }

                // LastUsed is stored only when an active series was found; otherwise null is
                // returned and nothing is written.
                if (retVal != null)
                {
                    cmd = scope.Database.GetSqlStringCommand("UPDATE " + tableName + " SET LastUsed = @LU WHERE (ID = @ID)");
                    scope.Database.AddParameter(cmd, "@ID", ID);
                    scope.Database.AddParameter(cmd, "@LU", num);
                    scope.ExecuteNonQuery(cmd);
                }
            }

            return retVal;
        }

        #region Create Temp Table

        public static void CreateTempTable(ISqlDatabaseScope scope, string tableName)
        {
            CreateTempTable(scope, tableName, "ID int NOT NULL");
        }

        /// <summary>
        /// Temp tables belong to the session, so the table exists only on the scope's connection.
        /// Calling this again empties an existing table instead of failing. tableName and columns
        /// are inserted into the SQL as given.
        /// </summary>
        public static void CreateTempTable(ISqlDatabaseScope scope, string tableName, string columns)
        {
            // Example: tableName "Sel" with the default columns gives "CREATE TABLE #Sel (ID int
            // NOT NULL)", or "TRUNCATE TABLE #Sel" when it already exists.
            string sql = string.Format("IF object_id('tempdb..#{0}') IS NOT NULL TRUNCATE TABLE #{0} ELSE " +
                               "CREATE TABLE #{0} ({1})",
                               tableName, columns);

            scope.ExecuteNonQuery(CommandType.Text, sql);
        }

        #endregion

        /// <summary>
        /// Drops the session temp table only when it exists, so it can be called whether or not
        /// CreateTempTable ran.
        /// </summary>
        public static void DropTempTable(ISqlDatabaseScope scope, string tableName)
        {
            string sql = string.Format("IF object_id('tempdb..#{0}') IS NOT NULL DROP TABLE #{0}", tableName);

            scope.ExecuteNonQuery(CommandType.Text, sql);
        }

        #endregion

        #region Other

        /// <summary>
        /// The scope is not used; the name is the table prefixed with RR_, e.g. "NumberSeries"
        /// gives "RR_NumberSeries".
        /// </summary>
        public static string GetSysTableName(ISqlDatabaseScope scope, string table)
        {
            return "RR_" + table;
        }

        #endregion

    }
}
