/*
 * Rebuilds the indexes of every user table in the admin configuration database while a small form
 * shows progress. Showing the form starts runReindex, which gets the table names from GetTables
 * over its own connection. It then opens a second connection and passes each name through ReIndex
 * to DbReIndex, updating both labels after each table. When the run ends, whether it succeeds or
 * throws, the flag is set and the form closes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.UiControllers.AdminUi;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    public partial class frmReindex : Form
    {
        /// <summary>
        /// Set once the run ends, so a later Shown event does not start a second run.
        /// </summary>
        private bool flag;
        private int clickCounter;
        private readonly AdminConfigDatabase _adminConfigDatabase;

        public frmReindex(AdminConfigDatabase adminConfigDatabase)
        {
            InitializeComponent();
            Text = AppResource.FRM_REINDEX;
            // The work starts on Shown rather than here, so the form is already visible before the
            // loop blocks the UI thread.
            Shown += frmReindex_Shown;
            _adminConfigDatabase = adminConfigDatabase;
        }

        private void frmReindex_Shown(object sender, EventArgs e)
        {
            if (!flag)
                runReindex();
        }

        private void runReindex()
        {
            try
            {
                List<string> dd = GetTables();
                SqlConnection sqlConnection = new SqlConnection(_adminConfigDatabase.ConnectionString);

                if (sqlConnection.State == ConnectionState.Open)
                    sqlConnection.Close();

                sqlConnection.Open();
                for (int i = 0; i < dd.Count; i++)
                {
                    string item = dd[i];
                    ReIndex(item, sqlConnection);


                    ultraLabel1.Text = @"Reindexing[" + item + "]";
                    // The counter is zero-based and the total is Count-1, so with 5 tables the
                    // label reads 0/4 through 4/4.
                    ultraLabel2.Text = @"Table Count " + i + @"/" + (dd.Count - 1);
                    // The loop runs on the UI thread, so without this repaint the labels would not
                    // change until the run finished.
                    this.Refresh();
                }
                sqlConnection.Close();

                MessageBox.Show(AppResource.MSG_REINDEX_SUCCESSFULLY,
                    CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // This runs on the error path too, so the form also closes after a failure.
                flag = true;
                Close();
            }
        }
        public void DbReIndex(SqlConnection connection, string tableName)
        {
            // Doubling ] and ' keeps the fallback '[name]' valid as a bracketed identifier inside
            // a string literal; for example, a]b' becomes a]]b''.
            string quotedName = (tableName ?? string.Empty).Replace("]", "]]").Replace("'", "''");
            // Looks the name up in sys.tables, preferring the caller's default schema, to build a
            // schema-qualified name, and uses the bracketed raw name if no table matches.
            StringBuilder sqlCommand = new StringBuilder("DECLARE @name nvarchar(776); SET @name = ISNULL((SELECT TOP 1 QUOTENAME(SCHEMA_NAME(schema_id)) + '.' + QUOTENAME(name) FROM sys.tables WHERE name = @t ORDER BY CASE WHEN schema_id = SCHEMA_ID() THEN 0 ELSE 1 END), '[" + quotedName + "]'); DBCC DBREINDEX(@name) WITH NO_INFOMSGS ");
            SqlCommand sCommand = new SqlCommand(sqlCommand.ToString(), connection);
            sCommand.Parameters.AddWithValue("@t", tableName ?? string.Empty);


            // Zero removes the time limit, so long rebuilds of large tables are not cut off.
            sCommand.CommandTimeout = 0;
            sCommand.ExecuteNonQuery();
        }
        public void ReIndex(string tableName, SqlConnection connection)
        {
            DbReIndex(connection, tableName);
        }
        public List<string> GetTables()
        {
            SqlConnection sqlConnection = new SqlConnection(_adminConfigDatabase.ConnectionString);

            if (sqlConnection.State == ConnectionState.Open)
                sqlConnection.Close();
            sqlConnection.Open();

            List<string> tables = new List<string>();
            SqlDataReader dr;

            SqlCommand cmd = new SqlCommand
            {
                Connection = sqlConnection,
                CommandText = "SELECT        name AS TableName\r\nFROM            sys.sysobjects\r\nWHERE        (xtype = 'U')"
            };
            dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                tables.Add(dr["TableName"].ToString());
            }

            sqlConnection.Close();

            return tables;
        }
    }
}
