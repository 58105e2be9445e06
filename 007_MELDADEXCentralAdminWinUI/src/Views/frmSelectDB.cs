/*
 * Lists the databases on one SQL Server instance and lets the user pick one. The constructor
 * translates the captions, builds a connection string with no catalog and loads the grid from
 * sys.databases. Grid layout handling relabels the Name, Owner and Created columns and hides every
 * other column. Toolbar clicks either close the dialog with a result or open a properties form for
 * the highlighted database. The caller then uses ReadForm to get the server and database of the
 * active row.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using MELDADEX.Central.Admin.UiControllers.AdminUi;
using MELDADEX.Central.Admin.WinUI.Helpers;
using System.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    public partial class frmSelectDB : Form
    {
        private SqlConnection sqlConnection1;
        private SqlCommand cmdSelectDatabases;
        private string strServerName;
        private string ConnectionString;

        #region [ Constructor ]
        public frmSelectDB(AdminConfigDatabase _dbConnected)
        {
            this.InitializeComponent();
            this.Text = AppResource.LBL_SELECT_DATABASE;
            this.ultraToolbarsManager1.Tools["Close"].SharedProps.Caption = AppResource.CMD_CLOSE;
            this.ultraToolbarsManager1.Tools["Ok"].SharedProps.Caption = AppResource.CMD_SELECT;
            this.ultraToolbarsManager1.Tools["Properties"].SharedProps.Caption = AppResource.CMD_PROPERTY;
            this.ultraToolbarsManager1.Ribbon.Tabs[0].Caption = AppResource.LBL_HOME;
            // ConnectionString must be set before BindGrid, because BindGrid reads this field and
            // does not build its own string.
            ConnectionString = GetGeneralConnectionString(_dbConnected);
            BindGrid(_dbConnected);
        }
        #endregion
        #region [ Function ]
        public void BindGrid(AdminConfigDatabase _dbConnected)
        {
            try
            {
                sqlConnection1 = new SqlConnection();
                cmdSelectDatabases = new SqlCommand();
                sqlConnection1.ConnectionString = ConnectionString;
                strServerName = _dbConnected.ServerName;
                sqlConnection1.FireInfoMessageEventOnUserErrors = false;
                // The aliases Name, Owner and Created are the column keys matched in
                // grdDBList_InitializeLayout; renaming one hides that column. Name comes first, so
                // Cells[0] later holds the database name.
                cmdSelectDatabases.CommandText = "SELECT name as Name,suser_sname(owner_sid) as [Owner],create_date as Created FROM sys.databases";
                cmdSelectDatabases.Connection = sqlConnection1;
                DataTable dataTable = new DataTable();
                SqlDataAdapter dataAdapter = new SqlDataAdapter(cmdSelectDatabases);
                // Fill opens the closed connection itself and closes it again afterwards.
                dataAdapter.Fill(dataTable);
                grdDBList.DataSource = dataTable;
                grdDBList.DataBind();
            }
            catch (Exception ex)
            {
                // On any failure, such as an unreachable server or a rejected login, the message
                // goes to Dialog.HandleError and the grid keeps its earlier data source.
                Dialog.HandleError(ex.Message);
            }

        }
        private string GetGeneralConnectionString(AdminConfigDatabase _dbConnected)
        {
            SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder();
            conn.Password = _dbConnected.Password ?? String.Empty;
            conn.UserID = _dbConnected.Username ?? String.Empty;
            conn.ConnectTimeout = _dbConnected.Timeout;
            conn.DataSource = _dbConnected.ServerName;
            conn.IntegratedSecurity = _dbConnected.IsWinAuth;
            // When both credentials are blank, Windows authentication is forced whatever IsWinAuth
            // says. For example, Username and Password both null with IsWinAuth false still gives
            // IntegratedSecurity true.
            if (conn.UserID == string.Empty && conn.Password == string.Empty)
            {
                conn.IntegratedSecurity = true;
            }
            return conn.ConnectionString;
        }
        #endregion

        private void grdDBList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // These settings replace the designer's SortMulti header clicks and EditAndSelectText
            // cell clicks once the grid builds its layout.
            e.Layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            e.Layout.TabNavigation = TabNavigation.NextCell;
            foreach (var c in e.Layout.Bands[0].Columns)
            {
                switch (c.Key)
                {    
                    case "ID":
                        c.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        c.Hidden = true;
                        break;
                    case "Name":
                        c.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    case "Owner":
                        c.Header.Caption = AppResource.LBL_OWNER;
                        break;
                    case "Created":
                        c.Header.Caption = CentralResource.LBL_DATECREATED;
                        break;
                    // Any column not listed above is hidden, so only the three aliased query
                    // columns stay visible.
                    default:
                        c.Hidden = true;
                        break;
                }
            }
            AutoResizeUltraGrid(e.Layout);

        }

        public static void AutoResizeUltraGrid(UltraGridLayout l)
        {
            foreach (var c in l.Bands[0].Columns)
            {
                // A column with a non-null Tag keeps its current width.
                if (!c.Hidden && c.Tag == null)
                {
                    c.PerformAutoResize();
                }
            }
        }

        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "OK":
                    this.DialogResult = DialogResult.OK;
                    break;
                case "Close":
                    this.DialogResult = DialogResult.Cancel;
                    break;
                case "Properties":
                    // With no active row the click is ignored.
                    if (grdDBList.ActiveRow == null) break;
                    // The builder copies the server-level string, so the shared ConnectionString
                    // stays without a catalog.
                    SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(ConnectionString);
                    conn.InitialCatalog = Convert.ToString(grdDBList.ActiveRow.Cells[0].Value);
                    var frm = new frmDatabaseProperties(conn);
                    frm.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// With no active row, connectedDB comes back as a new, empty object. Otherwise only
        /// ServerName and DatabaseName are filled; the credentials are not copied.
        /// </summary>
        public void ReadForm(out AdminConfigDatabase connectedDB)
        {
            connectedDB = new AdminConfigDatabase();
            if (grdDBList.ActiveRow == null) return;
            SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(ConnectionString);
            conn.InitialCatalog = Convert.ToString(grdDBList.ActiveRow.Cells[0].Value);
            connectedDB.ServerName = conn.DataSource;
            connectedDB.DatabaseName = conn.InitialCatalog;
        }
    }
}
