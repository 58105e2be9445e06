/*
 * Shows the terminals of one licensed product in a grid, lets the user tick which ones are enabled
 * against the seat count, and writes the changes to SQL Server. The constructor builds the ribbon
 * and loads the rows. Loading also starts a background worker that polls the server's process list
 * once a second, and the UI-thread progress handler marks running stations in the Description
 * cell. The list of running stations it stores is what stops a user from unticking a station that
 * is in use. Save compares each row's Select value with its OldValue inside one transaction, and
 * closing the form cancels the polling loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;
using MELDADEX.ProdLicense.Rules;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Common;
using MELDADEX.APP.Resources;
using MELDADEX.APP.Forms.Common;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Framework.License;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.DB;
using MELDADEX.APP.Core;



namespace MELDADEX.APP.Admin.Core
{
    public class frmTerminalList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Licensed seat count, shown as the denominator of the "enabled/seats" counter.
        /// </summary>
        private int _seats = 0;
        /// <summary>
        /// Number of rows ticked when the grid was first loaded; it only grows, so the load must
        /// run once per form.
        /// </summary>
        private int _enabled = 0;
        private string _cnstring = string.Empty;
        /// <summary>
        /// Table name passed to CheckTable; the table is created when the check reports it missing.
        /// </summary>
        private const string _RR_PrimaryKeyName = "RR_AppTerminal";
        private commandTerminal _cmd = new commandTerminal();        
        public bool resultRegNRegister = false;
        private LicenseDescriptor _product;
        /// <summary>
        /// Latest station numbers reported by the polling worker; null until the first report
        /// arrives.
        /// </summary>
        private List<short> _activeStations;
        /// <summary>
        /// Set while a grid cell edit is in progress, so the polling refresh leaves rows alone
        /// until AfterCellUpdate clears it.
        /// </summary>
        private bool _runningUpdate = false;
        /// <summary>
        /// Each tuple holds a license type, the terminal code matched against the grid's Code
        /// column, and an optional expiry date.
        /// </summary>
        private IEnumerable<Tuple<EnumLicenseType, string, DateTime?>> _licList;

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private Infragistics.Win.Misc.UltraLabel lblTerminals;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTerminals;
        private Infragistics.Win.Misc.UltraPanel frmTerminalList_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Top;
        private System.ComponentModel.BackgroundWorker _bkWorker_ActiveUsers;

        /// <summary>
        /// InitializeComponent must run first because every later line uses the designer-created
        /// controls. The title depends on the product: product number 30425 gets a different
        /// caption prefix than the others. The SAVE and CLOSE keys added to the ribbon are the keys
        /// that tb_PanelToolClick switches on. Loading is done last, so the cell-update handlers
        /// are already attached before any row exists.
        /// </summary>
        public frmTerminalList(IEnumerable<Tuple<EnumLicenseType, string, DateTime?>> licList, LicenseDescriptor rmhpos, int _seats, string connectionString)
        {
            InitializeComponent();
            _cnstring = connectionString;
            _product = rmhpos;
            this._seats = _seats;
            _licList = licList;

            lblTerminals.Text = AppResource.LBL_TERMINALS;

            if (_product.Number == 30425)
                this.Text = AppResource.COL_MANAGERID + " " + AppResource.LBL_TERMINALS;
            else
                this.Text = AppResource.LBL_POS + " " + AppResource.LBL_TERMINALS;

            RibbonGroup groupFuncBtns = new RibbonGroup("FUNC");
            this.ultraToolbarsManager1.Ribbon.Tabs["HOME"].Groups.Add(groupFuncBtns);
            groupFuncBtns.Caption = AppResource.CMD_SAVE;

            ButtonTool btnSave = new ButtonTool("SAVE");
            btnSave.SharedProps.AppearancesLarge.Appearance.Image = ImgAppAdminResources.SaveIcon48;
            btnSave.SharedProps.AppearancesSmall.Appearance.Image = ImgAppAdminResources.SaveIcon24;
            btnSave.SharedProps.Caption = AppResource.TOOL_BTN_SAVE1;
            this.ultraToolbarsManager1.Tools.AddRange(new ToolBase[] { btnSave });
            groupFuncBtns.Tools.AddToolRange(new string[] { "SAVE" });
            groupFuncBtns.PreferredToolSize = RibbonToolSize.Large;

            RibbonGroup groupClose = new RibbonGroup("GRPCLOSE");
            this.ultraToolbarsManager1.Ribbon.Tabs["HOME"].Groups.Add(groupClose);
            groupClose.Caption = @"";

            ButtonTool btnClose = new ButtonTool("CLOSE");
            btnClose.SharedProps.AppearancesLarge.Appearance.Image = ImgAppAdminResources.Exit10Icon481;
            btnClose.SharedProps.AppearancesSmall.Appearance.Image = ImgAppAdminResources.Exit10Icon241;
            btnClose.SharedProps.Caption = AppResource.CMD_CLOSE;
            this.ultraToolbarsManager1.Tools.AddRange(new ToolBase[] { btnClose });
            groupClose.Tools.AddToolRange(new string[] { "CLOSE" });
            groupClose.PreferredToolSize = RibbonToolSize.Large;

            this.ultraToolbarsManager1.CreationFilter = new HideFileMenuCreationFilter();

            this.ultraGrid1.BeforeCellUpdate += new BeforeCellUpdateEventHandler(ultraGrid1_BeforeCellUpdate);
            this.ultraGrid1.AfterCellUpdate += new CellEventHandler(ultraGrid1_AfterCellUpdate);

            BindTerminalsToUltraGrid();            
        }

        /// <summary>
        /// Ends the edit window opened in BeforeCellUpdate, which lets the next progress report
        /// rewrite descriptions again.
        /// </summary>
        private void ultraGrid1_AfterCellUpdate(object sender, CellEventArgs e)
        {
            _runningUpdate = false;
        }

        /// <summary>
        /// Vetoes unticking a station that the latest poll found running. For example, if
        /// _activeStations holds 3 and the user clears Select on the row whose Number is 3, a
        /// warning is shown and e.Cancel keeps the box ticked. Ticking, and edits to other columns,
        /// always pass. No poll result, or an empty one, means nothing is blocked.
        /// </summary>
        private void ultraGrid1_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            _runningUpdate = true;

            if (((UltraGridColumn)e.Cell.Column).Key == "Select")
            {
                if (Convert.ToInt16(e.NewValue) == 0)
                {
                    if (_activeStations != null && _activeStations.Count != 0)
                    {
                        short stationNum = Convert.ToInt16(e.Cell.Row.Cells["Number"].Value);
                        if (_activeStations.Contains(stationNum))
                        {
                            MessageBox.Show(
                                AppResource.MSG_ACTIVE_USER_VAL,
                                "Warning"                                 
                            );
                            e.Cancel = true;
                            // The cancelled edit never reaches AfterCellUpdate, so the flag is
                            // cleared here instead.
                            _runningUpdate = false;
                        }
                    }
                }
            }            
        }


        /// <summary>
        /// Keeps the connection open only for loading: it ensures the table exists, then fetches
        /// the product's terminals into the grid. Each row's Expiry is filled from the first
        /// license whose code equals the row's Code; rows with no match or no date stay blank. The
        /// worker handlers are attached and started here, so a second call would subscribe twice
        /// and start a worker that is already busy.
        /// </summary>
        private void BindTerminalsToUltraGrid()
        {
            using (var con = new SqlConnection(_cnstring))
            {
                DataSet ds1 = new DataSet();
                con.Open();

                if (!_cmd.CheckTable(con, _RR_PrimaryKeyName))
                    _cmd.CreateRR_AppTerminal(con);

                ds1 = _cmd.GetALLTerminals(con, Convert.ToInt32(_product.Number));
                this.ultraGrid1.DataSource = ds1 as object;

                //fill the license expiry
                foreach (var r in this.ultraGrid1.Rows)
                {
                    Tuple<EnumLicenseType, string, DateTime?> lic = null;
                    DateTime? expiry = null;

                    // Rows already ticked in the database are counted toward the "enabled/seats"
                    // text, e.g. 2 ticked rows with 5 seats shows "2/5".
                    if (Convert.ToInt32(r.Cells["Select"].Value) == 1)
                        _enabled++;

                    string code = Convert.ToString(r.Cells["Code"].Value);

                    lic = _licList.FirstOrDefault(a => a.Item2 == code);
                    if (lic != null)
                    {                        
                        expiry = lic.Item3;
                    }
                    if(expiry.HasValue)
                        r.Cells["Expiry"].Value = lic.Item3.Value.ToShortDateString();
                }

                this.txtTerminals.Text = _enabled + "/" + _seats;
            }
            
            _bkWorker_ActiveUsers.WorkerReportsProgress = true;
            _bkWorker_ActiveUsers.WorkerSupportsCancellation = true;
            _bkWorker_ActiveUsers.ProgressChanged += new ProgressChangedEventHandler(_bkWorker_ActiveUsers_ProgressChanged);
            _bkWorker_ActiveUsers.DoWork += new DoWorkEventHandler(_bkWorker_ActiveUsers_DoWork);
            _bkWorker_ActiveUsers.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread for each poll. Before tagging, the station description is cut at
        /// its first CRLF so tags do not pile up: "Till\r\n\t(Running)" becomes "Till". A running
        /// station is then tagged "(Running)". A ticked station that is not running is tagged
        /// "(Turned off)". An unticked, idle row is not rewritten.
        /// </summary>
        private void _bkWorker_ActiveUsers_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string stationDesc = string.Empty;
            _activeStations = (List<short>)e.UserState;

            if (_bkWorker_ActiveUsers.CancellationPending)
                return;

            foreach (var row in this.ultraGrid1.Rows)
            {
                // While a cell edit is open, every row is skipped, so the grid is not changed
                // under the editor.
                if (_runningUpdate)
                    continue; 

                stationDesc = Convert.ToString(row.Cells["Description"].Value);

                if (stationDesc.Contains("\r\n"))
                    stationDesc = stationDesc.Substring(0, stationDesc.IndexOf("\r\n"));

                if (_activeStations.Contains(Convert.ToInt16(row.Cells["Number"].Value)))
                {
                    row.Cells["Description"].Value = 
                        string.Format("{0}\r\n\t(Running)", stationDesc);
                    continue; 
                }

                if(Convert.ToInt16(row.Cells["Select"].Value) == 1)
                    row.Cells["Description"].Value =
                        string.Format("{0}\r\n\t(Turned off)", stationDesc);
            }
        }

        /// <summary>
        /// Only Number, Select, License Type, Expiry and Description are shown; every other column
        /// is hidden. The hidden columns, such as Code, OldValue, ID, RegisterID and
        /// SubscriptionID, are still read by the load and save code. The vertical band view set
        /// here replaces the designer's group-by view.
        /// </summary>
        private void ultraGrid1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.Override.DefaultRowHeight = 30;

            this.ultraGrid1.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;

            foreach (UltraGridColumn col in e.Layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "Number":
                        col.Header.Caption = AppResource.SALESREP_COLUMN_NUMBER;
                        break;
                    case "Select":
                        col.Header.Caption = AppResource.LBL_ENABLED;
                        break;
                    case "License Type":
                        col.Header.Caption = "License Type";
                        break;
                    case "Expiry":
                        col.Header.Caption = "Expiry";
                        break;
                    case "Description":
                        col.CellMultiLine = DefaultableBoolean.True;
                        col.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                        break;

                    default:
                        col.Hidden = true;
                        break;
                }

                // Select is the only column switched to an editable checkbox; a click on any other
                // cell just selects the row.
                if (col.Key == "Select")
                {
                    col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                    col.CellActivation = Activation.AllowEdit;
                    col.CellClickAction = CellClickAction.Edit; 
                }
            }
        }

        /// <summary>
        /// Commits the row first, so the count and the Select check see the box's new state. The
        /// counter is the number of ticked rows over the seat count. A newly ticked row gets the
        /// product's license type and expiry, or a blank expiry when the product has none. An
        /// unticked row has both cleared to DBNull.
        /// </summary>
        private void ultraGrid1_CellChange(object sender, CellEventArgs e)
        {
            int _numOfSelected =0;
            ultraGrid1.PerformAction(UltraGridAction.CommitRow);
            _numOfSelected = ultraGrid1.Rows.Count(a => Convert.ToInt32(a.Cells["Select"].Value) == 1);

            // The handler is detached while the two cells are written and reattached afterwards,
            // so those writes do not call back into it.
            this.ultraGrid1.CellChange -= new CellEventHandler(this.ultraGrid1_CellChange);
            if (Convert.ToInt32(e.Cell.Row.Cells["Select"].Value) == 1)
            {
                e.Cell.Row.Cells["License Type"].Value = _product.LicType == EnumLicenseType.Perpetual ? "Perpetual" : "Subscription";
                e.Cell.Row.Cells["Expiry"].Value = _product.ExpireDate.HasValue ? _product.ExpireDate.Value.ToShortDateString() : string.Empty;                
            }
            else
            {
                e.Cell.Row.Cells["License Type"].Value = DBNull.Value;
                e.Cell.Row.Cells["Expiry"].Value = DBNull.Value;
            }

            this.ultraGrid1.CellChange += new CellEventHandler(this.ultraGrid1_CellChange);
            this.txtTerminals.Text = _numOfSelected + "/" + _seats;
        }

        /// <summary>
        /// Builds two change lists by comparing each row's Select value with OldValue. Rows going
        /// from 0 to 1 add their RegisterID; rows going from 1 to 0 add a (SubscriptionID, ID) pair
        /// for removal, and unchanged rows are ignored. The subscription ID is looked up only for
        /// subscription licenses and stays 0 otherwise. Adds and removes share one transaction, so
        /// any exception rolls both back, is swallowed, and returns false.
        /// </summary>
        private bool OnButtonUpdatePressed()
        {
            bool result = false;
            short oldValue = 0;
            int subscriptionID = 0, rowSubscriptionID = 0, selected = 0; 
            List<int> addRegIDs = new List<int>();
            List<Tuple<int, int>> removeRegStatInfo = new List<Tuple<int, int>>();

            oldValue = 0;
            subscriptionID = 0;
            rowSubscriptionID = 0;
            selected = 0;
            addRegIDs = new List<int>();
            removeRegStatInfo = new List<Tuple<int, int>>();
            this.ultraGrid1.PerformAction(UltraGridAction.CommitRow);
            using (SqlConnection con = new SqlConnection(_cnstring))
            {
                SqlTransaction sqlTxn = null;

                con.Open();
                try
                {                    
                    sqlTxn = con.BeginTransaction();
                    
                        if (_product.LicType == EnumLicenseType.Subscription)
                        {

                            subscriptionID = _cmd.GetSubscriptionIDByLicenseKey(sqlTxn, _product.Code, _product.Number);
                        }

                        foreach (UltraGridRow row in this.ultraGrid1.Rows)
                        {
                            rowSubscriptionID = Convert.ToInt32(row.Cells["SubscriptionID"].Value);
                            oldValue = Convert.ToInt16(row.Cells["OldValue"].Value);
                            selected = Convert.ToInt32(row.Cells["Select"].Value);

                            if (selected == 1 && oldValue == 0)
                            {
                                addRegIDs.Add(Convert.ToInt32(row.Cells["RegisterID"].Value));
                                continue;
                            }

                            if (selected == 0 && oldValue == 1)
                            {
                                removeRegStatInfo.Add(new Tuple<int, int>(rowSubscriptionID, Convert.ToInt32(row.Cells["ID"].Value)));
                                continue; 
                            }
                        }

                        if (addRegIDs.Count > 0)
                        {
                            _cmd.AddTerminals(sqlTxn, _product.Number, subscriptionID, addRegIDs);
                        }

                        if (removeRegStatInfo.Count > 0)
                        {
                            _cmd.RemoveTerminals(sqlTxn, _product.Number, removeRegStatInfo);
                        }

                        sqlTxn.Commit();
                        con.Close();
                        result = true;
                   
                }
                catch (Exception)
                {
                    if(sqlTxn != null)
                        sqlTxn.Rollback();
                }
            }

            return result;
        }

        /// <summary>
        /// Does nothing without a product. Otherwise it builds a machine-specific license key from
        /// the database connection in the app configuration, the product's number, code and name,
        /// and the entry assembly's major version.
        /// </summary>
        private void SaveLicenseKey()
        {
            if (_product == null) return;
            decimal version = 0;

            RRLicenseManager objS = new RRLicenseManager();            
            var appConfig = ConfigurationManagement.Read(null, rrappConfigurationType.Database);
            version = Assembly.GetEntryAssembly().GetName().Version.Major;
            objS.Build(appConfig.DatabaseConfig.ConnectionString, _product.Number, _product.ProductCode, _product.Name, KeySpecific.MachineSpecific, version);
        }

        /// <summary>
        /// Saves the license key, then counts the selected rows whose first cell is 1. The total is
        /// the selected count minus that number, or the full selected count when none are ticked,
        /// and never below 1. For example, 3 selected rows with 1 ticked gives 2, and 0 selected
        /// rows gives 1.
        /// </summary>
        private void GetNumberTurnON()
        {
            int activeTotal = 0, checkedTotal = 0;

            SaveLicenseKey();

            checkedTotal = 0;
            foreach(UltraGridRow row in this.ultraGrid1.Selected.Rows)
            {
                if (Convert.ToInt32(row.Cells[0].Value) == 1)
                { 
                    checkedTotal++;  
                }
            }

            if (checkedTotal >= 1)
            {
                activeTotal = this.ultraGrid1.Selected.Rows.Count - checkedTotal;
            }
            else
            {
                activeTotal = this.ultraGrid1.Selected.Rows.Count;
            }

            if (activeTotal == 0)
            {
                activeTotal = 1; // Must be at least 1 station
            }
        }

        /// <summary>
        /// Save and Close both close the form and cancel the polling worker. Any other tool key
        /// does nothing.
        /// </summary>
        private void tb_PanelToolClick(object sender, ToolClickEventArgs e)
        {
            string key = e.Tool.Key;

            switch (key)
            {
                case "SAVE":
                    // The window stays open when the save did not commit.
                    if (!OnButtonUpdatePressed())
                    {
                        MessageBox.Show("The changes could not be saved.", "Warning");
                        break;
                    }
                    Close();
                    _bkWorker_ActiveUsers.CancelAsync();
                    break;
                case "CLOSE":
                    Close();
                    _bkWorker_ActiveUsers.CancelAsync();
                    break;
                case "EXIT":
                default:
                    break;
            }
        }

        /// <summary>
        /// Holds one connection open and queries the server's process list every second for
        /// distinct host and program names that match a LIKE pattern. Cancellation is checked only
        /// at the top of each loop, so after CancelAsync the method returns within about one sleep.
        /// Each pass sends a fresh list through ReportProgress, and a program name whose suffix is
        /// not a number makes Convert.ToInt16 throw, which ends the loop.
        /// </summary>
        private void _bkWorker_ActiveUsers_DoWork(object sender, DoWorkEventArgs e)
        {
            string appName = string.Empty;
            SqlCommand cmd;
            bool running = true;
            SqlDataReader rdr = null;
            List<short> stationNums; 
            string stationDesc = string.Empty;
            string sqlstmt =
                 @"SELECT distinct [hostname], [Program_Name] FROM master.dbo.sysprocesses 
                    WHERE [Program_Name] LIKE @programName";

            using (var con = new SqlConnection(_cnstring))
            {
                SqlConnectionStringBuilder sbr = new SqlConnectionStringBuilder(_cnstring); 
                string dbName = sbr.InitialCatalog;
                appName = string.Empty;

                // The pattern is "RMHPOS%" by default. For product number 30425 it is "RMHBO_"
                // plus the database name and ":%". Either way, its length minus one is the length
                // of the prefix before the wildcard.
                if (_product.Number == 30425)
                    appName = string.Format("RMHBO_{0}:%", dbName);
                else
                    appName = "RMHPOS%";


                cmd = new SqlCommand(sqlstmt, con);
                cmd.Parameters.AddWithValue("@programName", appName);

                con.Open();
                
                while (running)
                {
                    if (_bkWorker_ActiveUsers.CancellationPending)
                        return;

                    stationDesc = string.Empty;

                    rdr = cmd.ExecuteReader();
                    stationNums = new List<short>(10000);

                    while (rdr.Read())
                    {
                        stationDesc = rdr.GetString(0);
                        // The station number is whatever follows the prefix. With "RMHPOS%"
                        // (length 7), Substring(6) turns "RMHPOS12" into "12", which gives station
                        // 12.
                        short num = Convert.ToInt16(rdr.GetString(1).Substring(appName.Length - 1));

                        stationNums.Add(num);
                    }

                    rdr.Close();
                    _bkWorker_ActiveUsers.ReportProgress(0, stationNums);

                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Cancels the worker on every close path, including the window's own close box.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _bkWorker_ActiveUsers.CancelAsync();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, toolbar dock areas and grid appearance. It also wires the grid's
        /// InitializeLayout and CellChange events and the toolbar's ToolClick event to this form's
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTerminalList));
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblTerminals = new Infragistics.Win.Misc.UltraLabel();
            this.txtTerminals = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.frmTerminalList_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this._frmTerminalList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmTerminalList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmTerminalList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmTerminalList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._bkWorker_ActiveUsers = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTerminals)).BeginInit();
            this.frmTerminalList_Fill_Panel.ClientArea.SuspendLayout();
            this.frmTerminalList_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid1.DisplayLayout.Appearance = appearance1;
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance8;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance11;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Location = new System.Drawing.Point(6, 32);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(528, 221);
            this.ultraGrid1.TabIndex = 0;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
            this.ultraGrid1.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGrid1_CellChange);
            // 
            // lblTerminals
            // 
            this.lblTerminals.Location = new System.Drawing.Point(6, 6);
            this.lblTerminals.Name = "lblTerminals";
            this.lblTerminals.Size = new System.Drawing.Size(73, 23);
            this.lblTerminals.TabIndex = 1;
            this.lblTerminals.Text = "Terminals:";
            // 
            // txtTerminals
            // 
            this.txtTerminals.Location = new System.Drawing.Point(98, 6);
            this.txtTerminals.Name = "txtTerminals";
            this.txtTerminals.ReadOnly = true;
            this.txtTerminals.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtTerminals.Size = new System.Drawing.Size(81, 21);
            this.txtTerminals.TabIndex = 2;
            // 
            // frmTerminalList_Fill_Panel
            // 
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.txtTerminals);
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.lblTerminals);
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.ultraGrid1);
            this.frmTerminalList_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmTerminalList_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmTerminalList_Fill_Panel.Location = new System.Drawing.Point(8, 151);
            this.frmTerminalList_Fill_Panel.Name = "frmTerminalList_Fill_Panel";
            this.frmTerminalList_Fill_Panel.Size = new System.Drawing.Size(540, 259);
            this.frmTerminalList_Fill_Panel.TabIndex = 0;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Left
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmTerminalList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Left.Name = "_frmTerminalList_Toolbars_Dock_Area_Left";
            this._frmTerminalList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 259);
            this._frmTerminalList_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.Office2007UICompatibility = false;
            ribbonTab1.Caption = "Home";
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.tb_PanelToolClick);
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Right
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmTerminalList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(548, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Right.Name = "_frmTerminalList_Toolbars_Dock_Area_Right";
            this._frmTerminalList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 259);
            this._frmTerminalList_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Top
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmTerminalList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmTerminalList_Toolbars_Dock_Area_Top.Name = "_frmTerminalList_Toolbars_Dock_Area_Top";
            this._frmTerminalList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(556, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Bottom
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 410);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Name = "_frmTerminalList_Toolbars_Dock_Area_Bottom";
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(556, 8);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // frmTerminalList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 418);
            this.Controls.Add(this.frmTerminalList_Fill_Panel);
            this.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(8, 151);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTerminalList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmTerminalList";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTerminals)).EndInit();
            this.frmTerminalList_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmTerminalList_Fill_Panel.ClientArea.PerformLayout();
            this.frmTerminalList_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
