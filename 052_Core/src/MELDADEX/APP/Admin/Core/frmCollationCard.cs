/*
 * Lets an administrator see the server and database collation behind a SQL Server connection
 * string and change the database's collation. LoadForm must run first: it stores the connection
 * string, fills the read-only server, database and collation boxes, and binds the combo to the
 * collations the server lists. The ribbon's Save And Close tool calls Save, which asks for
 * confirmation and switches the database to single-user mode. It then runs ALTER DATABASE COLLATE
 * and a fixed sequence of embedded SQL scripts through an SMO connection, and restores multi-user
 * mode. All database work takes its connection from connString, which LoadForm sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using System.IO;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Admin.Core
{
    public class frmCollationCard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Built by LoadForm and used only there, for the two property queries; GetDataTable opens
        /// and closes it around each query.
        /// </summary>
        private System.Data.SqlClient.SqlConnection cnnConnection;
        /// <summary>
        /// Set by LoadForm and read by FillCMBCollationList, Save and ChangeCollation, so none of
        /// them has a connection until LoadForm has run.
        /// </summary>
        private string connString;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblServer;
        private Infragistics.Win.Misc.UltraLabel lblDatabase;
        private Infragistics.Win.Misc.UltraLabel lblServerCollation;
        private Infragistics.Win.Misc.UltraLabel lblDatabaseCollation;
        private Infragistics.Win.Misc.UltraLabel lblNewCollation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDatabase;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtServerCollation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDatabaseCollation;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.Misc.UltraPanel frmCollationCard_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbNewCollation;
        private ProgressBar progressBar1;
        /// <summary>
        /// SetlabelText must run after InitializeComponent because it looks up the toolbar tools
        /// and ribbon tab by the keys created there. The progress bar stays hidden until Save shows
        /// it.
        /// </summary>
        public frmCollationCard()
        {
            this.InitializeComponent();
            this.SetlabelText();
            this.Text = AppResource.COLLATION_HEADER;
            progressBar1.Visible = false;
        }

        /// <summary>
        /// The tool keys "Save And Close" and "Exit" and the tab key "HOME" must match those in
        /// InitializeComponent, or the indexer lookups fail.
        /// </summary>
        void SetlabelText()
        {
            this.lblServer.Text = AppResource.COLLATION_SERVER_LBL + ":";
            this.lblDatabase.Text = AppResource.TXT_FAULT_DATABASE + ":";
            this.lblServerCollation.Text = AppResource.COLLATION_SERVERCOLL_LBL + ":";
            this.lblDatabaseCollation.Text = AppResource.COLLATION_DATABASECOLL_LBL + ":";
            this.lblNewCollation.Text = AppResource.COLLATION_NEWCOLLATION_LBL + ":";
            ultraToolbarsManager1.Tools["Save And Close"].SharedProps.Caption = AppResource.TAB_CHANGE;
            ultraToolbarsManager1.Tools["Exit"].SharedProps.Caption = AppResource.CMD_CLOSE;
            ultraToolbarsManager1.Ribbon.Tabs["HOME"].Caption = AppResource.LBL_HOME;
        }
        /// <summary>
        /// Runs one text query on the given connection and returns every row. The connection must
        /// be closed on entry: it is opened here and closed again after Fill, so a caller can pass
        /// the same connection to several calls in turn, as LoadForm does.
        /// </summary>
        private DataTable GetDataTable(string sql, System.Data.SqlClient.SqlConnection ioConn)
        {
            DataTable dt = new DataTable();
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
            command.CommandText = sql;
            command.CommandType = CommandType.Text;
            command.Connection = ioConn;
            //This might prevent the error: Impersonation failed
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            //Open connection
            ioConn.Open();
            System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(command);
            adapter.Fill(dt);
            ioConn.Close();

            return dt;
        }
        private void FillCMBCollationList()
        {
            try
            {
                DataTable dt = null; ;

                // Copies the stored connection string but points it at master, so the collation
                // list is read from there whatever database the form targets.
                System.Data.SqlClient.SqlConnectionStringBuilder objConnStr = new System.Data.SqlClient.SqlConnectionStringBuilder(connString);
                objConnStr.InitialCatalog = "master";
                using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(objConnStr.ToString()))
                {

                    string sql = "select name from sys.fn_HelpCollations()";



                    dt = new DataTable();


                    dt = GetDataTable(sql, connection);

                    // With zero rows the combo is left unbound and its selection is not touched.
                    if ((dt.Rows.Count > 0))
                    {
                        this.cmbNewCollation.DataSource = dt;
                        this.cmbNewCollation.SelectedIndex = 0;
                    }

                }
            }
            catch (Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
        }
        /// <summary>
        /// Entry point the caller uses after construction. Both property queries return a single
        /// unnamed column, which the DataTable fill names Column1, so that name is used to read the
        /// value. Any failure is shown in a dialog, and the boxes read before it keep their values.
        /// </summary>
        public void LoadForm(string strConn)
        {


            System.Data.SqlClient.SqlConnectionStringBuilder cnsConnectionBdr = default(System.Data.SqlClient.SqlConnectionStringBuilder);
            DataTable dt = default(DataTable);
            string Sql = default(string);
            try
            {
                this.connString = strConn;
                this.cnnConnection = new System.Data.SqlClient.SqlConnection(strConn);
                cnsConnectionBdr = new System.Data.SqlClient.SqlConnectionStringBuilder(strConn);
                this.txtServer.Text = cnsConnectionBdr.DataSource;
                this.txtDatabase.Text = cnsConnectionBdr.InitialCatalog;
                dt = new DataTable();
                Sql = "select convert(sysname, serverproperty(N'collation'))";
                dt = GetDataTable(Sql, this.cnnConnection);

                if ((dt.Rows.Count > 0))
                {
                    this.txtServerCollation.Text = dt.Rows[0]["Column1"].ToString();
                }

                // Single quotes in the database name are doubled, so a name like O'Brien becomes
                // 'O''Brien' inside the string literal.
                Sql = "SELECT DatabasePropertyEx('" + cnsConnectionBdr.InitialCatalog.Replace("'", "''") + "', 'Collation')";
                dt = GetDataTable(Sql, this.cnnConnection);

                if ((dt.Rows.Count > 0))
                {
                    this.txtDatabaseCollation.Text = dt.Rows[0]["Column1"].ToString();
                }
                this.cnnConnection.Close();
                // The list is filled before the combo value is set, so the current database
                // collation can be matched against the bound entries and shown as the default
                // choice.
                this.FillCMBCollationList();
                cmbNewCollation.Value = this.txtDatabaseCollation.Text;
            }
            catch (Exception ex)
            {
                string sErrorMessage = ex.Message;
                DialogHelper.ShowError(sErrorMessage);
            }
        }
        /// <summary>
        /// Dispatches on the tool key. "Save And Close" runs Save and leaves the form open; "Exit"
        /// closes the form. Any other key does nothing.
        /// </summary>
        private void frmCollationCard_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            try
            {
                string _with1 = e.Tool.Key;
                switch (_with1)
                {
                    case "Save And Close":
                        this.Save();
                        break;
                    case "Exit":
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket inside it, so my]db becomes
        /// [my]]db] and stays one identifier in the ALTER DATABASE text.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Changes the collation of the database named in txtDatabase. Errors at any step are
        /// caught here, the cursor and progress bar are reset, and the message is shown in a
        /// dialog.
        /// </summary>
        private void Save()
        {
            SqlTransaction tran = null;
            try
            {
                string strNewCollation = this.cmbNewCollation.Value.ToString();
                string strDBName = this.txtDatabase.Value.ToString();
                // The collation name goes into the SQL text unquoted (COLLATE {1} and the
                // @NewCollation replacement), so only letters, digits and underscores pass.
                if (!System.Text.RegularExpressions.Regex.IsMatch(strNewCollation, @"^\w*$"))
                {
                    throw new ArgumentException("Invalid collation name.");
                }
                // The pattern also matches an empty string, so an empty selection passes the check
                // above and returns here without touching the database, as does answering No.
                if (string.IsNullOrEmpty(strNewCollation) || MessageBox.Show(string.Format(AppResource.COLLATION_SAVE_MSG, this.cmbNewCollation.Value.ToString()), AppResource.STORE_OPR_ADMIN, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // The bar uses the Marquee style, so it animates without progress values, and
                // showing it is all the feedback given while the statements run.
                this.progressBar1.Visible = true;
                string[] sqlList = {
                    "SQL.PROC_CrTblKeys.sql",
                    "SQL.PROC_DropTblKeys.sql",
                    "SQL.Proc_Exec_DropKeys.sql",
                    "SQL.PROC_Exec_CrTblKeys.sql",
                    "SQL.Ch_Collation.sql"

                };
                string sql = string.Empty;
                bool bARLE = false;

                using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(connString))
                {
                    connection.Open();

                    sql = string.Format("ALTER DATABASE {0} SET MULTI_USER ", QuoteIdentifier(this.txtDatabase.Text));
                    ServerConnection SvrCnn = new Microsoft.SqlServer.Management.Common.ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(connString));
                    Microsoft.SqlServer.Management.Smo.Server smoSvr = new Microsoft.SqlServer.Management.Smo.Server(SvrCnn);
                    smoSvr.ConnectionContext.ExecuteNonQuery(sql);
                    // ExecuteScalar returns null when the AR_LEDGERENTRY table does not exist, and
                    // Convert.ToInt64 turns null into 0, so bARLE is true only when the table is
                    // present. It decides whether the pre- and post-change scripts run.
                    bARLE = System.Convert.ToInt64(new System.Data.SqlClient.SqlCommand("SELECT object_id FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[AR_LEDGERENTRY]') AND type in (N'U')", connection).ExecuteScalar()) > 0;
                    if (bARLE)
                    {
                        sql = this.GetSqlFromResource("SQL.pre_CollationChange.sql");
                        smoSvr.ConnectionContext.ExecuteNonQuery(sql);
                    }
                    // WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions, so the
                    // COLLATE statement that follows runs with this connection alone.
                    sql = string.Format("ALTER DATABASE {0} set single_user with rollback immediate ", QuoteIdentifier(this.txtDatabase.Text));
                    smoSvr.ConnectionContext.ExecuteNonQuery(sql);
                    sql = string.Format("ALTER DATABASE {0} COLLATE {1} ", QuoteIdentifier(this.txtDatabase.Text), cmbNewCollation.Value.ToString());
                    smoSvr.ConnectionContext.ExecuteNonQuery(sql);

                    // Scripts run in the array's order, each as a separate batch on the SMO
                    // connection, after the database-level collation has already been changed.
                    foreach (string file in sqlList)
                    {
                        sql = this.GetSqlFromResource(file);

                        if ((file == "SQL.Ch_Collation.sql"))
                        {
                            // Each @NewCollation placeholder in the script becomes a quoted
                            // literal; for Latin1_General_CI_AS the text becomes
                            // 'Latin1_General_CI_AS'.
                            sql = sql.Replace("@NewCollation", string.Format("'{0}'", strNewCollation.Replace("'", "''")));
                        }
                        smoSvr.ConnectionContext.ExecuteNonQuery(sql);
                    }
                    // Multi-user mode is restored before the post-change script, which runs only
                    // when the ledger table was found earlier.
                    sql = string.Format("ALTER DATABASE {0} SET MULTI_USER ", QuoteIdentifier(this.txtDatabase.Text));
                    smoSvr.ConnectionContext.ExecuteNonQuery(sql);
                    if (bARLE)
                    {
                        sql = this.GetSqlFromResource("SQL.post_collationChange.sql");
                        smoSvr.ConnectionContext.ExecuteNonQuery(sql);

                    }
                    this.progressBar1.Visible = false;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                MessageBox.Show(string.Format(AppResource.COLLATION_COMPLETE_MSG, this.cmbNewCollation.Value.ToString()), AppResource.APP_PRODCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                this.progressBar1.Visible = false;
                this.Cursor = System.Windows.Forms.Cursors.Default;
                if (tran != null)
                {
                    tran.Rollback();
                }
                DialogHelper.ShowError(ex.Message);
            }
        }
        /// <summary>
        /// Validates the combo value, then sends the COLLATE and MULTI_USER statements as one batch
        /// inside a transaction on a new connection, committing it when the batch returns.
        /// </summary>
        private void ChangeCollation()
        {
            SqlTransaction trans;
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(connString))
            {
                connection.Open();
                if (!System.Text.RegularExpressions.Regex.IsMatch(this.cmbNewCollation.Value.ToString(), @"^\w*$"))
                {
                    throw new ArgumentException("Invalid collation name.");
                }
                trans = connection.BeginTransaction();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(string.Format("ALTER DATABASE {0} COLLATE {1} ;ALTER DATABASE {0} SET MULTI_USER ", QuoteIdentifier(this.txtDatabase.Text), this.cmbNewCollation.Value.ToString()), connection, trans);
                cmd.ExecuteNonQuery();
                trans.Commit();
                connection.Close();
            }
        }

        /// <summary>
        /// Returns the string content of the specified embedded .sql file
        /// </summary>
        /// <param name="resname">Name and path of the embedded resource</param>
        private string GetSqlFromResource(string resname)
        {
            string ns = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            // The manifest name is the assembly name, a dot and resname; for an assembly named A,
            // SQL.Ch_Collation.sql resolves to A.SQL.Ch_Collation.sql. The resource must be
            // embedded under that exact name.
            StreamReader sr = new StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(String.Format("{0}.{1}", ns, resname)));
            return sr.ReadToEnd();
        }

        private void frmCollationCard_Load(object sender, System.EventArgs e)
        {
        }

        private void frmCollationCard_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.CancelableToolEventArgs e)
        {
        }
        /// <summary>
        /// Disposes the designer container, which owns the toolbars manager, then lets the base
        /// form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing & components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the form layout. It creates two "Save And Close" and "Exit" tools for the
        /// application menu and ribbon groups, and adds the shared tools to the manager's Tools
        /// collection. It also wires ToolClick and Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool appStyling11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool appStyling12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            Infragistics.Win.UltraWinToolbars.RibbonGroup vbarGroupStyle = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool appStyling13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.UltraWinToolbars.RibbonGroup hbarGroupStyle = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool appStyling14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool appStyling26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool appStyling27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCollationCard));
            this.lblServer = new Infragistics.Win.Misc.UltraLabel();
            this.lblDatabase = new Infragistics.Win.Misc.UltraLabel();
            this.lblServerCollation = new Infragistics.Win.Misc.UltraLabel();
            this.lblDatabaseCollation = new Infragistics.Win.Misc.UltraLabel();
            this.lblNewCollation = new Infragistics.Win.Misc.UltraLabel();
            this.txtServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDatabase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtServerCollation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDatabaseCollation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._frmSetup_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmSetup_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.frmCollationCard_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.cmbNewCollation = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerCollation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabaseCollation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.frmCollationCard_Fill_Panel.ClientArea.SuspendLayout();
            this.frmCollationCard_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNewCollation)).BeginInit();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(15, 15);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(107, 23);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "Server:";
            // 
            // lblDatabase
            // 
            this.lblDatabase.Location = new System.Drawing.Point(15, 45);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(107, 23);
            this.lblDatabase.TabIndex = 1;
            this.lblDatabase.Text = "Database:";
            // 
            // lblServerCollation
            // 
            this.lblServerCollation.Location = new System.Drawing.Point(15, 75);
            this.lblServerCollation.Name = "lblServerCollation";
            this.lblServerCollation.Size = new System.Drawing.Size(107, 23);
            this.lblServerCollation.TabIndex = 2;
            this.lblServerCollation.Text = "Server Collation:";
            // 
            // lblDatabaseCollation
            // 
            this.lblDatabaseCollation.Location = new System.Drawing.Point(15, 105);
            this.lblDatabaseCollation.Name = "lblDatabaseCollation";
            this.lblDatabaseCollation.Size = new System.Drawing.Size(107, 23);
            this.lblDatabaseCollation.TabIndex = 3;
            this.lblDatabaseCollation.Text = "Database Collation:";
            // 
            // lblNewCollation
            // 
            this.lblNewCollation.Location = new System.Drawing.Point(15, 135);
            this.lblNewCollation.Name = "lblNewCollation";
            this.lblNewCollation.Size = new System.Drawing.Size(107, 23);
            this.lblNewCollation.TabIndex = 4;
            this.lblNewCollation.Text = "New Collation:";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(147, 15);
            this.txtServer.Name = "txtServer";
            this.txtServer.ReadOnly = true;
            this.txtServer.Size = new System.Drawing.Size(281, 21);
            this.txtServer.TabIndex = 5;
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(147, 43);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.ReadOnly = true;
            this.txtDatabase.Size = new System.Drawing.Size(281, 21);
            this.txtDatabase.TabIndex = 6;
            // 
            // txtServerCollation
            // 
            this.txtServerCollation.Location = new System.Drawing.Point(147, 75);
            this.txtServerCollation.Name = "txtServerCollation";
            this.txtServerCollation.ReadOnly = true;
            this.txtServerCollation.Size = new System.Drawing.Size(281, 21);
            this.txtServerCollation.TabIndex = 7;
            // 
            // txtDatabaseCollation
            // 
            this.txtDatabaseCollation.Location = new System.Drawing.Point(147, 103);
            this.txtDatabaseCollation.Name = "txtDatabaseCollation";
            this.txtDatabaseCollation.ReadOnly = true;
            this.txtDatabaseCollation.Size = new System.Drawing.Size(281, 21);
            this.txtDatabaseCollation.TabIndex = 8;
            // 
            // _frmSetup_Toolbars_Dock_Area_Top
            // 
            this._frmSetup_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmSetup_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmSetup_Toolbars_Dock_Area_Top.Name = "_frmSetup_Toolbars_Dock_Area_Top";
            this._frmSetup_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(455, 176);
            this._frmSetup_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            appStyling12.InstanceProps.IsFirstInGroup = true;
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            appStyling11,
            appStyling12});
            ribbonTab1.Caption = "HOME";
            vbarGroupStyle.Caption = "";
            appStyling13.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            vbarGroupStyle.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            appStyling13});
            hbarGroupStyle.Caption = "";
            appStyling14.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            hbarGroupStyle.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            appStyling14});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            vbarGroupStyle,
            hbarGroupStyle});
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            appearance5.Image = AdminResources.SaveIcon48;
            appStyling26.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance14.Image = AdminResources.SaveIcon24;
            appStyling26.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            appStyling26.SharedPropsInternal.Caption = "Change";
            appearance3.Image = AdminResources.Exit10Icon48;
            appStyling27.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance12.Image = AdminResources.Exit10Icon24;
            appStyling27.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            appStyling27.SharedPropsInternal.Caption = "Close";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            appStyling26,
            appStyling27});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.frmCollationCard_ToolClick);
            // 
            // _frmSetup_Toolbars_Dock_Area_Bottom
            // 
            this._frmSetup_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmSetup_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 382);
            this._frmSetup_Toolbars_Dock_Area_Bottom.Name = "_frmSetup_Toolbars_Dock_Area_Bottom";
            this._frmSetup_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(455, 8);
            this._frmSetup_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Left
            // 
            this._frmSetup_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmSetup_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 176);
            this._frmSetup_Toolbars_Dock_Area_Left.Name = "_frmSetup_Toolbars_Dock_Area_Left";
            this._frmSetup_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 206);
            this._frmSetup_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Right
            // 
            this._frmSetup_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmSetup_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(447, 176);
            this._frmSetup_Toolbars_Dock_Area_Right.Name = "_frmSetup_Toolbars_Dock_Area_Right";
            this._frmSetup_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 206);
            this._frmSetup_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // frmCollationCard_Fill_Panel
            // 
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.progressBar1);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.cmbNewCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.txtDatabaseCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.txtServerCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.txtDatabase);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.txtServer);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblNewCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblDatabaseCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblServerCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblDatabase);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblServer);
            this.frmCollationCard_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmCollationCard_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmCollationCard_Fill_Panel.Location = new System.Drawing.Point(8, 176);
            this.frmCollationCard_Fill_Panel.Name = "frmCollationCard_Fill_Panel";
            this.frmCollationCard_Fill_Panel.Size = new System.Drawing.Size(439, 206);
            this.frmCollationCard_Fill_Panel.TabIndex = 18;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(15, 195);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(413, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 10;
            // 
            // cmbNewCollation
            // 
            this.cmbNewCollation.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmbNewCollation.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbNewCollation.Location = new System.Drawing.Point(147, 131);
            this.cmbNewCollation.Name = "cmbNewCollation";
            this.cmbNewCollation.Nullable = false;
            this.cmbNewCollation.Size = new System.Drawing.Size(281, 21);
            this.cmbNewCollation.TabIndex = 9;
            // 
            // frmCollationCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 390);
            this.Controls.Add(this.frmCollationCard_Fill_Panel);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCollationCard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Collation";
            this.Load += new System.EventHandler(this.frmCollationCard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerCollation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabaseCollation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.frmCollationCard_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmCollationCard_Fill_Panel.ClientArea.PerformLayout();
            this.frmCollationCard_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbNewCollation)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
