/*
 * Runs a grid form that lists license pools for the current store and lets the user act on the
 * selected row through ribbon buttons. Initialize wires up the ribbon tools, the grid and form
 * events, and an hourly session check. The layout callback gives captions to the grid columns,
 * hides some of them, sizes them, and keeps the grid reference that the row-shading and sort code
 * read. Opening a row, through EditRecord or the Licensing button, matches it against the shared
 * license dataset in Global, takes the token of the oldest matching row, sets global license-type
 * flags, shows a modal license form and refreshes if that form recorded an activity. Other buttons
 * change store details and reset the store behind one-time codes, switch diagnostics mode on and
 * off with an optional database backup, and save the grid layout, with most state shared through
 * static members of Global.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.DocumentExport;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Newtonsoft.Json.Linq;
using CYVANO.MultiLicensingManager.Common;
using CYVANO.MultiLicensingManager.Forms;
using CYVANO.MultiLicensingManager.Helper;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Shared;
using CYVANO.MultiLicensingManager.UiControllers;
using CYVANO.MultiLicensingManager.ViewModels;
using MELDADEX.ProdLicense.Rules;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using Resource1 = CYVANO.MultiLicensingManager.Properties.Resource1;
using MELDADEX.Central.WinUI.Shared.Forms;

using Stores = MELDADEX.ProdLicense.Rules.Stores;

namespace CYVANO.MultiLicensingManager.SubViewManagers
{
    /// <summary>
    /// Implements IGridSubViewManger for the license grid. Row shading and the sort helpers read
    /// _listGrid, and only OnListGridInitializeLayoutAsync assigns it, so they depend on that
    /// callback having run after Initialize.
    /// </summary>
    public class MultiLicensingGridSubViewManager : IGridSubViewManger
    {

        /// <summary>
        /// Save dialogs for spreadsheet and PDF export. InitializeComponent2 sets their prompts,
        /// start folder and filters.
        /// </summary>
        SaveFileDialog saveFileExcel = new SaveFileDialog();
        SaveFileDialog saveFilePDF = new SaveFileDialog();
        private String _FilterDisplayText = "";
        /// <summary>
        /// Host form passed to Initialize. Every use casts it to GridForm, so any other Form type
        /// fails with InvalidCastException at the first cast.
        /// </summary>
        Form _parentForm;
        /// <summary>
        /// Controller that supplies data refresh, session validation, one-time code calls and the
        /// window title.
        /// </summary>
        IGridController _controller;
        IEnumerable<IdAndName> PICConfig;
        DataSourceKind _dataSourceKind;
        private UltraGridExcelExporter ultraGridExcel;
        private UltraGridDocumentExporter ultraGridExport;
        /// <summary>
        /// Grid reference assigned in OnListGridInitializeLayoutAsync, not in Initialize. The sort
        /// helpers and Ultgrd_InitializeRow index columns through it.
        /// </summary>
        private UltraGrid _listGrid;
        protected DataSet _listData;
        private bool showDiscCol = false;
        private string _basicFilter;
        UltraToolbarsManager toolbar;
        FormLayoutSettings _formData;
        protected rrTableView _listView;
        /// <summary>
        /// Session-check timer. Initialize sets a one-hour interval and starts it, and timer1_Tick
        /// stops it once the session is marked expired.
        /// </summary>
        Timer timer1 = new Timer();
        public delegate void GridViewHandler();
        public GridViewHandler OnSettingsChange;
        public GridViewHandler OnLayoutChange;
        public delegate rrListLayout GridLayoutReader(int index);
        /// <summary>
        /// Layout and record-limit settings. Initialize builds this and the Memorize action
        /// replaces it. Its RecLimitType decides whether the sort helpers do anything.
        /// </summary>
        private rrListDataExt listData;
        /// <summary>
        /// Last sort sent to the list view, as "key:isDescending", or null. ApplySortOrder compares
        /// against it to skip repeats.
        /// </summary>
        private string _sortOrder;
        /// <summary>
        /// Set to OK when the one-time code dialog or the store-details dialog in the EditStore
        /// action returns OK. Nothing in this class sets it back to another value.
        /// </summary>
        public DialogResult DialogResult { get; private set; }
        /// <summary>
        /// Hook called after diagnostics mode is entered or left. The base version does nothing, so
        /// a subclass can override it to rebuild its layout.
        /// </summary>
        protected virtual void RefreshLayout()
        {
        }

        /// <summary>
        /// Explicit interface member called by the host. The host form must be a GridForm whose
        /// ToolBar is an UltraToolbarsManager. It builds the ribbon buttons, hooks toolbar, grid
        /// and form events, creates the layout settings and starts the session timer.
        /// </summary>
        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
            GridForm GFrm = (GridForm)parentForm;
            toolbar = (UltraToolbarsManager)GFrm.ToolBar;

            // Each tool key is used three times: in the ribbon lookups below, in the InsertTool
            // calls and as a case label in Toolbar_ToolClick. Renaming a key means changing it in
            // all three places or the button stops working.
            ButtonTool buttonRefresh = new ButtonTool("Refresh");
            ButtonTool buttonEditStore = new ButtonTool("EditStore");
            ButtonTool buttonDiagonostics = new ButtonTool("Diagnostics");
            ButtonTool buttonLicensing = new ButtonTool("Licensing");
            ButtonTool buttonMemorize = new ButtonTool("Memorize");
            ButtonTool buttonHelp = new ButtonTool("Help");
            ButtonTool buttonReset = new ButtonTool("ResetStore");
            ButtonTool buttonDBWizard = new ButtonTool("DatabaseWizard");
            // Add tools to the toolbars manager
            toolbar.Tools.AddRange(new ToolBase[] { buttonRefresh, buttonLicensing, buttonEditStore, buttonDiagonostics, buttonReset, buttonDBWizard, buttonHelp });
            // Captions set on SharedProps apply to every instance of a tool. GridForm_Activated
            // and the Diagnostics action later overwrite the Diagnostics caption on the ribbon
            // instance only.
            buttonRefresh.SharedProps.Caption = "Refresh";
            buttonLicensing.SharedProps.Caption = Resource1.LBL_LICENSING;
            buttonEditStore.SharedProps.Caption = "Change Store Details";
            // The Diagnostics caption and icon follow the shared diagnostics flag: in normal mode
            // the tool reads Diagnostics, and in diagnostics mode it reads Restore License with a
            // different image.
            if (!MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
            {
                buttonDiagonostics.SharedProps.Caption = "Diagnostics";
            }
            else
            {
                buttonDiagonostics.SharedProps.Caption = "Restore License";
            }
            buttonMemorize.SharedProps.Caption = "Memorize Grid Layout";
            buttonHelp.SharedProps.Caption = "Help";
            buttonReset.SharedProps.Caption = "Reset Store";
            buttonDBWizard.SharedProps.Caption = "Database Wizard";

            buttonRefresh.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Refresh_4_48___Copy;
            buttonLicensing.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.licensing_4_481;
            buttonEditStore.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.edit_store_211;
            buttonMemorize.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Memorize_3_48;
            buttonHelp.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Help_1_481;
            if (!MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
            {
                buttonDiagonostics.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Diagnostics3_48;
            }
            else
            {
                buttonDiagonostics.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Diagnostics1_48;
            }
            buttonReset.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Reset_Store2_481;
            buttonDBWizard.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Diagnostic_BKP3_481;
            // InsertTool places tools that already exist in the manager into the
            // HOME/BATCHOPERATION group at positions 0 to 6. The AddRange call above must
            // therefore come first, and the indices fix the left-to-right order.
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(0, "Refresh");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(1, "EditStore");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(2, "Licensing");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(3, "Diagnostics");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(4, "ResetStore");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(5, "DatabaseWizard");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(6, "Help");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.ToolbarsManager.RightAlignedMenus = Infragistics.Win.DefaultableBoolean.False;
            // PreferredSizeOnRibbon is an instance setting, so it only works on tools already
            // inserted above. Each of the seven is shown large.
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Refresh"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Licensing"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["EditStore"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["ResetStore"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["DatabaseWizard"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Help"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            // The Memorize tool is hidden. The Memorize case in Toolbar_ToolClick still handles
            // the key if it is raised.
            buttonMemorize.SharedPropsInternal.Visible = false;


            // The Diagnostics tool is hidden whatever the login. Its caption and icon are still
            // kept in step with the diagnostics flag elsewhere.
            buttonDiagonostics.SharedProps.Visible = false;
            // Unless the login is a distributor or a reseller, the Diagnostics and Database Wizard
            // tools are also disabled.
            if (!MELDADEX.ProdLicense.Rules.Global.IsDistributorLogin && !MELDADEX.ProdLicense.Rules.Global.IsResellerLogin)
            {
                buttonDiagonostics.SharedProps.Enabled = false;
                buttonDBWizard.SharedProps.Enabled = false;
            }
            // Add tools to the toolbars manager completed.
            toolbar.ToolClick += Toolbar_ToolClick;
            // InitializeRow shades rows that are close to expiry. AfterCellUpdate is hooked as
            // well.
            var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)GFrm.Grid;
            grid.AfterCellUpdate += this.UltraGrid_AfterCellUpdate;
            grid.InitializeRow += Ultgrd_InitializeRow;

            // Closing resets the controller's batch id. FormClosing blocks every close that does
            // not come from the MDI parent. Activated refreshes the Diagnostics caption.
            GFrm.Closing += OnFormClosing;
            GFrm.FormClosing += GridForm_FormClosing;
            GFrm.Activated += GridForm_Activated;

            // listData is built over the same FormLayoutSettings instance that _formData keeps.
            this._formData = new FormLayoutSettings();
            this.listData = new rrListDataExt(this._formData);
            // 3600000 ms is one hour, so the session is checked hourly while the form exists. This
            // Windows Forms timer raises Tick on the UI thread, which lets the handler show
            // message boxes and exit the application directly.
            timer1.Interval = 3600000;
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Start();
        }

        /// <summary>
        /// Reads the shared diagnostics flag again on every activation, so the Diagnostics ribbon
        /// caption matches it. Only the caption is updated here, not the icon.
        /// </summary>
        private void GridForm_Activated(object sender, EventArgs e)
        {
            if (!MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
            {
                toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.Caption = "Diagnostics";
            }
            else
            {
                toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.Caption = "Restore License";
            }
        }
        /// <summary>
        /// Cancels every close except one caused by the MDI parent closing. With ControlBox turned
        /// off in the layout callback as well, the grid form stays open until the main window
        /// closes.
        /// </summary>
        private void GridForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// With no list view, returns true without touching the grid. Otherwise it sorts ascending
        /// on the view's key column through the private overload and returns that overload's
        /// result.
        /// </summary>
        protected virtual Boolean InitSortOrder()
        {
            if ((this._listView == null))
            {
                return true;
            }
            return this.InitSortOrder(this._listView.KeyColumn, true);
        }
        /// <summary>
        /// Sorts band 0 by the named column after clearing group-by. Returns true when the column
        /// exists. A null, empty or unknown key clears all sorted columns and returns false.
        /// </summary>
        private Boolean InitSortOrder(String key, Boolean ascending)
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand band = this._listGrid.DisplayLayout.Bands[0];
            // Group-by columns are removed first, so the single sort below is not combined with
            // grouping.
            band.ClearGroupByColumns();

            UltraGridColumn column;
            if (String.IsNullOrEmpty(key) == false
              && band.Columns.Exists(key))
            {
                column = band.Columns[key];
            }
            else
            {
                column = null;
            }

            if (column != null)
            {
                SortIndicator sortIndicator;

                if (ascending)
                {
                    sortIndicator = SortIndicator.Ascending;
                }
                else
                {
                    sortIndicator = SortIndicator.Descending;
                }

                // The indicator is assigned only when it differs, which leaves an already matching
                // sort untouched.
                if (column.SortIndicator != sortIndicator)
                {
                    column.SortIndicator = sortIndicator;
                }

                return true;
            }
            else
            {
                if (band.SortedColumns.Count > 0)
                {
                    band.SortedColumns.Clear();
                }

                return false;
            }
        }
        /// <summary>
        /// Returns true at once when RecLimitType is 0. Otherwise the grid sort is valid only if
        /// band 0 has exactly one sorted column, that column has a header Tag, and it is not a
        /// group-by column, which is the same column ApplySortOrder would accept.
        /// </summary>
        private Boolean ValidateSortOrder()
        {
            if (this.listData.RecLimitType == 0)
            {
                return true;
            }

            Infragistics.Win.UltraWinGrid.UltraGridBand band = this._listGrid.DisplayLayout.Bands[0];

            if (band.SortedColumns.Count != 1)
            {
                return false;
            }

            UltraGridColumn column = band.SortedColumns[0];

            if (column.Header.Tag == null)
            {
                return false;
            }

            if (column.IsGroupByColumn)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Passes the grid's sort to the list view when RecLimitType is non-zero. A single tagged,
        /// non-grouped sorted column becomes an order entry, and any other state sends null.
        /// Example: Expiry sorted descending gives key "Expiry" and sortOrder "Expiry:True". A
        /// later call with the same sort builds the same string and returns early.
        /// </summary>
        private void ApplySortOrder()
        {
            if (this.listData.RecLimitType == 0)
            {
                return;
            }

            Infragistics.Win.UltraWinGrid.UltraGridBand band = this._listGrid.DisplayLayout.Bands[0];

            String sortOrder = null;
            String key = null;
            Boolean isDescending = false;

            if ((band.SortedColumns.Count == 1))
            {
                UltraGridColumn column = band.SortedColumns[0];

                if (column.Header.Tag != null && column.IsGroupByColumn == false)
                {
                    key = column.Key;
                    isDescending = (column.SortIndicator == SortIndicator.Descending);
                    sortOrder = String.Format("{0}:{1}", key, isDescending);
                }
            }

            // Equal strings mean the view already has this order, so ApplySortOrder is not called
            // again. Two nulls also compare equal, so a cleared sort is sent only once.
            if (this._sortOrder == sortOrder)
            {
                return;
            }

            rrQueryOrderEntry order = null;

            if (String.IsNullOrEmpty(key) == false)
            {
                order = new rrQueryOrderEntry(key, isDescending);
            }

            // _sortOrder is updated only after the view call returns. If ApplySortOrder throws,
            // the cached value is unchanged and the next call sends the order again.
            this._listView.ApplySortOrder(order);
            this._sortOrder = sortOrder;
        }
        private void GridForm_NotifyParentEvent()
        {
            MessageBox.Show("Called from child");
        }


        #region Other Methods
        /// <summary>
        /// Shades a row when its Expiry is within 45 days of now or already past. Example: an
        /// expiry 30 days ahead minus 45 days falls 15 days in the past, which is &lt;= now, so the
        /// row is shaded; 60 days ahead gives 15 days in the future and no shading. Lifetime rows
        /// are never shaded.
        /// </summary>
        private void Ultgrd_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Cells are indexed by the band-0 column object taken from _listGrid. Any Expiry text
            // other than Lifetime must parse as a date, or Convert.ToDateTime throws.
            if (e.Row.Cells[_listGrid.DisplayLayout.Bands[0].Columns["Expiry"]].Value.ToString() != "Lifetime")
            {
                if (Convert.ToDateTime(e.Row.Cells[_listGrid.DisplayLayout.Bands[0].Columns["Expiry"]].Value).Subtract(new TimeSpan(45, 0, 0, 0)) <= DateTime.Now)
                {
                    // (255, 230, 230) gives a pale red background. Rows that do not match keep
                    // their default appearance.
                    e.Row.Appearance.BackColor = Color.FromArgb(255, 230, 230);
                }
            }
        }
        /// <summary>
        /// Opens a connection with the session's connection string, reads the record for the store
        /// key through docDataKey and returns its Name. The using block closes the connection even
        /// if the lookup throws.
        /// </summary>
        private string GetStoreDetails()
        {
            string storeDetails = System.String.Empty;

            using (SqlConnection connection = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
            {
                connection.Open();
                storeDetails = (docDataKey.GetDetailsForStoreKey(connection, true)).Name;
            }
            return storeDetails;
        }
        /// <summary>
        /// Hourly session check, which does nothing once IsSessionTimeout is set. A null or empty
        /// reply from SessionValidate counts as valid. Any other reply that lacks the
        /// case-sensitive substring "Valid" marks the session expired, stops the timer, shows the
        /// expiry notice and ends the application.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            string _GenerateSessionToken = System.String.Empty;
            if (!MELDADEX.ProdLicense.Rules.Global.IsSessionTimeout)
            {
                _GenerateSessionToken = _controller.SessionValidate();
                if (!String.IsNullOrEmpty(_GenerateSessionToken) && !(_GenerateSessionToken.Contains("Valid")))
                {
                    // The shared flag is set before the notice, so every later tick and any other
                    // reader of Global sees the session as expired.
                    MELDADEX.ProdLicense.Rules.Global.IsSessionTimeout = true;
                    timer1.Stop();
                    MessageBox.Show(@"Your 2 hours session expired,please try to re-login with new code", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // ExitThread ends this thread's message loop and Exit closes all forms. Both
                    // run only after the notice has been dismissed.
                    Application.ExitThread();
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Expands each group-by row and all its descendants as it is created, so grouped rows
        /// always start open.
        /// </summary>
        private void _listGrid_InitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
        {
            e.Row.ExpandAll();
        }
        #endregion
        /// <summary>
        /// Called by the host with the grid layout. It gives known columns captions, widths and
        /// alignment, and hides every other column. It then stores the grid in _listGrid and hooks
        /// group-by expansion. The switch is case-sensitive, so a key that differs from a label
        /// only in case falls to the default and is hidden.
        /// </summary>
        async Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {

            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                // Updates are allowed at layout level. Single columns such as Expiry and
                // Licensetype are then locked with Activation.Disabled.
                layout.Override.AllowUpdate = DefaultableBoolean.True;
                switch (column.Key)
                {
                    case "ID":
                        column.Hidden = true;
                        break;

                    case "Productname":
                        column.Header.Caption = "Product Name";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 260;
                        break;
                    // Customername, Customernumber and Basepack get captions and widths but are
                    // hidden. The licensing actions still read Customernumber and Basepack from
                    // the row.
                    case "Customername":
                        column.Header.Caption = "Customer Name";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 160;
                        column.Hidden = true;
                        break;
                    case "Customernumber":
                        column.Header.Caption = "Customer Number";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 140;
                        column.CellAppearance.TextHAlign = HAlign.Center;
                        column.Hidden = true;
                        break;
                    // EP_Expiry and EP_Current stay visible and centred. No shown code reads their
                    // values.
                    case "EP_Expiry":
                        column.Header.Caption = "EP Expiry";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 140;
                        column.CellAppearance.TextHAlign = HAlign.Center;
                        break;
                    case "EP_Current":
                        column.Header.Caption = "EP Current";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        column.CellAppearance.TextHAlign = HAlign.Center;
                        break;
                    // Expiry and Licensetype are disabled so they cannot be edited. EditRecord and
                    // the Licensing action match on their values. Expiry holds either a date or
                    // the text Lifetime.
                    case "Expiry":
                        column.Header.Caption = "Expiry";
                        column.Width = 130;
                        column.CellActivation = Activation.Disabled;
                        column.CellAppearance.TextHAlign = HAlign.Center;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        break;
                    case "Basepack":
                        column.Header.Caption = "Base Pack";
                        column.CellAppearance.TextHAlign = HAlign.Right;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 90;
                        column.Hidden = true;
                        break;
                    case "Licensetype":
                        column.Header.Caption = "License Type";
                        column.Width = 140;
                        column.CellActivation = Activation.Disabled;
                        column.CellAppearance.TextHAlign = HAlign.Center;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        break;
                    // The four seat columns are right-aligned numbers. The licensing actions read
                    // Availableseats and pass it on to the license form.
                    case "Originalseats":
                        column.Header.Caption = "Original Seats";
                        column.CellAppearance.TextHAlign = HAlign.Right;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        break;
                    case "Redeemedseats":
                        column.Header.Caption = "Redeemed Seats";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        column.CellAppearance.TextHAlign = HAlign.Right;
                        break;
                    case "Deactivatedseats":
                        column.Header.Caption = "Deactivated Seats";
                        column.CellAppearance.TextHAlign = HAlign.Right;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        break;
                    case "Availableseats":
                        column.Header.Caption = "Available Seats";
                        column.CellAppearance.TextHAlign = HAlign.Right;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        break;
                    // Every key not listed, such as Producttype and ProductNumber, is hidden but
                    // can still be read from the row cells.
                    default:
                        column.Hidden = true;
                        break;
                }
            }

            GridForm rf = (GridForm)_parentForm;
            // Removing the control box takes away the window's close button, which matches
            // GridForm_FormClosing cancelling user closes.
            rf.ControlBox = false;

            var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)rf.Grid;
            // From this point the row shading and the sort helpers can reach the grid.
            _listGrid = grid;
            _listGrid.InitializeGroupByRow += new Infragistics.Win.UltraWinGrid.InitializeGroupByRowEventHandler(_listGrid_InitializeGroupByRow);
            UltraGridColumn columnCompany = grid.DisplayLayout.Bands[0].Columns["ProductName"];
        }

        /// <summary>
        /// Opens the license form for a row given as column values. It does nothing for a null row,
        /// or when the shared dataset is missing or its first table is empty. It finds pool rows
        /// with free seats that match the row, takes the token of the oldest one, maps the license
        /// type, shows the form and refreshes if an activity was recorded. Any exception, such as
        /// an invalid cast or an unknown type, is shown as an error box.
        /// </summary>
        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            try
            {
                DataTable SelectedRowTable = new DataTable();
                if (rowData == null)
                {
                    return;
                }
                if (MELDADEX.ProdLicense.Rules.Global._dataset != null && MELDADEX.ProdLicense.Rules.Global._dataset.Tables[0].Rows.Count > 0)
                {
                    String strToken = String.Empty;
                    // Copying the table and then clearing it gives an empty table with the same
                    // columns, so matching rows can be added by their ItemArray.
                    SelectedRowTable = MELDADEX.ProdLicense.Rules.Global._dataset.Tables[0].Copy();
                    SelectedRowTable.Rows.Clear();

                    // In diagnostics mode a distributor or reseller may open only Diagnostic-NFR
                    // rows. Any other row is refused with a message and nothing opens.
                    if (MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
                    {
                        if (MELDADEX.ProdLicense.Rules.Global.IsDistributorLogin || MELDADEX.ProdLicense.Rules.Global.IsResellerLogin)
                        {
                            if (Convert.ToString(rowData["Licensetype"]) != "Diagnostic-NFR")
                            {
                                MessageBox.Show(@"You can only activate Diagnostic- NFR licenses as you are in Diagnostic mode.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }
                    // Each pool row must match the selected row on product number, base pack and
                    // license type, and must have at least one available seat. A Lifetime pool row
                    // matches whatever the selected row's expiry is. A dated pool row must not
                    // have expired before today, and when the selected row is dated it must have
                    // the same expiry value.
                    foreach (DataRow drLic in MELDADEX.ProdLicense.Rules.Global._dataset.Tables[0].Rows)
                    {
                        if (Convert.ToString(drLic["Expiry"]) == "Lifetime")
                        {
                            // (int) and (bool) unbox the dictionary values directly, so
                            // ProductNumber must be a boxed int and Basepack a boxed bool. Any
                            // other type throws and reaches the catch below.
                            if (Convert.ToInt32(drLic["ProductNumber"]) == (int)rowData["ProductNumber"] && Convert.ToBoolean(drLic["Basepack"]) == (bool)rowData["Basepack"] && Convert.ToInt32(drLic["Availableseats"]) > 0 && Convert.ToString(drLic["LicenseType"]) == Convert.ToString(rowData["Licensetype"]))
                            {
                                SelectedRowTable.Rows.Add(drLic.ItemArray);
                            }
                        }
                        else
                        {
                            // The comparison is against today's date at midnight, so a pool row
                            // that expires today still counts.
                            if (Convert.ToDateTime(drLic["Expiry"]) >= DateTime.Now.Date)
                            {
                                if (Convert.ToString(rowData["Expiry"]) == "Lifetime")
                                {
                                    if (Convert.ToInt32(drLic["ProductNumber"]) == (int)rowData["ProductNumber"] && Convert.ToBoolean(drLic["Basepack"]) == (bool)rowData["Basepack"] && Convert.ToInt32(drLic["Availableseats"]) > 0 && Convert.ToString(drLic["Expiry"]) == Convert.ToString(rowData["Expiry"]) && Convert.ToString(drLic["LicenseType"]) == Convert.ToString(rowData["Licensetype"]))
                                    {
                                        SelectedRowTable.Rows.Add(drLic.ItemArray);
                                    }
                                }
                                else
                                {
                                    if (Convert.ToInt32(drLic["ProductNumber"]) == (int)rowData["ProductNumber"] && Convert.ToBoolean(drLic["Basepack"]) == (bool)rowData["Basepack"] && Convert.ToInt32(drLic["Availableseats"]) > 0 && Convert.ToDateTime(drLic["Expiry"]) == Convert.ToDateTime(rowData["Expiry"]) && Convert.ToString(drLic["LicenseType"]) == Convert.ToString(rowData["Licensetype"]))
                                    {
                                        SelectedRowTable.Rows.Add(drLic.ItemArray);
                                    }
                                }
                            }
                        }
                    }
                    if ((SelectedRowTable != null) && SelectedRowTable.Rows.Count > 0)
                    {
                        // Sorts the matches by CreatedAt and takes the first, which is the
                        // earliest created. Example: matches created at 09:00 and 10:00 give the
                        // 09:00 row's token. With no match strToken stays empty and the form still
                        // opens.
                        strToken = Convert.ToString(SelectedRowTable.Rows.Cast<DataRow>().OrderBy(dr => Convert.ToDateTime(dr["CreatedAt"])).FirstOrDefault()["token"]);
                    }
                    // NFR types map onto base enum values: Perpetual-NFR becomes Perpetual, and
                    // Subscription-NFR and Diagnostic-NFR become Subscription. Any other text must
                    // equal an EnumLicenseType name exactly, or Enum.Parse throws
                    // ArgumentException.
                    if (Convert.ToString(rowData["Licensetype"]) == "Perpetual-NFR")
                    {
                        MELDADEX.ProdLicense.Rules.Global.LicType = EnumLicenseType.Perpetual;
                    }
                    else if (Convert.ToString(rowData["Licensetype"]) == "Subscription-NFR" || Convert.ToString(rowData["Licensetype"]) == "Diagnostic-NFR")
                    {
                        MELDADEX.ProdLicense.Rules.Global.LicType = EnumLicenseType.Subscription;
                    }
                    else
                    {
                        MELDADEX.ProdLicense.Rules.Global.LicType = (EnumLicenseType)Enum.Parse(typeof(EnumLicenseType), Convert.ToString(rowData["Licensetype"]));
                    }
                    // The last argument is true only for Diagnostic-NFR rows. Customernumber goes
                    // through Convert.ToInt32, so any convertible value works, while
                    // Availableseats is unboxed as int.
                    OpenAddOrEditStocktakeForm(
                        (int)rowData["ProductNumber"],
                        Convert.ToInt32(rowData["Customernumber"]),
                        strToken,
                        (int)rowData["Availableseats"],
                        Convert.ToString(rowData["Licensetype"]) == "Diagnostic-NFR" ? true : false
                        );
                    // IsActivityPerform is a shared flag read after the modal form closes. If it
                    // is set, the data is refreshed. It is then cleared, so the next opening
                    // starts from false.
                    if (MELDADEX.ProdLicense.Rules.Global.IsActivityPerform)
                    {
                        _controller.RefreshDataAsync();
                    }

                    MELDADEX.ProdLicense.Rules.Global.IsActivityPerform = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(),Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears the shared key cache, then shows the license form modally with the row's values
        /// and disposes of it afterwards. Global.DiagnosticsNFR is set before ShowDialog, so it
        /// holds the current row's flag while the form is open.
        /// </summary>
        private void OpenAddOrEditStocktakeForm(int ProductNumber, int CustomerNumber, string Token, int AvailableSeats, bool DiagnosticsNFR)
        {
            MELDADEX.ProdLicense.Rules.Global.KeyresetCache();
            using (LicenseForm frm = new LicenseForm() { productnumber = ProductNumber, CustomerNumber = CustomerNumber, Token = Token, availableSeats = AvailableSeats, _DiagnosticNFR = DiagnosticsNFR })
            {
                MELDADEX.ProdLicense.Rules.Global.DiagnosticsNFR = DiagnosticsNFR;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Handles every ribbon click by tool key, reaching the grid through the host form cast to
        /// GridForm. A break inside the nested blocks leaves the whole switch, so each early exit
        /// ends the action, either silently or after its message. Keys with no case are ignored.
        /// </summary>
        void Toolbar_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            var GFrm = (GridForm)_parentForm;
            var grid = (UltraGrid)GFrm.Grid;

            switch (e.Tool.Key)
            {
                case "Refresh":
                    // Reloads the list through the controller.
                    _controller.RefreshDataAsync();
                    break;
                // Follows the same flow as EditRecord but reads the active grid row, and does
                // nothing if there is no active row. It also sets the product-type flag, and its
                // matching rules differ slightly, as noted below.
                case "Licensing":
                    {
                        string LicenceAgreement;

                        // Both checks must pass before any cell is read. Otherwise the case ends
                        // with no message.
                        if (grid.ActiveRow == null) { break; }
                        if (grid.ActiveRow.Cells == null) { break; }
                        DataTable SelectedRowTable = new DataTable();
                        if (MELDADEX.ProdLicense.Rules.Global._dataset != null && MELDADEX.ProdLicense.Rules.Global._dataset.Tables[0].Rows.Count > 0)
                        {
                            if (MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
                            {
                                if (MELDADEX.ProdLicense.Rules.Global.IsDistributorLogin || MELDADEX.ProdLicense.Rules.Global.IsResellerLogin)
                                {
                                    if (Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value) != "Diagnostic-NFR")
                                    {
                                        MessageBox.Show(@"You can only activate Diagnostic- NFR licenses as you are in Diagnostic mode.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        break;
                                    }
                                }
                            }
                            SelectedRowTable = MELDADEX.ProdLicense.Rules.Global._dataset.Tables[0].Copy();
                            SelectedRowTable.Rows.Clear();
                            foreach (DataRow drLic in MELDADEX.ProdLicense.Rules.Global._dataset.Tables[0].Rows)
                            {
                                if (Convert.ToString(drLic["Expiry"]) == "Lifetime")
                                {
                                    if (Convert.ToInt32(drLic["ProductNumber"]) == (int)grid.ActiveRow.Cells["ProductNumber"].Value && Convert.ToBoolean(drLic["Basepack"]) == (bool)grid.ActiveRow.Cells["Basepack"].Value && Convert.ToInt32(drLic["Availableseats"]) > 0 && Convert.ToString(drLic["LicenseType"]) == Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value))
                                    {
                                        SelectedRowTable.Rows.Add(drLic.ItemArray);
                                    }

                                }
                                else if (Convert.ToString(grid.ActiveRow.Cells["Expiry"].Value) == "Lifetime")
                                {
                                    if (Convert.ToInt32(drLic["ProductNumber"]) == (int)grid.ActiveRow.Cells["ProductNumber"].Value && Convert.ToBoolean(drLic["Basepack"]) == (bool)grid.ActiveRow.Cells["Basepack"].Value && Convert.ToInt32(drLic["Availableseats"]) > 0 && Convert.ToString(drLic["LicenseType"]) == Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value))
                                    {
                                        SelectedRowTable.Rows.Add(drLic.ItemArray);
                                    }

                                }
                                else if (Convert.ToDateTime(drLic["Expiry"]) > System.DateTime.Now && Convert.ToInt32(drLic["ProductNumber"]) == (int)grid.ActiveRow.Cells["ProductNumber"].Value && Convert.ToBoolean(drLic["Basepack"]) == (bool)grid.ActiveRow.Cells["Basepack"].Value && Convert.ToInt32(drLic["Availableseats"]) > 0 && Convert.ToDateTime(drLic["Expiry"]) == Convert.ToDateTime(grid.ActiveRow.Cells["Expiry"].Value) && Convert.ToString(drLic["LicenseType"]) == Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value))
                                {

                                    // Reached only when the pool row is dated and has not yet
                                    // expired, compared with the current time rather than
                                    // midnight, and its expiry equals the selected row's expiry
                                    // exactly.
                                    SelectedRowTable.Rows.Add(drLic.ItemArray);
                                }
                            }
                            if ((SelectedRowTable != null) && SelectedRowTable.Rows.Count > 0)
                            {
                                // The earliest CreatedAt wins, as in EditRecord. With no match,
                                // the token is an empty string.
                                LicenceAgreement = Convert.ToString(SelectedRowTable.Rows.Cast<DataRow>().OrderBy(dr => Convert.ToDateTime(dr["CreatedAt"])).FirstOrDefault()["token"]);
                            }
                            else
                            {
                                LicenceAgreement = string.Empty;
                            }

                            // Producttype is hidden in the layout but still present in the row
                            // data. The MELDADEX flag is set on every activation, so a previous value
                            // never carries over.
                            if (Convert.ToString(grid.ActiveRow.Cells["Producttype"].Value) == "MELDADEX")
                            {
                                MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct = true;
                            }
                            else
                            {
                                MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct = false;
                            }
                            // Same license-type mapping as EditRecord. A text that is neither an
                            // NFR label nor an EnumLicenseType name makes Enum.Parse throw.
                            if (Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value) == "Perpetual-NFR")
                            {
                                MELDADEX.ProdLicense.Rules.Global.LicType = EnumLicenseType.Perpetual;
                            }
                            else if (Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value) == "Subscription-NFR" || Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value) == "Diagnostic-NFR")
                            {
                                MELDADEX.ProdLicense.Rules.Global.LicType = EnumLicenseType.Subscription;
                            }
                            else
                            {
                                MELDADEX.ProdLicense.Rules.Global.LicType = (EnumLicenseType)Enum.Parse(typeof(EnumLicenseType), Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value));
                            }
                            // Unlike EditRecord, Availableseats goes through Convert.ToInt32 here.
                            // ProductNumber is still unboxed as int and must be a boxed int.
                            using (LicenseForm frm = new LicenseForm() { productnumber = (int)grid.ActiveRow.Cells["ProductNumber"].Value, CustomerNumber = Convert.ToInt32(grid.ActiveRow.Cells["Customernumber"].Value), availableSeats = Convert.ToInt32(grid.ActiveRow.Cells["Availableseats"].Value), Token = LicenceAgreement, _DiagnosticNFR = Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value) == "Diagnostic-NFR" ? true : false })
                            {
                                // Set before ShowDialog, so the shared flag matches this row while
                                // the form is open.
                                MELDADEX.ProdLicense.Rules.Global.DiagnosticsNFR = Convert.ToString(grid.ActiveRow.Cells["Licensetype"].Value) == "Diagnostic-NFR" ? true : false;

                                DialogResult result = frm.ShowDialog();

                                // As in EditRecord, a shared activity flag set during the dialog
                                // triggers a refresh and is then cleared.
                                if (MELDADEX.ProdLicense.Rules.Global.IsActivityPerform)
                                {
                                    _controller.RefreshDataAsync();
                                }

                                MELDADEX.ProdLicense.Rules.Global.IsActivityPerform = false;
                            }
                        }
                    }
                    break;
                // Changes store details after a one-time code check. The steps run in order:
                // refuse partner logins in diagnostics mode, require a product key, ask for
                // confirmation, request the code, read it, verify it, run the validation before
                // relicensing, and show the store-details form.
                case "EditStore":
                    {
                        if (MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
                        {
                            if (MELDADEX.ProdLicense.Rules.Global.IsDistributorLogin || MELDADEX.ProdLicense.Rules.Global.IsResellerLogin)
                            {
                                MessageBox.Show(@" You can not use this function when diagnostics has ran on this database.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                        using (var conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                        {
                            conn.Open();
                            // A null or empty product key means the store is not registered, so
                            // the action stops with a notice.
                            if (string.IsNullOrEmpty(MELDADEX.ProdLicense.Rules.Global.GetProductKey(conn)))
                            {
                                MessageBox.Show(@"The store has not registered,This option is for registered store only.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                        // Only an explicit No stops here. With YesNo buttons, any other answer is
                        // Yes.
                        if (MessageBox.Show(Properties.Resource1.MSG_STORE_CHANGE, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            break;
                        }
                        {
                            // A null return from GetOTPEmails stops the action silently. Any text
                            // it returns is shown to the user before the code dialog opens.
                            string strErrorMsg = _controller.GetOTPEmails();
                            if (strErrorMsg == null)
                            {
                                break;
                            }
                            MessageBox.Show(strErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            using (FrmEnterOTP frmOTPEmails = new FrmEnterOTP())
                            {
                                if (frmOTPEmails.ShowDialog() == DialogResult.OK)
                                {
                                    DialogResult = DialogResult.OK;
                                }

                                // If the code dialog is cancelled or left blank, the action ends
                                // here.
                                if (string.IsNullOrEmpty(frmOTPEmails.OTP))
                                {
                                    break;
                                }

                                string strErrorResult = _controller.VerifyOTP(frmOTPEmails.OTP);

                                // A null verification reply stops silently. Any other text is
                                // checked against the success message below.
                                if (strErrorResult == null)
                                {
                                    break;
                                }

                                try
                                {
                                    // Quotation marks are stripped before comparing, so a reply
                                    // that arrives as a quoted string still matches the exact
                                    // success text.
                                    if (strErrorResult.Replace("\"", "") == "Code validated successfully")
                                    {
                                        using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                                        {
                                            // A ValidationException from this block is shown by
                                            // the catch below, and the store-details form is then
                                            // not opened.
                                            Common.LicenseManager.ValidateBeforeReLicense(conn);
                                        }
                                        frmStoreDetails frm = new frmStoreDetails(false);
                                        if (frm.ShowDialog() == DialogResult.OK)
                                        {
                                            // On OK, the grid form raises its store-change
                                            // notification and this manager's DialogResult becomes
                                            // OK.
                                            GFrm.RaiseStoreChangeDetails();
                                            DialogResult = DialogResult.OK;
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(@"Entered invalid code,Please contact your partner or place of purchase for further assistance.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                                catch (ValidationException validEx)
                                {
                                    MessageBox.Show(validEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }

                            }
                        }



                    }
                    break;
                // Switches diagnostics mode according to the shared flag. In diagnostics mode it
                // restores the license; otherwise it offers a database backup and then enters
                // diagnostics mode. SQL errors, access errors and all other exceptions are each
                // shown in a message box.
                case "Diagnostics":
                    {
                        try
                        {
                            if (MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
                            {
                                using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                                {
                                    conn.Open();
                                    string[] licenseSerials = null;
                                    // The serials are read before DeleteLicensesData runs, so the
                                    // deactivation receives the keys that existed before the
                                    // deletion. PerformDeactivateMLMLicenseAsync opens its own
                                    // connection.
                                    licenseSerials = MELDADEX.ProdLicense.Rules.Global.GetLicneseKeys(conn).ToArray();
                                    PerformDeactivateMLMLicenseAsync(true, licenseSerials);
                                    MELDADEX.ProdLicense.Rules.Global.DeleteLicensesData(conn);
                                    // Only a successful RestoreLicense clears the flag and resets
                                    // the caption and icon. Both outcomes are reported with the
                                    // same action code and different text.
                                    if (MELDADEX.ProdLicense.Rules.Global.RestoreLicense(conn))
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform = false;
                                        toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.Caption = "Diagnostics";
                                        toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.AppearancesSmall.Appearance.Image = Resource1.Diagnostics3_48;
                                        MessageBox.Show(@"The license has been restored sucessfully.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.MLMLicenseRestored,
                                                                                       Storetype.PPlus,
                                                                                       string.Empty,
                                                                                       @"The license has been restored sucessfully.",
                                                                                       false);
                                        MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform = false;
                                        // RefreshLayout and a data reload follow every successful
                                        // switch, in either direction.
                                        RefreshLayout();
                                        _controller.RefreshDataAsync();
                                    }
                                    else
                                    {
                                        MessageBox.Show(@"The restore license has not completed.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.MLMLicenseRestored,
                                                                                       Storetype.PPlus,
                                                                                       string.Empty,
                                                                                       @"The restore license has not completed.",
                                                                                       false);
                                    }
                                }
                            }
                            else if (!MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
                            {
                                using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                                {
                                    conn.Open();
                                    SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(conn.ConnectionString);
                                    // For example, a catalog named Store01 is backed up to
                                    // <CommonApplicationData>\SelneRia\Store01.bak.
                                    string strBackupPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", sb.InitialCatalog + ".bak");
                                    // The backup is optional. The success notice appears only when
                                    // BackUpDatabase returns "-1". Any other return value gives no
                                    // message, and diagnostics still goes ahead.
                                    if (DialogResult.Yes == MessageBox.Show(@"Do you want to take backup of connected database.", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                    {
                                        if (MELDADEX.ProdLicense.Rules.Global.BackUpDatabase(conn, strBackupPath) == "-1")
                                        {
                                            MessageBox.Show(@"The database has been backup successfully at path " + strBackupPath, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }

                                    }
                                }
                                // Diagnostics runs after the connection above has been closed. On
                                // success the flag is set and the tool switches to Restore License
                                // with the matching icon.
                                if (MELDADEX.ProdLicense.Rules.Global.Diagnostics(false))
                                {
                                    MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform = true;
                                    toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.Caption = "Restore License";
                                    toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.AppearancesSmall.Appearance.Image = Resource1.Diagnostics1_48;
                                    MessageBox.Show(@"The diagnostics demo licenses has been activated.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.MLMLicenseDiagnosticMode,
                                                                                   Storetype.PPlus,
                                                                                   string.Empty,
                                                                                   @"The diagnostics demo licenses has been activated.",
                                                                                   false);
                                    RefreshLayout();
                                    _controller.RefreshDataAsync();

                                }
                                else
                                {
                                    MessageBox.Show(@"The diagnostics has not completed.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.MLMLicenseDiagnosticMode,
                                                                                   Storetype.PPlus,
                                                                                   string.Empty,
                                                                                   @"The diagnostics has not completed.",
                                                                                   false);
                                }
                            }
                        }
                        catch (SqlException SqlEx)
                        {
                            MessageBox.Show(SqlEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    break;
                // Resets the store's licenses after two confirmations and a one-time code. A
                // successful reset ends the application.
                case "ResetStore":
                    {
                        using (var conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                        {
                            conn.Open();
                            // An unregistered database is refused here, and the user is pointed to
                            // the order portal instead.
                            if (string.IsNullOrEmpty(MELDADEX.ProdLicense.Rules.Global.GetProductKey(conn)))
                            {
                                MessageBox.Show(@"You can not use this function when database has not registered.Please use order portal to reset the store.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                        // Both prompts must be answered Yes. The || short-circuits, so a No to the
                        // first prompt skips the second.
                        if (MessageBox.Show(Properties.Resource1.MSG_RESET_STORE, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes ||
                            MessageBox.Show(@"Once reset, the previous license will no longer be valid.Do you want to reset store?", Properties.Resource1.LBL_StockTake, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            break;
                        }
                        using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                        {
                            conn.Open();
                            // Unlike EditStore, requesting and verifying the code go through
                            // Global rather than the controller. A null reply stops the action,
                            // and any other text is shown.
                            string strErrorMsg = MELDADEX.ProdLicense.Rules.Global.GetOTPResetStoreEmails();
                            if (strErrorMsg == null)
                            {
                                break;
                            }
                            MessageBox.Show(strErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            // The dialog's own result is not checked. Only its OTP text decides
                            // whether to continue.
                            FrmEnterStoreResetOTP frmOTPEmails = new FrmEnterStoreResetOTP();
                            frmOTPEmails.ShowDialog();

                            if (string.IsNullOrEmpty(frmOTPEmails.OTP))
                            {
                                break;
                            }

                            string strErrorResult = MELDADEX.ProdLicense.Rules.Global.VerifyOTP(frmOTPEmails.OTP);

                            if (strErrorResult == null)
                            {
                                break;
                            }

                            try
                            {
                                if (strErrorResult.Replace("\"", "") == "Code validated successfully")
                                {
                                    Stores storesStore = new Stores();
                                    string strStoreRef = string.Empty;
                                    // Only the two keys are filled, from GenerateKey over the open
                                    // connection. The other fields are empty strings. Both
                                    // timestamps use DateTime.Now.ToString, so their format
                                    // follows the current culture.
                                    storesStore = new Stores
                                    {
                                        store_id = string.Empty,
                                        store_name = string.Empty,
                                        store_phone = string.Empty,
                                        store_postal_code = string.Empty,
                                        store_state = string.Empty,
                                        store_key = GenerateKey.StoreKey(conn),
                                        store_email = string.Empty,
                                        store_country = string.Empty,
                                        store_city = string.Empty,
                                        store_address = string.Empty,
                                        account_key = GenerateKey.DatabaseKey(conn),
                                        created_at = DateTime.Now.ToString(),
                                        updated_at = DateTime.Now.ToString()
                                    };
                                    // The store key is kept for the activity report text below.
                                    strStoreRef = storesStore.store_key;
                                    string resultstring = MELDADEX.ProdLicense.Rules.Global.RequestResetStore(storesStore);
                                    // Success is detected by exact equality with the service reply
                                    // text. Any other reply is shown to the user as it is.
                                    if (resultstring == "Store licenses reset successfully.")
                                    {
                                        // Reseller is checked before distributor, so a session
                                        // flagged as both is reported as reseller. Example text:
                                        // "Store licenses reset.Reseller Number:" + ResellerNo +
                                        // "StoreKey" + key, joined with no separators.
                                        if (MELDADEX.ProdLicense.Rules.Global.IsResellerLogin)
                                        {
                                            MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.MLMStoreReset,
                                                                                           Storetype.PPlus,
                                                                                           string.Empty,
                                                                                           "Store licenses reset.Reseller Number:" + MELDADEX.ProdLicense.Rules.Global.ResellerNo + "StoreKey" + strStoreRef,
                                                                                           false);
                                        }
                                        else if (MELDADEX.ProdLicense.Rules.Global.IsDistributorLogin)
                                        {
                                            MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.MLMStoreReset,
                                                                                           Storetype.PPlus,
                                                                                           string.Empty,
                                                                                           "Store licenses reset.Distributor Number :" + MELDADEX.ProdLicense.Rules.Global.DistributorNo + "StoreKey" + strStoreRef,
                                                                                           false);
                                        }
                                        else
                                        {
                                            MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.MLMStoreReset,
                                                                                           Storetype.PPlus,
                                                                                           string.Empty,
                                                                                           "Store licenses reset.Customer Number :" + MELDADEX.ProdLicense.Rules.Global.CustomerNo + "StoreKey" + strStoreRef,
                                                                                           false);
                                        }
                                        // The notice asks for a restart, and the application then
                                        // exits.
                                        MessageBox.Show(resultstring + @" Please restart the application to take effect.", "Multi License Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        Application.Exit();
                                        Application.ExitThread();
                                    }
                                    else
                                    {
                                        MessageBox.Show(resultstring, "Multi License Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(@"Entered invalid code,Please contact your partner or place of purchase for further assistance.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            catch (ValidationException validEx)
                            {
                                MessageBox.Show(validEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                    }
                    break;
                // Saves the current grid layout. It clears IsRestoreGridLayout, replaces listData
                // with a new instance over fresh settings, and saves the data read from the grid's
                // DisplayLayout.
                case "Memorize":
                    {
                        MELDADEX.ProdLicense.Rules.Global.IsRestoreGridLayout = false;
                        var info = new FormLayoutSettings();
                        listData = new rrListDataExt(info);
                        // The new listData stays in the field, so later sort checks read
                        // RecLimitType from it.
                        listData.SaveLayout(new rrListLayoutExt(grid.DisplayLayout, true).GetData());
                        MessageBox.Show(@"The grid layout saved successfully.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;
                // Shows the About box with the server and database name when the configuration can
                // be read. A null result still shows the box, just without them.
                case "About":
                    using (frmAbout frm = new frmAbout())
                    {
                        var result = ConfigurationManagement.ReadMLM(null, rrappConfigurationType.Database);
                        if (result != null) { frm.Init(result.Database.Server, result.Database.Name, "Multi License Module"); }
                        frm.ShowDialog();
                    }
                    break;
                // Opens the database wizard modally, but only for a registered store, using the
                // same product-key check as EditStore.
                case "DatabaseWizard":
                    {
                        using (var conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                        {
                            conn.Open();
                            if (string.IsNullOrEmpty(MELDADEX.ProdLicense.Rules.Global.GetProductKey(conn)))
                            {
                                MessageBox.Show(@"The store has not registered,This option is for registered store only.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                        using (frmDatabaseWizard frm = new frmDatabaseWizard())
                        {
                            frm.ShowDialog();
                        }
                    }
                    break;
                case "Help":
                    showHelp();
                    break;
            }
        }
        /// <summary>
        /// If the file exists, adds an Allow FullControl rule for the World SID to the file's
        /// access list and writes the list back. Exceptions while adding or saving the rule are
        /// swallowed, and a missing file is skipped without notice.
        /// </summary>
        private void UpdateConfigSecurity(string FilePath)
        {
            if (File.Exists(FilePath))
            {
                System.Security.AccessControl.FileSecurity fSecurity = File.GetAccessControl(FilePath);
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                fSecurity.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));

                try
                {
                    fSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(everyone, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
                    File.SetAccessControl(FilePath, fSecurity);
                }
                catch (Exception)
                { }
            }
        }
        /// <summary>
        /// Opens its own connection, forwards to
        /// LicenseManager.PerformDeactivateLicenseForDiagnostics with the given flag and serials,
        /// and returns that call's result. It runs synchronously on the caller's thread.
        /// </summary>
        public DeactivateReturn PerformDeactivateMLMLicenseAsync(bool deactivateSelectedOnly, params string[] licenseSerials)
        {
            DeactivateReturn result = null;
            using (var conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
            {
                conn.Open();

                result = Common.LicenseManager.PerformDeactivateLicenseForDiagnostics(conn, deactivateSelectedOnly, licenseSerials);

                conn.Close();
            }
            return result;

        }
        /// <summary>
        /// Copies the controller's Title into the host form's caption when a host form exists.
        /// </summary>
        private void EnableDisableToolbarControls()
        {
            if (_parentForm != null)
            {
                _parentForm.Text = _controller.Title;
                var toolBar = (UltraToolbarsManager)((GridForm)_parentForm).ToolBar;
            }
        }

        private async void UltraGrid_AfterCellUpdate(object sender, CellEventArgs e)
        {
        }

        /// <summary>
        /// On Closing, the shared batch id on the controller class is set back to 0.
        /// </summary>
        private void OnFormClosing(object sender, CancelEventArgs e)
        {
            MultiLicensingGridController.intBatchID = 0;
        }

        private async void OpenList()
        {
        }

        private async void OpenBatchModeOptionForm()
        {
        }

        /// <summary>
        /// Each exported row skips its child rows, so a document export contains only the rows
        /// themselves.
        /// </summary>
        private void UltraGridExport_InitializeRow(object sender, DocumentExportInitializeRowEventArgs e)
        {
            e.SkipDescendants = true;
        }


        #region Initialization



        /// <summary>
        /// Sets up both save dialogs with no create or overwrite prompts, starting in the user's
        /// documents folder. Filters come in description|pattern pairs: .xls, .xlsx and all files
        /// for spreadsheets, and .pdf and all files for documents.
        /// </summary>
        private void InitializeComponent2()
        {
            saveFileExcel.CreatePrompt = false;
            saveFileExcel.OverwritePrompt = false;
            saveFileExcel.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileExcel.Filter = "Excel Files (*.xls)|*.xls|(.xlsx)|*.xlsx|All files (*.*)|*.*";


            saveFilePDF.CreatePrompt = false;
            saveFilePDF.OverwritePrompt = false;
            saveFilePDF.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFilePDF.Filter = "Portable Document Files (*.pdf)|*.pdf|All files (*.*)|*.*";


        }



        #endregion


        /// <summary>
        /// Opens the compiled help file from the application's startup folder, with the host form
        /// as owner. If the file is missing, nothing is shown.
        /// </summary>
        private void showHelp()
        {
            string appPath = Application.ExecutablePath;
            string helpPath = System.IO.Path.Combine(Application.StartupPath, "Multi License Module Store.chm");
            if (System.IO.File.Exists(helpPath))
            {
                Help.ShowHelp(_parentForm, helpPath);
            }


        }

        void Diagonostics()
        {

        }
    }
}
