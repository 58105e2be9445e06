/*
 * Lets a user see a SQL Server database's current collation and switch it to another one picked
 * from the server's list. The caller builds the form and then calls LoadForm with a connection
 * string, which is kept for every later query. LoadForm reads the server and database collations
 * through FillTable, fills the combo from master, and preselects the current database collation.
 * Clicking Change runs Run_ChangeCollation, which checks the name, asks for confirmation, and then
 * runs ALTER DATABASE statements and embedded SQL scripts on one open connection, setting the
 * database back to multi-user access if anything fails.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Admin.WinUI.Helpers;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    public partial class frmCollationCard : Form
    {
        /// <summary>
        /// Used only by LoadForm for its two property queries; FillTable opens and closes it for
        /// each query.
        /// </summary>
        private SqlConnection _sqlConnection;
        /// <summary>
        /// Set by LoadForm and read by FillCollation and both collation-change methods, so LoadForm
        /// must run before the Change button is used.
        /// </summary>
        private string ConnectionString;

        //Constructor
        public frmCollationCard()
        {
            InitializeComponent();
            this.AssignLabel();
            this.Text = AppResource.COLLATION_HEADER;
            // Stays hidden until a collation change is running.
            this.progressBar1.Visible = false;
        }

        #region Assign Label
        /// <summary>
        /// The tool keys "Save And Close" and "Exit" and the tab key "HOME" must match the keys
        /// registered in InitializeComponent; only the shown captions change, so the designer's
        /// "Change" and "Close" text is replaced.
        /// </summary>
        private void AssignLabel()
        {
            this.lblServer.Text             = AppResource.COLLATION_SERVER_LBL+ ":";
            this.lblDatabase.Text           = AppResource.TXT_FAULT_DATABASE + ":";
            this.lblServerCollation.Text    = AppResource.COLLATION_SERVERCOLL_LBL + ":";
            this.lblDatabaseCollation.Text  = AppResource.COLLATION_DATABASECOLL_LBL + ":";
            this.lblNewCollation.Text        = AppResource.COLLATION_NEWCOLLATION_LBL + ":";

            this.ultraToolbarsManager1.Tools["Save And Close"].SharedProps.Caption        = AppResource.TAB_CHANGE;// 2019-03-13
            this.ultraToolbarsManager1.Tools["Exit"].SharedProps.Caption                  = AppResource.CMD_CLOSE;// 2019-03-13
            this.ultraToolbarsManager1.Ribbon.Tabs["HOME"].Caption                        = AppResource.LBL_HOME;
        }
        #endregion

        #region FillTable
        /// <summary>
        /// Opens the given connection, fills one DataTable from the query and closes the connection
        /// again, so the caller passes a closed connection and can reuse it for the next call. A
        /// result column with no name comes back in the table as "Column1", which LoadForm relies
        /// on.
        /// </summary>
        DataTable FillTable(string SqlQuery, SqlConnection con)
        {
            DataTable FillTable = new DataTable();

            SqlCommand cmd  = new SqlCommand();
            cmd.CommandText = SqlQuery;
            cmd.CommandType = CommandType.Text;
            cmd.Connection  = con;
            // Discards every pooled connection in the process before opening, so this open starts
            // a fresh physical connection.
            SqlConnection.ClearAllPools();
            con.Open();

            SqlDataAdapter sad = new SqlDataAdapter(cmd);
            sad.Fill(FillTable);
            con.Close();

            return FillTable;
        }
        #endregion
        #region Fill Collation
        /// <summary>
        /// Fill up Collation Combo based on available system collation
        /// </summary>
        private void FillCollation()
        {
            try
            {
                // Same server and credentials as the form's connection, but pointed at master.
                SqlConnectionStringBuilder CS = new SqlConnectionStringBuilder(ConnectionString);
                CS.InitialCatalog = "master";
                using (SqlConnection con = new SqlConnection(CS.ToString()))
                {
                    string SqlQuery             = "select name from sys.fn_HelpCollations()";
                    DataTable dtCollationList   = new DataTable();
                    dtCollationList             = FillTable(SqlQuery, con);

                    if (dtCollationList.Rows.Count > 0)
                    {
                        cmbNewCollation.DataSource = dtCollationList;
                        // Only a first pick; LoadForm sets the value to the database's current
                        // collation right after this returns.
                        cmbNewCollation.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported here and not rethrown, so LoadForm still goes on to set the
                // combo value.
                Dialog.HandleError(ex.Message);
            }
        }
        #endregion

        #region LoadForm
        /// <summary>
        /// Initial Load
        /// </summary>
        public void LoadForm(string strConn)
        {
            try
            {
                this.ConnectionString       = strConn;
                this._sqlConnection         = new SqlConnection(strConn);
                SqlConnectionStringBuilder CS = new SqlConnectionStringBuilder(strConn);

                this.txtServer.Text         = CS.DataSource;

                this.txtDatabase.Text       = CS.InitialCatalog;

                //Fill Server Collation and Database Collation
                DataTable dtCollation       = new DataTable();

                // The expression has no column alias, so it is read back as "Column1".
                string SqlQuery     = "select convert(sysname, serverproperty(N'collation'))";

                dtCollation         = FillTable(SqlQuery, this._sqlConnection);

                if (dtCollation.Rows.Count > 0)
                {
                    this.txtServerCollation.Text = dtCollation.Rows[0]["Column1"].ToString();
                }

                // Single quotes in the database name are doubled to keep the literal closed; for
                // example O'Hare becomes 'O''Hare'. A connection string with no catalog gives an
                // empty name.
                SqlQuery = "SELECT DatabasePropertyEx('" + (CS.InitialCatalog ?? string.Empty).Replace("'", "''") + "', 'Collation')";

                dtCollation = FillTable(SqlQuery, this._sqlConnection);

                if (dtCollation.Rows.Count > 0)
                {
                    this.txtDatabaseCollation.Text = dtCollation.Rows[0]["Column1"].ToString();
                }

                // FillTable has already closed it; this call just ensures the connection is
                // closed.
                _sqlConnection.Close();

                //fill collation
                this.FillCollation();

                // Preselects the current collation, so opening the combo shows where the database
                // stands now.
                this.cmbNewCollation.Value = this.txtDatabaseCollation.Text;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Because this handler is async void, it catches anything that escapes
        /// Run_ChangeCollation, including a failure while restoring multi-user access in that
        /// method's catch block.
        /// </summary>
        private async void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            try
            {
                switch (e.Tool.Key)
                {
                    //save and close menu
                    case "Save And Close": //Save And Close
                        await Run_ChangeCollation();
                        break;
                    //close menu
                    case "Exit": //Exit
                        this.Close();
                        break;
                }

            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }

        }

        #region Run_ChangeCollation
        /// <summary>
        /// Steps run in a fixed order on one connection: multi-user, optional pre script,
        /// single-user with rollback immediate, ALTER DATABASE COLLATE, the five scripts in array
        /// order, multi-user again, optional post script. Single-user mode with rollback immediate
        /// ends other sessions and rolls back their open work so the collation change can take the
        /// database.
        /// </summary>
        private async Task Run_ChangeCollation()
        {
            SqlTransaction tr = null;
            string sSQLScript = string.Empty;
            
            try
            {
                string CollationName = this.cmbNewCollation.Value.ToString(); ;
                string dbName = this.txtDatabase.Value.ToString(); ;

                // The collation name is placed into the SQL text unquoted (COLLATE {1} and the
                // @NewCollation replacement), so only letters, digits and underscores pass. An
                // empty value changes nothing.
                if (!Regex.IsMatch(CollationName, @"^\w*$"))
                {
                    throw new ArgumentException("Invalid collation name.");
                }

                // An empty name matches the pattern above, so it is turned away here without any
                // prompt.
                if (!string.IsNullOrEmpty(CollationName))
                {
                    if (MessageBox.Show(String.Format(AppResource.COLLATION_SAVE_MSG, this.cmbNewCollation.Value.ToString()),
                    CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                this.Cursor = Cursors.WaitCursor;
                this.progressBar1.Visible = true;

                // Order matters: Ch_Collation.sql runs last, after the key-handling procedures
                // that the earlier scripts set up.
                string[] scriptFiles = { "SQL.PROC_CrTblKeys.sql", "SQL.PROC_DropTblKeys.sql", "SQL.Proc_Exec_DropKeys.sql",
                                                "SQL.PROC_Exec_CrTblKeys.sql", "SQL.Ch_Collation.sql"};

                SqlCommand cmd = null;
                bool arTableExists = false;
               
                using (SqlConnection conn = new SqlConnection(this.ConnectionString))
                {
                    await conn.OpenAsync();

                    sSQLScript = String.Format("ALTER DATABASE {0} SET MULTI_USER ", QuoteName(this.txtDatabase.Text));
                    await conn.ExecuteAsync(sSQLScript);

                    // Splits a script on GO separators and runs each batch on its own. The pattern
                    // has a capture group, so Split also returns each separator; "SELECT
                    // 1\nGO\nSELECT 2" yields "SELECT 1", "\nGO\n" and "SELECT 2", and the check
                    // drops the middle part. The word boundaries keep GO inside a longer word such
                    // as GOTO from splitting.
                    Func<string, Task> executeQueriesAsync
                       = async (raw) =>
                       {
                           var queries = Regex.Split(
                          raw,
                          @"\b(\s*GO\s*)\b",
                          RegexOptions.IgnoreCase |
                          RegexOptions.Multiline);
                           foreach (var part in queries)
                           {
                               if (!String.IsNullOrEmpty(part) && part.Trim().ToLower() != "go")
                               {
                                   await conn.ExecuteAsync(part);
                               }
                           }
                       };

                    /* Delete Key constraint for AR_LEDGERENTRY table */

                    cmd = new SqlCommand("SELECT object_id FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[AR_LEDGERENTRY]') AND type in (N'U')", conn);
                    // ExecuteScalar returns null when no row matches, and Convert.ToInt64 turns
                    // that into 0, so a missing table gives false.
                    arTableExists = Convert.ToInt64(cmd.ExecuteScalar()) > 0;

                    if (arTableExists)
                    {
                        // Runs only when AR_LEDGERENTRY exists, paired with the post script run at
                        // the end.
                        sSQLScript = GetSqlScript("SQL.pre_CollationChange.sql");
                        await executeQueriesAsync(sSQLScript);
                    }

                    sSQLScript = String.Format("ALTER DATABASE {0} set single_user with rollback immediate ", QuoteName(this.txtDatabase.Text));
                    await conn.ExecuteAsync(sSQLScript);

                    sSQLScript = String.Format("ALTER DATABASE {0} COLLATE {1} ", 
                                                QuoteName(this.txtDatabase.Text), this.cmbNewCollation.Value.ToString());
                    await conn.ExecuteAsync(sSQLScript);

                    foreach (string thisScript in scriptFiles)
                    {
                        sSQLScript = GetSqlScript(thisScript);

                        if (thisScript == "SQL.Ch_Collation.sql")
                        {
                            // The pre-checked name is put into the script as a quoted string
                            // literal wherever @NewCollation appears.
                            sSQLScript = sSQLScript.Replace("@NewCollation", String.Format("'{0}'", CollationName));
                        }

                        await executeQueriesAsync(sSQLScript);
                    }

                    // Multi-user access comes back before the post script, which runs after the
                    // collation change has finished.
                    sSQLScript = String.Format("ALTER DATABASE {0} SET MULTI_USER ", QuoteName(this.txtDatabase.Text));
                    await conn.ExecuteAsync(sSQLScript);

                    if (arTableExists)
                    {
                        sSQLScript = GetSqlScript("SQL.post_collationChange.sql");
                        await executeQueriesAsync(sSQLScript);
                    }
                    
                    this.progressBar1.Visible = false;
                    this.Cursor = Cursors.Default;
                }

                MessageBox.Show(String.Format(AppResource.COLLATION_COMPLETE_MSG, this.cmbNewCollation.Value.ToString()),
                                              AppResource.APP_PRODCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                this.progressBar1.Visible = false;
                this.Cursor = Cursors.Default;

                if (tr != null)
                    tr.Rollback();

                // Shows the full exception text, stack trace included, not just the message.
                Dialog.HandleError(ex.ToString());

                // A new connection sets multi-user access again so a failure partway through does
                // not leave the database in single-user mode; an error here passes up to the click
                // handler.
                using (SqlConnection conn = new SqlConnection(this.ConnectionString))
                {
                    conn.Open();
                    sSQLScript = String.Format("ALTER DATABASE {0} SET MULTI_USER ", QuoteName(this.txtDatabase.Text));
                    await conn.ExecuteAsync(sSQLScript);
                }
            }
        }
        #endregion

        #region ChangeDbCollation
        /// <summary>
        /// method - ChangeDbCollation
        /// - this method will do change collation according to that selected in cmbNewCollation
        /// </summary>
        private void ChangeDbCollation()
        {
            // Opens its own connection, checks the name with the same pattern as
            // Run_ChangeCollation, and sends the collation change and the multi-user reset as one
            // batch within a transaction.
            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                SqlTransaction tr = conn.BeginTransaction();

                if (!Regex.IsMatch(this.cmbNewCollation.Value.ToString(), @"^\w*$"))
                {
                    throw new ArgumentException("Invalid collation name.");
                }

                SqlCommand cmd = new SqlCommand(String.Format("ALTER DATABASE {0} COLLATE {1} ;ALTER DATABASE {0} SET MULTI_USER ",
                QuoteName(this.txtDatabase.Text), this.cmbNewCollation.Value.ToString()), conn, tr);

                cmd.ExecuteNonQuery();

                tr.Commit();
                conn.Close();
            }
        }
        #endregion

        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket, so "my]db" becomes "[my]]db]";
        /// null gives "[]".
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        #region get_SqlScript(string scriptName)

        /// <summary>
        /// The resource name is the assembly prefix plus the script name, for example
        /// "MELDADEX.Central.Admin.WinUI.SQL.Ch_Collation.sql". If no such resource exists the
        /// stream is null and the StreamReader constructor throws.
        /// </summary>
        private string GetSqlScript(String scriptName)
        {
            // Only resources embedded in the assembly that holds this form are searched.
            Assembly _assembly = Assembly.GetExecutingAssembly();
            string assemblyName = "MELDADEX.Central.Admin.WinUI";

            StreamReader _textStreamReader = new StreamReader(_assembly.GetManifestResourceStream(assemblyName + "." + scriptName));

            return _textStreamReader.ReadToEnd();
        }
        #endregion

        /// <summary>
        /// Wired to Load by the designer but empty; the data is loaded by LoadForm, which the
        /// caller invokes.
        /// </summary>
        private void frmCollationCard_Load(object sender, EventArgs e)
        {

        }

        private void ultraToolbarsManager1_BeforeToolActivate(object sender, CancelableToolEventArgs e)
        {

        }
    }
}
