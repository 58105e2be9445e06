/*
 * Static helpers that run T-SQL against SQL Server through ADO.NET: scalar, non-query and table
 * queries, connection and version checks, create, drop, clean and existence checks for databases,
 * tables, views and procedures, GO-separated batches, and builders for UPDATE and search WHERE
 * text. Most methods open their own connection from a string. Overloads taking a SqlConnection
 * usually close and reopen it, then close it at the end. Failures mostly come back as false, "" or
 * null, logged through Logger.WriteException or reported through Utils.ErrorMessage. Catalog
 * queries pick sys.* views or dbo.sysobjects by server major version.
 */
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class DbHelper
    {
        /// <summary>
        /// Public and mutable. Only ExecuteNonQuery(SqlConnection, ...) and
        /// ExecuteNonQueryAndKeepConnection read it, so a change here affects every later command
        /// they build; the other helpers keep the default command timeout.
        /// </summary>
        public static int SQLCOMMAND_TIMEOUT = 10 * 60 * 1000;//Time out 10 phút
        public static int GetTimeoutFromConnectionString(string connectionString)
        {
            // The builder parses the string and throws on a malformed one. When the string has no
            // Connect Timeout key, the builder's default of 15 seconds is returned.
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(connectionString);
            return b.ConnectTimeout;
        }

        /// <summary>
        /// Executes the scalar.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="sql">The SQL.</param>
        /// <returns></returns>
        public static string ExecuteScalar(string connectionString, string sql)
        {
            // The connection is opened before the try, so a failure to connect throws to the
            // caller; only errors from running the query become "".
            SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();
            SqlCommand command = new SqlCommand(sql, conn);
            try
            {
                Object returnObject = command.ExecuteScalar();
                // No rows makes ExecuteScalar return null, and ToString then throws, which the
                // catch turns into "". A NULL first column returns DBNull, whose ToString is
                // already "". For example, MAX over an empty table gives "" either way.
                return returnObject.ToString();
            }
            catch
            {
                return "";
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Executes the scalar on an existing connection. The connection is closed only if it was opened here.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="sql">The SQL.</param>
        /// <returns></returns>
        public static string ExecuteScalar(SqlConnection conn, string sql)
        {
            // Records whether this call opened the connection, so that the finally block leaves a
            // connection the caller had already opened untouched.
            bool openedHere = false;
            if (conn.State != ConnectionState.Open)
            {
                openedHere = true;
                conn.Open();
            }
            SqlCommand command = new SqlCommand(sql, conn);
            try
            {
                Object returnObject = command.ExecuteScalar();
                // The null and DBNull results behave as in the string overload: both end up as "".
                return returnObject.ToString();
            }
            catch
            {
                return "";
            }
            finally
            {
                if (conn.State == ConnectionState.Open && openedHere)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Excecutes the non query.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="commandText">The command text.</param>
        /// <returns></returns>
        public static bool ExecuteNonQuery(SqlConnection conn, string commandText)
        {
            try
            {
                // An open connection is closed and reopened, so session state set earlier on the
                // caller's connection, such as temp tables or SET options, is not carried into
                // this command. The finally block closes the connection even when it was open on
                // entry.
                if (conn.State == ConnectionState.Open)
                    conn.Close();                

                conn.Open();
                SqlCommand command = new SqlCommand(commandText, conn);
                // This overload alone of the two ExecuteNonQuery versions applies
                // SQLCOMMAND_TIMEOUT; the string overload keeps the command's default timeout.
                command.CommandTimeout = SQLCOMMAND_TIMEOUT;
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
                return false;
            }
            finally
            {
                //Always close the connection when finish
                conn.Close();
            }
        }

        /// <summary>
        /// Excecutes the non query.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="sql">The SQL.</param>
        /// <returns></returns>
        public static bool ExecuteNonQuery(string connectionString, string sql)
        {
            // Errors are logged and returned as false, so callers such as SetIdentity, CreateDB,
            // TBL_Create and CopyDataTable see only success or failure. The using block disposes
            // the connection after the finally block closes it.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    SqlCommand command = new SqlCommand(sql, conn);
                    command.ExecuteNonQuery();
                    return true;
                }
                catch (Exception e)
                {
                    Logger.WriteException(e);
                    return false;
                }
                finally
                {
                    if (conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }
            }
        }

        public static DataTable Execute(string connectionString, string sql)
        {
            DataTable dt = new DataTable();
            // SqlDataAdapter opens and closes the connection itself. Unlike most helpers here,
            // errors are not caught and reach the caller.
            using (SqlDataAdapter adap = new SqlDataAdapter(sql, connectionString))
            {
                adap.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// Lấy MAX value từ 1 bảng CSDL
        /// </summary>
        /// <param name="columnName">Tên cột cần lấy. Ví dụ: id</param>
        /// <param name="tableName">Tên bảng. Ví dụ: tblStocks</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns></returns>
        public static string SelectMaxValue(string columnName, string tableName, string connectionString)
        {
            // Column and table names are inserted as written, so bracketed or schema-qualified
            // names pass straight through. An empty table, a query error or a connect error all
            // end as "", which becomes "0". For example, "id" and "tblStocks" build select max(id)
            // from tblStocks.
            string sql = string.Format("select max({0}) from {1}", columnName, tableName);
            string result = ExecuteScalar(connectionString, sql);
            if (string.IsNullOrWhiteSpace(result)) result = "0";
            return result;
        }

        public static string SelectIdentityCurrent(string tableName, string connectionString)
        {
            // IDENT_CURRENT gives NULL for an unknown object or a table without an identity
            // column, which ExecuteScalar turns into "" and this method into "0".
            string sql = string.Format("SELECT IDENT_CURRENT('{0}')", tableName);
            string result = ExecuteScalar(connectionString, sql);
            if (string.IsNullOrWhiteSpace(result)) result = "0";
            return result;
        }

        public static bool SetIdentity(string tableName, string connectionString, bool on)
        {
            // IDENTITY_INSERT is a session setting. ExecuteNonQuery(string, ...) opens and
            // disposes its own connection, so the ON or OFF setting does not reach commands run
            // later on other connections.
            string sql = string.Format("SET IDENTITY_INSERT {0} {1}", tableName, (on) ? "ON" : "OFF");
            return ExecuteNonQuery(connectionString, sql);
        }

        #region Kiem Tra

        /// <summary>
        /// Kiem tra ket noi CSDL
        /// </summary>
        /// <param name="connectionStr">The connection string.</param>
        /// <returns></returns>
        public static bool TestDBConnection(string connectionStr)
        {
            try
            {
                if (string.IsNullOrEmpty(connectionStr))
                    return false;
                // Building the builder only checks the syntax: a malformed string throws and
                // becomes false. The connect failure from ExecuteScalar also lands in the catch,
                // and the query must then return exactly "1".
                new SqlConnectionStringBuilder(connectionStr);
                var result = ExecuteScalar(connectionStr, "SELECT 1");
                return result != null && result.Equals("1");
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the server version.
        /// </summary>
        /// <param name="serverVersionString">The server version string.</param>
        /// <returns></returns>
        public static int GetServerMajorVersion(string serverVersionString)
        {
            try
            {
                // Converts the first two characters of the version string. "10.50.1600" gives 10.
                // A one-digit major such as "8.00.194" gives "8.", which fails to convert, so the
                // catch returns 0; null or shorter strings also give 0.
                return Convert.ToInt32(serverVersionString.Substring(0, 2));
            }
            catch
            {
                return 0;
            }
        }

        public static bool CheckSqlVersion2K5OrHigher(string connectionString)
        {
            using (var sqlConn = new SqlConnection(connectionString))
            {
                try
                {
                    sqlConn.Open();
                    // True only for a two-digit major above 8. Any open or parse failure gives
                    // false, because GetServerMajorVersion returns 0 or Open throws into the
                    // catch.
                    return GetServerMajorVersion(sqlConn.ServerVersion) > 8;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    if (sqlConn.State == ConnectionState.Open)
                    {
                        sqlConn.Close();
                    }
                }
            }
        }
        #endregion Kiem Tra

        public static string CheckObjectName(string oName)
        {
            // Removes every exact, case-sensitive "[dbo]." so that "[dbo].Orders" becomes "Orders"
            // before callers wrap it as [dbo].[Orders]. Null input throws.
            return oName.Replace("[dbo].", "");
        }

        #region Thao tac voi Database

        public static bool CreateDB(SqlConnectionStringBuilder target)
        {
            // The statement runs on RHSettingsBase.ConnectionString; target supplies only the
            // database name, which is inserted as written.
            string createDBSQL = string.Format("CREATE DATABASE {0} ", target.InitialCatalog);
            return DbHelper.ExecuteNonQuery(RHSettingsBase.ConnectionString, createDBSQL);
        }

        public static bool DB_Delete(string dbName, SqlConnectionStringBuilder target)
        {
            // Runs on RHSettingsBase.ConnectionString with dbName inserted as written; the result
            // is that of ExecuteNonQuery.
            string sql = string.Format("DROP DATABASE {0}", dbName);
            return ExecuteNonQuery(RHSettingsBase.ConnectionString, sql);
        }

        #endregion

        #region Table

        /// <summary>
        /// Tạo 1 bảng CSDL mới
        /// </summary>
        /// <param name="create_code">Lệnh tạo bảng</param>
        /// <param name="tblName">Tên bảng</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns></returns>
        public static bool TBL_Create(string create_code, string tblName, string connectionString)
        {
            tblName = CheckObjectName(tblName);
            // Format item 1 is the name, item 0 a newline and item 2 create_code, so create_code
            // must start with the column list. For example, "[dbo].Orders" and "(Id int)" give
            // "CREATE TABLE [dbo].Orders", a line break, then "(Id int)".
            string create_table_string = string.Format("CREATE TABLE [dbo].{1}{0}{2}", Environment.NewLine, tblName, create_code);
            return ExecuteNonQuery(connectionString, create_table_string);
        }

        /// <summary>
        /// Xoa bang
        /// </summary>
        /// <param name="tblName">Ten bang</param>
        /// <param name="connectionString">The connection string.</param>
        public static bool TBL_Delete(string tblName, string connectionString)
        {
            tblName = CheckObjectName(tblName);
            try
            {
                SqlConnection conn = new SqlConnection(connectionString);
                SqlCommand command = new SqlCommand();
                string sql = string.Empty;
                conn.Open();
                // Both forms drop only when a dbo user table of that name exists, so a missing
                // table still returns true. Errors are shown through Utils.ErrorMessage and return
                // false.
                if (GetServerMajorVersion(conn.ServerVersion) > 8)
                    sql = string.Format("IF EXISTS (SELECT * FROM sys.tables WHERE object_id = OBJECT_ID(N'[dbo].[{0}]') AND type in (N'U')) DROP TABLE [dbo].[{0}]", tblName);
                else
                    sql = string.Format("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[{0}]') AND OBJECTPROPERTY(id,N'IsTable')=1) DROP TABLE [dbo].[{0}]", tblName);
                command.Connection = conn;
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
                conn.Close();
                return true;
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
                return false;
            }
        }

        /// <summary>
        /// Clean table data
        /// </summary>
        /// <param name="tblName"></param>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static bool TBL_Clean(string tblName, string connectionString)
        {
            tblName = CheckObjectName(tblName);
            try
            {
                SqlConnection conn = new SqlConnection(connectionString);
                SqlCommand command = new SqlCommand();
                string sql = string.Empty;
                conn.Open();
                // DELETE removes every row but keeps the table and its identity seed.
                // CopyEmptyTable relies on this to empty a freshly copied table.
                sql = string.Format("DELETE FROM [dbo].[{0}]", tblName);

                command.Connection = conn;
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
                conn.Close();
                return true;
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
                return false;
            }
        }

        /// <summary>
        /// Kiem tra tim theo ten bang
        /// </summary>
        /// <param name="tblName">Ten bang</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns></returns>
        public static bool TBL_Exists(string tblName, string connectionString)
        {
            tblName = CheckObjectName(tblName);
            try
            {
                // An empty name or a failed TestDBConnection returns false before any catalog
                // query runs.
                if (tblName != "")
                {
                    if (TestDBConnection(connectionString))
                    {
                        SqlConnection conn = new SqlConnection(connectionString);
                        SqlCommand command = new SqlCommand();
                        string sql = string.Empty;
                        conn.Open();
                        if (GetServerMajorVersion(conn.ServerVersion) > 8)
                            sql = string.Format("SELECT * FROM sys.tables WHERE object_id = OBJECT_ID(N'[dbo].[{0}]')", tblName);
                        else
                            sql = string.Format("SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[{0}]')", tblName);
                        command.Connection = conn;
                        command.CommandText = sql;
                        command.CommandType = CommandType.Text;
                        // The first column of both sys.tables and dbo.sysobjects is name, so the
                        // scalar is the stored name or null when no row matches. The comparison is
                        // exact and case-sensitive. The older branch does not filter by type, so
                        // any object with that name counts.
                        string result = (string)command.ExecuteScalar();
                        conn.Close();
                        if (result == tblName)
                            return true;
                        else
                            return false;
                    }
                    else return false;
                }
                else return false;
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
                return false;
            }
        }

        /// <summary>
        /// Checks the if table exist.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>null: can't connect; True: table exist; False: table not exist</returns>
        public static Nullable<bool> CheckIfTableExist(SqlConnection conn, string tableName)
        {
            // OBJECT_ID takes the name as a parameter, so bracketed or schema-qualified names
            // work. It matches an object of any type, not only tables.
            string sql = "select case when OBJECT_ID(@tableName) IS NOT NULL then 1 else 0 end";

            try
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();

                conn.Open();
                SqlCommand command = new SqlCommand(sql, conn);
                command.Parameters.AddWithValue("@tableName", tableName ?? string.Empty);
                // The CASE always yields an int, so the cast of the boxed scalar holds. Null comes
                // back only from the catch, meaning the open or the query failed.
                return (int)(command.ExecuteScalar()) == 1;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Chạy lệnh SP truyền tham số 
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="spName">Tên SP</param>
        /// <param name="parameters">Các tham số truyền vào</param>
        /// <returns></returns>
        public static bool CallStoredProcedure(string connectionString, string spName, Dictionary<string, object> parameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand(spName, conn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Each key/value pair becomes one SqlParameter in dictionary order, with the
                    // key used as the parameter name. A null dictionary throws inside the try and
                    // returns false.
                    foreach (var par in parameters)
                    {
                        cmd.Parameters.Add(new SqlParameter(par.Key, par.Value));
                    }
                    cmd.ExecuteNonQuery();
                    return true;
                }
                catch (Exception e)
                {
                    Logger.WriteException(e);
                    return false;
                }
                finally
                {
                    if (conn != null && conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }
            }
        }

        #region CheckIfColumnIsNull
        /// <summary>
        /// Checks the if column is null.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>null: can't connect or column not exist; True: column allows null; False: column does not allow null</returns>
        public static Nullable<bool> CheckIfColumnIsNull(SqlConnection conn, string columnName, string tableName)
        {
            string sqlIsNull = "select case when (select is_nullable FROM sys.columns WHERE Name =  @columnName AND Object_ID = Object_ID(@tableName)) =1 then 1 else 0 end";
            // The existence query runs first because the nullability query alone gives 0 for a
            // missing column: NULL = 1 is not true, so the CASE falls to 0. That would read as NOT
            // NULL. Only an existing column gets the second query.
            string sqlExist = "select case when (select object_id FROM sys.columns WHERE Name = @columnName AND Object_ID = Object_ID(@tableName)) is not null then 1 else 0 end";
            try
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();

                conn.Open();
                SqlCommand existCommand = new SqlCommand(sqlExist, conn);
                existCommand.Parameters.AddWithValue("@columnName", columnName ?? string.Empty);
                existCommand.Parameters.AddWithValue("@tableName", tableName ?? string.Empty);
                if ((int)(existCommand.ExecuteScalar()) == 1)
                {
                    SqlCommand isNullCommand = new SqlCommand(sqlIsNull, conn);
                    isNullCommand.Parameters.AddWithValue("@columnName", columnName ?? string.Empty);
                    isNullCommand.Parameters.AddWithValue("@tableName", tableName ?? string.Empty);
                    return (int)(isNullCommand.ExecuteScalar()) == 1;
                }
                else return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion

        public static Nullable<bool> CheckIfColumnInTableExist(SqlConnection conn, string columnName, string tableName)
        {
            // Same existence query as in CheckIfColumnIsNull. Null here means the open or the
            // query failed, not that the column is absent.
            string sql = "select case when (select object_id FROM sys.columns WHERE Name = @columnName AND Object_ID = Object_ID(@tableName)) is not null then 1 else 0 end";

            try
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();

                conn.Open();
                SqlCommand command = new SqlCommand(sql, conn);
                command.Parameters.AddWithValue("@columnName", columnName ?? string.Empty);
                command.Parameters.AddWithValue("@tableName", tableName ?? string.Empty);
                return (int)(command.ExecuteScalar()) == 1;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Copy 1 bảng từ server này sang một server khác nhưng bảng mới sẽ không có dữ liệu
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public static bool CopyEmptyTable(SqlConnectionStringBuilder source, SqlConnectionStringBuilder target, string table)
        {
            // On a failed copy, TBL_Delete is sent to the master database on the target server. On
            // success, TBL_Clean deletes the copied rows, so only the table structure is left in
            // the target database.
            if (!DbHelper.CopyDataTable(source, target, table))
            {
                DbHelper.TBL_Delete(table, RHSettingsBase.GetConnectionString(target.DataSource, "master", target.ConnectTimeout, target.UserID, target.Password, target.IntegratedSecurity, RHSettingsBase.AppID));
                return false;
            }

            return DbHelper.TBL_Clean(table, target.ConnectionString);
        }

        /// <summary>
        /// Copy a table with its data from the source database into a new table in the target database
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static bool CopyDataTable(SqlConnectionStringBuilder source, SqlConnectionStringBuilder target, string tableName)
        {
            tableName = CheckObjectName(tableName);
            // Runs on the target server's master database with three-part names, so the source
            // database must be on target.DataSource. SELECT INTO creates the table and fails if it
            // already exists. For example, table "Items", target "ShopB" and source "ShopA" give
            // SELECT * INTO [ShopB].[dbo].[Items] FROM [ShopA].[dbo].[Items].
            string sql = string.Format("SELECT * INTO [{1}].[dbo].[{0}] FROM [{2}].[dbo].[{0}]", tableName, target.InitialCatalog, source.InitialCatalog);
            return DbHelper.ExecuteNonQuery(RHSettingsBase.GetConnectionString(target.DataSource, "master", target.ConnectTimeout, target.UserID, target.Password, target.IntegratedSecurity, RHSettingsBase.AppID), sql);
        }

        #endregion

        #region View

        /// <summary>
        /// Tạo 1 view mới
        /// </summary>
        /// <param name="create_code">Lệnh tạo view</param>
        /// <param name="vwName">Tên view</param>
        /// <param name="connectionString">The connection string.</param>
        public static void VW_Create(string create_code, string vwName, string connectionString)
        {
            vwName = CheckObjectName(vwName);
            try
            {
                // The name follows [dbo]. unbracketed, and create_code supplies only the body
                // after AS, typically a SELECT. Errors are shown through Utils.ErrorMessage, and
                // the caller gets no result.
                string sql = "CREATE VIEW [dbo]." + vwName + "\n AS \n" + create_code;
                SqlConnection conn = new SqlConnection(connectionString);
                SqlCommand command = new SqlCommand(sql);
                command.Connection = conn;
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);

            }
        }
        public static void VW_Create(string create_code, string connectionString)
        {
            try
            {
                // create_code is the entire batch, so it must hold its own CREATE VIEW, which
                // T-SQL requires to be the first statement in its batch.
                string sql = create_code;
                SqlConnection conn = new SqlConnection(connectionString);
                SqlCommand command = new SqlCommand(sql);
                command.Connection = conn;
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);

            }
        }

        /// <summary>
        /// Xóa view
        /// </summary>
        /// <param name="view_name">Tên view</param>
        /// <param name="connectionString">The connection string.</param>
        public static void VW_Delete(string view_name, string connectionString)
        {
            view_name = CheckObjectName(view_name);
            try
            {

                SqlConnection conn = new SqlConnection(connectionString);
                SqlCommand command = new SqlCommand();
                string sql = string.Empty;
                conn.Open();
                // Like TBL_Delete, but sys.views is checked on newer servers. The older branch
                // checks only that some object has the name before issuing DROP VIEW.
                if (GetServerMajorVersion(conn.ServerVersion) > 8)
                    sql = string.Format("IF EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[dbo].[{0}]')) DROP VIEW [dbo].[{0}]", view_name);
                else
                    sql = string.Format("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[{0}]')) DROP VIEW [dbo].[{0}]", view_name);
                command.Connection = conn;
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
            }
        }

        /// <summary>
        /// Kiểm tra view xem có tồn tại hay không.
        /// </summary>
        /// <param name="view_name">Tên view</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns></returns>
        public static bool VW_Exists(string view_name, string connectionString)
        {
            view_name = CheckObjectName(view_name);
            try
            {
                // Works like TBL_Exists: an empty name or a failed connection test returns false
                // before the query runs.
                if (view_name != "")
                {
                    if (TestDBConnection(connectionString))
                    {
                        SqlConnection conn = new SqlConnection(connectionString);
                        SqlCommand command = new SqlCommand();
                        string sql = string.Empty;
                        conn.Open();
                        if (GetServerMajorVersion(conn.ServerVersion) > 8)
                            sql = string.Format("SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[dbo].[{0}]')", view_name);
                        else
                            sql = string.Format("SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[{0}]')", view_name);
                        command.Connection = conn;
                        command.CommandText = sql;
                        command.CommandType = CommandType.Text;
                        // The first column of sys.views and dbo.sysobjects is name, so the match
                        // is an exact, case-sensitive comparison with view_name, and no row means
                        // false.
                        string result = (string)command.ExecuteScalar();
                        conn.Close();
                        if (result == view_name)
                            return true;
                        else
                            return false;
                    }
                    else return false;
                }
                else return false;
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
                return false;
            }
        }
        #endregion

        #region Procedure

        public static bool SP_Exists(string proc_name, string connectionString)
        {
            proc_name = CheckObjectName(proc_name);
            try
            {
                if (proc_name != "")
                {
                    if (TestDBConnection(connectionString))
                    {
                        SqlConnection conn = new SqlConnection(connectionString);
                        SqlCommand command = new SqlCommand();
                        string sql = string.Empty;
                        conn.Open();
                        // Types P and PC cover T-SQL and CLR procedures. The older branch matches
                        // any object with the name.
                        if (GetServerMajorVersion(conn.ServerVersion) > 8)
                            sql = string.Format("SELECT * FROM sys.procedures WHERE object_id = OBJECT_ID(N'[dbo].[{0}]') AND type in (N'P', N'PC')",
                                                proc_name);
                        else
                            sql = string.Format("SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[{0}]')",
                                                proc_name);

                        command.Connection = conn;
                        command.CommandText = sql;
                        command.CommandType = CommandType.Text;
                        // The scalar is the name column of the first matching row or null. It must
                        // equal proc_name exactly for true.
                        string result = (string)command.ExecuteScalar();
                        conn.Close();
                        if (result == proc_name)
                            return true;
                        else
                            return false;
                    }
                    else return false;
                }
                else return false;
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
                return false;
            }
        }

        public static void SP_Delete(string proc_name, string connectionString)
        {
            proc_name = CheckObjectName(proc_name);
            try
            {

                SqlConnection conn = new SqlConnection(connectionString);
                SqlCommand command = new SqlCommand();
                string sql = string.Empty;
                conn.Open();
                // Both forms drop only when a procedure of that name exists in dbo, and errors are
                // shown through Utils.ErrorMessage without a result.
                if (GetServerMajorVersion(conn.ServerVersion) > 8)
                    sql = string.Format("IF EXISTS (SELECT * FROM sys.procedures WHERE object_id = OBJECT_ID(N'[dbo].[{0}]') AND type in (N'P', N'PC')) DROP PROCEDURE [dbo].[{0}]", proc_name);
                else
                    sql = string.Format("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[{0}]') AND OBJECTPROPERTY(id,N'IsProcedure')=1) DROP PROCEDURE [dbo].[{0}]", proc_name);
                command.Connection = conn;
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
            }
        }

        public static void SP_Create(string create_code, string connectionString)
        {
            try
            {
                // create_code is run as the entire batch, so a CREATE PROCEDURE in it must be the
                // first statement of that batch.
                string sql = create_code;
                SqlConnection conn = new SqlConnection(connectionString);
                SqlCommand command = new SqlCommand(sql);
                command.Connection = conn;
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
            }
        }
        #endregion

        public static bool ExecuteBatchNonQuery(SqlConnection conn, string commandText)
        {
            try
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();

                string sql = string.Empty;
                SqlCommand command = new SqlCommand(string.Empty, conn);
                conn.Open();
                // The trailing GO makes the last block run. Splitting on both \n and \r while
                // dropping empty entries removes the blank pieces that CRLF leaves. For example,
                // "CREATE TABLE T(a int)\r\nGO\r\nSELECT 1" runs "CREATE TABLE T(a int)\n" and
                // then "SELECT 1\n".
                commandText += "\nGO";
                foreach (string line in commandText.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // A line equal to GO after trimming, in any case, ends a batch only when text
                    // has been collected. A GO met with nothing collected is appended like any
                    // other line. "GO 5" is not treated as a separator. A failing batch stops the
                    // loop; earlier batches have already run.
                    if (!string.IsNullOrWhiteSpace(sql) && line.ToUpperInvariant().Trim() == "GO")
                    {
                        command.CommandText = sql;
                        command.ExecuteNonQuery();
                        sql = string.Empty;
                    }
                    else
                    {
                        sql += line + "\n";
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        #region ExecCode
        public static bool ExecuteNonQueryAndKeepConnection(SqlConnection conn, string commandText)
        {
            // Uses the connection exactly as passed, so it must already be open, and it stays open
            // afterwards. Exceptions are not caught, so any return is true.
            SqlCommand command = new SqlCommand(commandText, conn);
            command.CommandTimeout = SQLCOMMAND_TIMEOUT;
            command.ExecuteNonQuery();
            return true;
        }

        public static bool ExcuteScript(Stream stream, string connectionString, params object[] list)
        {
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                StreamReader reader = new StreamReader(stream);
                // The script is used as a composite format string, so {0}, {1}… are filled from
                // list and literal braces in the SQL must be doubled. For example, "USE [{0}]"
                // with "ShopA" gives "USE [ShopA]". The whole text runs as one command, so GO
                // lines are not split here.
                string sql = string.Format(reader.ReadToEnd(), list);
                if (conn.State == ConnectionState.Open)
                    conn.Close();

                conn.Open();
                SqlCommand command = new SqlCommand(sql, conn);
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        public static bool ExcuteScript(string scriptPath, string connectionString, params object[] list)
        {
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                FileInfo i = new FileInfo(scriptPath);
                // Same as the stream overload, but the text comes from the file at scriptPath. A
                // missing file throws inside the try and is logged as false.
                string sql = string.Format(i.OpenText().ReadToEnd(), list);
                if (conn.State == ConnectionState.Open)
                    conn.Close();

                conn.Open();
                SqlCommand command = new SqlCommand(sql, conn);
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        public static bool ExecCode(string exec_code, string connectionString)
        {
            // Runs exec_code as one text command. Errors go to Utils.ErrorMessage rather than the
            // log, and return false.
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                string sql = exec_code;
                SqlCommand command = new SqlCommand(sql);
                command.Connection = conn;
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                conn.Open();
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                Utils.ErrorMessage(e);
                return false;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }
        #endregion

        #region GetUpdateCommandText
        /// <summary>
        /// Gets the update command text.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public static string GetUpdateCommandText(string tableName, Dictionary<string, object> parameters, string condition)
        {
            try
            {
                string cm = "UPDATE {0} SET {1} WHERE {2}";
                string str = string.Empty;
                foreach (var e in parameters)
                {
                    if (str != string.Empty)
                        str += ", ";

                    // Any @ in the key is removed to form the column name. String and DateTime
                    // values are wrapped in single quotes, with inner quotes doubled, and DateTime
                    // uses the current culture's ToString. Other types go unquoted. A null value
                    // throws, so the method logs and returns "". For example, Items,
                    // {"@Name":"O'Neil","@Qty":3}, "Id = 5" gives UPDATE Items SET Name =
                    // 'O''Neil', Qty = 3 WHERE Id = 5.
                    str += e.Key.Replace("@", "") + " = " + ((e.Value.GetType().ToString() == "System.String" || e.Value.GetType().ToString() == "System.DateTime") ? "'" + e.Value.ToString().Replace("'", "''") + "'" : e.Value.ToString());
                }
                cm = string.Format(cm, tableName, str, condition);
                return cm;
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
                return "";
            }
        }
        #endregion

        #region Find
        /// <summary>
        /// Tìm kiếm trong table tùy theo từ khóa nhập vào (chú ý trường kiểu string)
        /// </summary>
        /// <param name="tableName">Tên table</param>
        /// <param name="pars">Mảng các cột cần tìm kiếm</param>
        /// <param name="searchString">Chuỗi tìm kiếm nhập vào (dùng " " để phân cách từ khóa tìm kiếm)</param>
        /// <returns></returns>
        public static string GetSqlCommandTableSearchFromSearchString(string tableName, string[] pars, string searchString)
        {
            // Returns null, not an empty query, when the search string holds no words.
            string sqlCondition = GetSqlWhereFromSearchString(pars, searchString);

            if (sqlCondition != string.Empty)
                return "SELECT * FROM [" + tableName + "] WHERE " + sqlCondition;
            else
                return null;
        }
        /// <summary>
        /// Tìm kiếm trong table tùy theo từ khóa nhập vào giới hạn top (chú ý trường kiểu string)
        /// </summary>
        /// <param name="tableName">Tên table</param>
        /// <param name="pars">Mảng các cột cần tìm kiếm</param>
        /// <param name="searchString">Chuỗi tìm kiếm nhập vào (dùng " " để phân cách từ khóa tìm kiếm)</param>
        /// <returns></returns>
        public static string GetSqlCommandTableSearchFromSearchStringWithTop(string tableName, string[] pars, string searchString)
        {
            string sqlCondition = GetSqlWhereFromSearchString(pars, searchString);

            // {0} stays in the text for the caller to fill with string.Format, for example with
            // "TOP 100".
            if (sqlCondition != string.Empty)
                return "SELECT {0} * FROM [" + tableName + "] WHERE " + sqlCondition;
            else
                return null;
        }

        /// <summary>
        /// Lấy điều kiện tìm kiếm trên từng trường (chú ý trường kiểu string)
        /// </summary>
        /// <param name="pars">Mảng các cột cần tìm kiếm</param>
        /// <param name="searchString">Chuỗi tìm kiếm nhập vào (dùng " " để phân cách từ khóa tìm kiếm)</param>
        /// <returns></returns>
        public static string GetSqlWhereFromSearchString(string[] pars, string searchString)
        {
            // Single quotes are doubled, double quotes and brackets are dropped, and a null
            // searchString throws. Words split on whitespace. Each word must match some column
            // (OR), and every word must match (AND). For example, {Name, Code} and "red cup" give
            // (Name LIKE '%red%' OR Code LIKE '%red%') AND (Name LIKE '%cup%' OR Code LIKE
            // '%cup%'). % and _ in a word act as LIKE wildcards.
            searchString = searchString.Replace("'", "''").Replace("\"", "").Replace("[", "").Replace("]", "");

            string[] words = searchString.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);

            string str = "";

            for (int i = 0; i < words.Length; i++)
            {
                string temp = "(";

                for (int j = 0; j < pars.Length; j++)
                {
                    if (j > 0)
                        temp += " OR ";
                    temp += pars[j] + " LIKE '%" + words[i] + "%'";
                }

                temp += ")";

                if (i > 0)
                    str += " AND ";

                str += temp;
            }

            return str;
        }

        /// <summary>
        /// Lấy điều kiện tìm kiếm trên từng trường 
        /// nhập đủ chữ mới ra
        /// </summary>
        /// <param name="pars"></param>
        /// <param name="searchString"></param>
        /// <returns></returns>
        public static string GetSqlWhereWithFullySearchFromSearchString(string[] pars, string searchString)
        {
            // Unlike the LIKE version, single quotes are removed rather than doubled, and each
            // word must equal a column value exactly. For example, {Code} and "ab cd" give (Code
            // ='ab') AND (Code ='cd'). Blank input gives "".
            searchString = searchString.Replace("'", "").Replace("\"", "").Replace("[", "").Replace("]", "");

            string[] words = searchString.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);

            string str = "";

            for (int i = 0; i < words.Length; i++)
            {
                string temp = "(";

                for (int j = 0; j < pars.Length; j++)
                {
                    if (j > 0)
                        temp += " OR ";
                    temp += pars[j] + " ='" + words[i] + "'";
                }

                temp += ")";

                if (i > 0)
                    str += " AND ";

                str += temp;
            }

            return str;
        }
        #endregion
    }
}
