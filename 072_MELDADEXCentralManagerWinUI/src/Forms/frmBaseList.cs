/*
 * Shows one database table as a sortable, filterable grid list with a ribbon of record, filter and
 * layout tools, a type-ahead search box and an OK/Cancel panel for lookups. Initialize must run
 * first to build the table view; Open then resets filters and lets FillData create, fill and bind
 * the DataSet once per load. Toolbar clicks, sort changes and position changes reach virtual hooks
 * that subclasses override. Each data change ends in DatasetChanged, which updates tool states and
 * raises StatusChanged or writes the status bar. SynchRecord merges or deletes single rows after a
 * card form edits them, and Navigate moves that card between rows.
 */
namespace MELDADEX.Central.Manager.WinUI.Forms {
    using MELDADEX.APP.BO;
    using MELDADEX.APP.Common;
    using MELDADEX.APP.DB;
    using MELDADEX.APP.Forms;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.Services;
    using MELDADEX.Central.Manager.WinUI.ViewManagers;
    using MELDADEX.Framework;
    using MELDADEX.RMS.AR.BO;
    using MELDADEX.RMSPOP.Common;
    using MELDADEX.RMSPOP.DB;
    using MELDADEX.RMSPOP.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinToolbars;
    using Dialog = MELDADEX.APP.Forms.Dialog;
    using FrmBase = MELDADEX.APP.Forms.frmBase;
    using MELDADEX.Central.Manager.WinUI.Forms.Layout;
    using GridHelper2 = MELDADEX.APP.Forms.GridHelper;
    using ResAppText = MELDADEX.APP.Common.ResAppText;
    using CancellException = MELDADEX.APP.Core.CancelException;
    using ValidationException = MELDADEX.APP.Core.ValidationException;

    /// <summary>
    /// Summary description for frmList.
    /// </summary>
    public class frmBaseList : FrmBase, IMDIChild, IParentFormV2, IParentForm, IParentNavigator {
        // Track the timestamp of the last fetch.
        protected DateTime _lastFetch = DateTime.MinValue;

        // Track the timestamp of the last open.
        protected DateTime _lastStamp = DateTime.MinValue;

        // Form components.
        protected Panel pnlGrid;
        /// <summary>
        /// Type-ahead box: each text change jumps to the first matching row, and Return with text
        /// passes the text and the primary sort column to SearchExtended.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSearch;
        protected Panel pnlCommand;
        protected Panel pnlEditCard;
        private Infragistics.Win.Misc.UltraButton cmdOK;
        private Infragistics.Win.Misc.UltraButton cmdCancel;

        /// <summary>
        /// Container that owns the toolbars manager; Dispose releases it with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // Maintained user-defined filters.
        protected rrFilterConditions _userflt;
        /// <summary>
        /// Filter dialog created on the first ShowFilter call and reused afterwards; FormUnloaded
        /// disposes it.
        /// </summary>
        private frmFilter _formFilter;

        // The list object being drilled down.
        protected boBaseList _list;
        /// <summary>
        /// Last load state passed to LayoutLoad; RefreshData(int) compares it with the list's new
        /// state to decide whether the layout must be redone.
        /// </summary>
        private ListLoadState _loadtype;

        // The dataset that is link to the grid.
        protected DataSet _listData;
        /// <summary>
        /// Scratch DataSet that FillRecUpdate fills with the single changed record before
        /// SynchRecord merges it into _listData.
        /// </summary>
        protected DataSet _listCopy;
        /// <summary>
        /// CurrencyManager over the bound table; it is null until InitDataset runs, so most readers
        /// check it before use.
        /// </summary>
        protected CurrencyManager _listMng;

        // The table view that governs the list.
        protected rrTableView _listView;
        /// <summary>
        /// Set by FillData after a fill and cleared by ResetData, so repeated Open calls without a
        /// reset skip the database.
        /// </summary>
        protected bool _dataloaded;
        /// <summary>
        /// True while the search box holds text the user typed; UpdateSearchText leaves the text
        /// alone while it is set.
        /// </summary>
        private bool _searchMode;
        /// <summary>
        /// Set by LayoutForm; in lookup mode a row double-click selects the record instead of
        /// editing it.
        /// </summary>
        protected bool _lookupMode;
        /// <summary>
        /// When true, ResetData keeps the current user filters instead of restoring the saved
        /// _userflt set.
        /// </summary>
        protected bool _keepFilter;
        private Translate objTrans;

        /// <summary>
        /// Column the navigator reads to get the current record id; it becomes "ID" on the first
        /// navigation if a subclass leaves it null.
        /// </summary>
        protected string KeyColumn;

        // Find expression.
        private frmSearch _formSearch;
        /// <summary>
        /// Toolbar keys looked up by ToolBarMenu and ToolBarMain.
        /// </summary>
        private const string MAIN_MENU = "MainMenu";
        private const string MAIN_TOOL = "MainToolbar";

        // The grid view manager object.
        protected readonly GridViewManager _gvm;
        // Form components.
        protected Panel pnlSearch;
        protected Label lblSearch;

        // Additional toolbar items.
        public const string TOOL_FltPopupLimit = "Limit";

        // Form style data.
        private FormLayoutSettings _formData;
        /// <summary>
        /// Last sort sent to the view, encoded as "key:desc", e.g. "Name:False" for Name ascending,
        /// or null for no sort; ApplySortOrder skips the query change when it is unchanged.
        /// </summary>
        private string _sortOrder;
        protected Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid;
        /// <summary>
        /// Toolbars manager holding the ribbon and the grid context menu; subclasses reach it
        /// through _toolBar.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraTB;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        /// <summary>
        /// Status bar with panel RW for the entry count and FL for filter text; FormLoaded shows it
        /// only when the form has no MDI parent.
        /// </summary>
        protected Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraSB;
        /// <summary>
        /// When any handler is attached, NotifyStatus raises this event instead of writing to the
        /// status bar.
        /// </summary>
        public event StatusChangeEventHandler StatusChanged;

        /// <summary>
        /// Returns 0 here; subclasses override it to report their record, and ParentRecordID
        /// follows it unless overridden too.
        /// </summary>
        public virtual int RecordID => 0;

        public virtual int ParentRecordID => RecordID;
        /// <summary>
        /// Access flags ANDed into the record tool states by UpdateEditStatus; each starts as true.
        /// </summary>
        protected bool _hasAccessAdd = true;
        protected bool _hasAccessEdit = true;
        protected bool _hasAccessDelete = true;
        protected bool _hasAccessCopy = true;
        protected bool _hasAccessBBEdit = true;
        /// <summary>
        /// Builds the controls first, because the view manager needs ultraGrid and _formData to
        /// exist and AssignLabel needs the ribbon tools created by InitializeComponent.
        /// </summary>
        public frmBaseList() {
            objTrans = new Translate();
            //
            // Required for Windows Form Designer support.
            //
            InitializeComponent();

            //This will be true by default on all Ribbon tools except those 
            //if false on a specific tool, it will get hided the toolbar items in the File menu popup. 
            _toolBar.CreationFilter = new HideFileMenuCreationFilter();
            // Return in the search box starts the extended search hook.
            this.txtSearch.KeyDown += TxtSearch_KeyDown;
            ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.ExternalSortSingle;
            ultraGrid.DrawFilter = new NoFocusRectDrawFilter();
            _formData = new FormLayoutSettings();
            // The view manager gets the layout settings, the grid, GetGridLayout as its layout
            // source and InitSortOrder as its reset-sort callback; the PopupWithLimit limit type
            // keeps ApplySortOrder and ValidateSortOrder active, since both return early only for
            // LoadAll.
            _gvm = new GridViewManager(new rrListDataExt(_formData) { RecLimitType = rrListRecLimitType.PopupWithLimit },
                    ultraGrid, GetGridLayout,
                    () => InitSortOrder());
            // Defaults for every list: columns auto-fit both ways and grouping is allowed.
            _gvm.Data.DefaultSettings.AutoFit = rrGridAutoFit.Both;
            _gvm.Data.DefaultSettings.GroupBy = true;
            // The manager gets the search panel and calls back into the SettingsChanged and
            // RefreshLayout hooks, which do nothing in this class.
            _gvm.SearchBox = pnlSearch;
            _gvm.OnSettingsChange = SettingsChanged;
            _gvm.OnLayoutChange = RefreshLayout;

            // The grid context menu is built on the same toolbars manager, so its clicks reach
            // ToolbarClicked and fall into the GridMenuManager default case.
            GridMenuManager.CreateMenu(ultraTB);
            ultraTB.SetContextMenuUltra(ultraGrid, "GridMenu");


            ((System.ComponentModel.ISupportInitialize)(ultraGrid)).BeginInit();
            // Options set between BeginInit and EndInit are applied together; they replace values
            // InitializeComponent set for the same properties, such as RowSelectors and
            // CellClickAction.
            this.ultraGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ultraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.ultraGrid.DisplayLayout.UseFixedHeaders = true;
            this.ultraGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.CopyWithHeaders;
            this.ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            // Extended selection lets users pick several rows, while DelRowBase and EditRowBase
            // act on the active row.
            this.ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.ultraGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.ultraGrid.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Cell;
            this.ultraGrid.DisplayLayout.Override.FilterOperandStyle = Infragistics.Win.UltraWinGrid.FilterOperandStyle.UseColumnEditor;
            this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            // The grid allows adding but not cell edits or deletes; record changes go through the
            // ribbon tools and the hooks.
            ultraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            ultraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            ultraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;

            ultraGrid.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;

            ((System.ComponentModel.ISupportInitialize)(ultraGrid)).EndInit();
            ultraGrid.DrawFilter = new NoFocusRectDrawFilter();
            // Layout, sort, double-click and resize events are attached after EndInit so they see
            // the final grid settings.
            ultraGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(ultraGrid_InitializeLayout);
            ultraGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(ultraGrid_AfterSortChange);
            ultraGrid.DoubleClick += new EventHandler(ultraGrid_DoubleClick);
            ultraGrid.SizeChanged += new EventHandler(ultraGrid_SizeChanged);

            // Hide the exit tool bar and its button
            _toolBar.Ribbon.Tabs["HOME"].Groups["Exit"].Visible = false;
            _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = true;
            // Reapplies localized captions now that every tool exists.
            AssignLabel();
        }
        /// <summary>
        /// Only Return with non-empty text acts; the search column is the primary sort column, the
        /// same one the fast search label names.
        /// </summary>
        private void TxtSearch_KeyDown(object sender, KeyEventArgs e) {
            if (!string.IsNullOrEmpty(txtSearch.Text) && e.KeyCode == System.Windows.Forms.Keys.Return) {
                Infragistics.Win.UltraWinGrid.UltraGridColumn column = ultraGrid.DisplayLayout.Bands[0].SortedColumns[0];
                if (column == null) {
                    return;
                }
                SearchExtended(column.Key, txtSearch.Text);
            }
        }
        /// <summary>
        /// Extended search hook for subclasses; empty here, so Return adds nothing to the
        /// type-ahead search.
        /// </summary>
        protected virtual void SearchExtended(string searchColumn, string searchCriteria) {
        }
        /// <summary>
        /// Sets localized captions on the OK/Cancel buttons, the HOME tab, its groups and each tool
        /// by key; a key missing from the Tools or Groups collections would throw, so these keys
        /// must match those created in InitializeComponent.
        /// </summary>
        private void AssignLabel() {

            cmdOK.Text = AppResource.CMD_OK;
            cmdCancel.Text = AppResource.CMD_CANCEL;
            _toolBar.Ribbon.Tabs["HOME"].Caption = AppResource.LBL_HOME;
            _toolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Caption = AppResource.LBL_DATA_OPT;
            _toolBar.Ribbon.Tabs["HOME"].Groups["Filter"].Caption = AppResource.LBL_FILTER;
            _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Caption = AppResource.LBL_LIST_OPTIONS;
            _toolBar.Ribbon.Tabs["HOME"].Groups["Exit"].Caption = AppResource.CMD_CLOSE;
            _toolBar.Ribbon.Tabs["HOME"].Groups["REFRESH"].Caption = AppResource.LBL_REFRESH;    
            _toolBar.Tools["Options"].SharedProps.Caption = AppResource.GRPBOX_OPTIONS;
            _toolBar.Tools["RecAdd"].SharedProps.Caption = AppResource.LBL_NEW;
            _toolBar.Tools["RecEdit"].SharedProps.Caption = AppResource.ATN_Edit;
            _toolBar.Tools["RecDel"].SharedProps.Caption = AppResource.ATN_Delete;
            _toolBar.Tools["RecCopy"].SharedProps.Caption = AppResource.BTN_COPY;
            _toolBar.Tools["FltAdd"].SharedProps.Caption = AppResource.MNU_REC_ADD;
            _toolBar.Tools["FltDel"].SharedProps.Caption = AppResource.TXT_ACTION_REMOVE;
            _toolBar.Tools["GridPrint"].SharedProps.Caption = AppResource.ATN_Print;
            _toolBar.Tools["GridExport1"].SharedProps.Caption = AppResource.LBL_EXPORT_TO_EXCEL;
            _toolBar.Tools["GridExport2"].SharedProps.Caption = AppResource.LBL_EXPORT_TO_PDF;
            _toolBar.Tools["GridOpt"].SharedProps.Caption = AppResource.FRM_LISTSET;
            _toolBar.Tools["GridView"].SharedProps.Caption = AppResource.FRM_LISTVIEW;
            _toolBar.Tools["GridSave"].SharedProps.Caption = AppResource.LBL_MEMORIZE;
            _toolBar.Tools["Refresh"].SharedProps.Caption = AppResource.LBL_REFRESH;
            _toolBar.Tools["GridFilt"].SharedProps.Caption = AppResource.LBL_REFRESH + " " + AppResource.LBL_FILTERS;
            _toolBar.Tools["GridSort"].SharedProps.Caption = AppResource.LBL_RESET_VIEW;
            _toolBar.Tools["ListFind"].SharedProps.Caption = AppResource.FRM_LIST_SEARCH2;
        }

        protected UltraToolbar ToolBarMain { get { return ultraTB.Toolbars[MAIN_TOOL]; } }
        protected UltraToolbar ToolBarMenu { get { return ultraTB.Toolbars[MAIN_MENU]; } }
        /// <summary>
        /// Supplies saved grid layouts to the view manager by index; null means no saved layout.
        /// </summary>
        protected virtual rrListLayout GetGridLayout(int index) {
            return null;
        }
        /// <summary>
        /// Called by the view manager when its layout changes; empty by default.
        /// </summary>
        protected virtual void RefreshLayout() {
        }

        protected virtual void SettingsChanged() {
        }


        /// <summary>
        /// Called after each sort change so subclasses can refresh their find text.
        /// </summary>
        protected virtual void DisplayFindLabel() {
            // Do nothing.
        }


        /// <summary>
        /// Moves the active row for a card form and returns the key of the row that ends up active,
        /// or 0. Actions 1 to 4 mean first, previous, next and last sibling, applied only when the
        /// active row's key equals current; any other action keeps the active row.
        /// </summary>
        public int Navigate(int action, int current, int param) {

            // Nothing to move with no rows or no active row.
            if (_listMng.Count == 0 || ultraGrid.ActiveRow == null) {
                return 0;
            }

            int row = 0;

            try {
                UltraGridRow r = ultraGrid.ActiveRow;

                // Example: action 3 with current 42 and the active row keyed 42 moves to the next
                // sibling; if the active row is keyed 17, r stays on the active row.
                if (action != 0 && GridHelper.GetDataRowKey(r) == current) {
                    switch (action) {
                        case 1:   // First Sibling
                            r = ultraGrid.ActiveRow.GetSibling(SiblingRow.First, true);
                            break;
                        case 2:   // Previous Sibling
                            r = ultraGrid.ActiveRow.GetSibling(SiblingRow.Previous, true);
                            break;
                        case 3:   // Next Sibling
                            r = ultraGrid.ActiveRow.GetSibling(SiblingRow.Next, true);
                            break;
                        case 4:   // Last Sibling
                            r = ultraGrid.ActiveRow.GetSibling(SiblingRow.Last, true);
                            break;
                        default:
                            break;
                    }
                }

                if (r == null) {
                    return 0;
                }
                // Neighbour of r, the next sibling if there is one, else the previous; used only
                // when the resync fails and no row is active afterwards.
                UltraGridRow newRow = r;

                if (newRow.HasNextSibling(true)) {
                    newRow = newRow.GetSibling(SiblingRow.Next, true);
                }
                else {
                    newRow = newRow.GetSibling(SiblingRow.Previous, true);
                }
                // Row count before the resync, so a switch between empty and non-empty can be
                // detected afterwards.
                int key = (_listMng as CurrencyManager).Count;
                bool resync = true;

                // A row whose data object implements IRecordResync reloads itself and reports
                // success; rows without it count as resynced.
                IRecordResync r1 = GridHelper.GetDataRowObject(r) as IRecordResync;
                if (r1 != null) {
                    resync = r1.Resync();
                }

                if (resync) {
                    // After a resync the selection is cleared, the row moves to its sorted place
                    // and is activated, and its key becomes the result.
                    _listGrid.Selected.Rows.Clear();
                    r.RefreshSortPosition();
                    r.Activate();
                    row = GridHelper.GetDataRowKey(ultraGrid.ActiveRow);
                }
                else {
                    // If the count crossed zero in either direction, e.g. 1 before and 0 after,
                    // the delete, edit, print and copy tools are refreshed.
                    int keyLast = (_listMng as CurrencyManager).Count;
                    if (key == 0 && keyLast != 0 || key != 0 && keyLast == 0) {
                        UpdateListStatus();
                    }
                    NotifyStatus(StatusChangeReason.SelectionChanged);
                    // Tries to reactivate the original record by key, then falls back to the
                    // neighbour found earlier; the result stays 0 in this branch.
                    if (current != 0) {
                        GridHelper.ActivateRowByKey(_listGrid, current, false);
                    }
                    if (ultraGrid.ActiveRow == null) {
                        ultraGrid.ActiveRow = newRow;
                    }
                }
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
            return row;
        }

        /// <summary>
        /// Enables delete, edit, print and copy only when the list has rows; unlike
        /// UpdateEditStatus it ignores the access flags and view permissions.
        /// </summary>
        private void UpdateListStatus() {
            //
            // Update related action status.
            //
            _toolBar.Tools["RecDel"].SharedProps.Enabled = ((CurrencyManager)_listMng).Count > 0;
            _toolBar.Tools["RecEdit"].SharedProps.Enabled = ((CurrencyManager)_listMng).Count > 0;
            _toolBar.Tools["PRINT"].SharedProps.Enabled = ((CurrencyManager)_listMng).Count > 0;
            _toolBar.Tools["RecCopy"].SharedProps.Enabled = ((CurrencyManager)_listMng).Count > 0;
        }
        /// <summary>
        /// Resets the sort to the view's key column, ascending; with no view there is nothing to
        /// sort and it reports success.
        /// </summary>
        protected virtual bool InitSortOrder() {
            if (_listView != null)
                return InitSortOrder(_listView.KeyColumn, true);
            return true;
        }
        /// <summary>
        /// Clears grouping and sorts by the named column in the given direction, returning true.
        /// When the key is empty or not in the band, every sort is cleared and it returns false;
        /// e.g. a missing "Code" column leaves the grid unsorted.
        /// </summary>
        protected bool InitSortOrder(string key, bool ascending) {
            UltraGridBand band = ultraGrid.DisplayLayout.Bands[0];
            band.ClearGroupByColumns();

            UltraGridColumn column =
                (!string.IsNullOrEmpty(key) && band.Columns.Exists(key)) ?
                band.Columns[key] : null;

            if (column != null) {
                SortIndicator v = ascending ? SortIndicator.Ascending : SortIndicator.Descending;
                if (column.SortIndicator != v) {
                    column.SortIndicator = v;
                }
                return true;
            }

            if (band.SortedColumns.Count > 0) {
                band.SortedColumns.Clear();
            }

            return false;
        }

        /// <summary>
        /// Checks that the current sort can be passed to the query: exactly one sorted column, with
        /// a header tag and not used for grouping. Under LoadAll any sort is accepted.
        /// </summary>
        private bool ValidateSortOrder() {
            if (_gvm.Data.RecLimitType == rrListRecLimitType.LoadAll) {
                return true;
            }
            UltraGridBand band = ultraGrid.DisplayLayout.Bands[0];
            if (band.SortedColumns.Count != 1) {
                return false;
            }
            UltraGridColumn column = band.SortedColumns[0];
            if (column.Header.Tag == null || column.IsGroupByColumn) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the grid's single qualifying sort column to the view as the query order, or a null
        /// entry when none qualifies, using the same rules as ValidateSortOrder. Does nothing under
        /// LoadAll or when the encoded order matches the last one sent.
        /// </summary>
        private void ApplySortOrder() {
            if (_gvm.Data.RecLimitType == rrListRecLimitType.LoadAll) {
                return;
            }

            UltraGridBand band = ultraGrid.DisplayLayout.Bands[0];
            string o = null;
            string key = null;
            bool desc = false;
            if (band.SortedColumns.Count == 1) {
                UltraGridColumn column = band.SortedColumns[0];
                if (column.Header.Tag != null && !column.IsGroupByColumn) {
                    key = column.Key;
                    desc = (column.SortIndicator == SortIndicator.Descending);
                    // Example: Name sorted descending encodes as "Name:True".
                    o = string.Format("{0}:{1}", key, desc);
                }
            }
            if (_sortOrder == o) {
                // The sorting is already applied.
                return;
            }
            rrQueryOrderEntry e = null;
            if (!string.IsNullOrEmpty(key)) {
                e = new rrQueryOrderEntry(key, desc);
            }
            // With no qualifying column the array holds one null entry rather than being empty.
            _listView.ApplySortOrder(new rrQueryOrderEntry[] { e });
            _sortOrder = o;
        }
        /// <summary>
        /// Creates the search dialog once and reuses it, bringing it forward if it is already
        /// shown. If creating or showing fails, the dialog is disposed and cleared so the next call
        /// starts fresh, and the error goes on to ultraTB_ToolClick.
        /// </summary>
        private void GridSearch() {

            try {
                if (_formSearch == null) {
                    _formSearch = new frmSearch();
                    _formSearch.InitGrid(ultraGrid);
                }
                if (_formSearch.Visible) {
                    _formSearch.Activate();
                }
                else {
                    _formSearch.Show();
                }
            }
            catch (Exception) {
                if (_formSearch != null) {
                    _formSearch.Dispose();
                    _formSearch = null;
                }
                throw;
            }
        }

        /// <summary>
        /// Disposes the container, which owns the toolbars manager, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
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
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("PS");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecAdd");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecEdit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("REFRESH");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Filter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltAdd");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltDel");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");
            comboBoxTool1.SharedProps.Caption = "Status";
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FltSys");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup4 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("listOptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridPrint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ListFind");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup5 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("EXIT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltAdd");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltDel");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecAdd");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecEdit");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridPrint");
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PO_PRINT");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ListFind");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");
            comboBoxTool2.SharedProps.Caption = "Status";
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FltSys");
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBaseList));
            pnlGrid = new System.Windows.Forms.Panel();
            ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            pnlEditCard = new System.Windows.Forms.Panel();
            pnlSearch = new System.Windows.Forms.Panel();
            lblSearch = new System.Windows.Forms.Label();
            txtSearch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            pnlCommand = new System.Windows.Forms.Panel();
            cmdOK = new Infragistics.Win.Misc.UltraButton();
            cmdCancel = new Infragistics.Win.Misc.UltraButton();
            _frmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(components);
            _frmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ultraSB = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            pnlGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ultraGrid).BeginInit();
            pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtSearch).BeginInit();
            pnlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ultraTB).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ultraSB).BeginInit();
            SuspendLayout();
            // 
            // pnlGrid
            // 
            pnlGrid.Controls.Add(ultraGrid);
            pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlGrid.Location = new System.Drawing.Point(8, 181);
            pnlGrid.Name = "pnlGrid";
            pnlGrid.Size = new System.Drawing.Size(866, 286);
            pnlGrid.TabIndex = 0;
            // 
            // ultraGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            ultraGrid.DisplayLayout.Appearance = appearance1;
            ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            ultraGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            ultraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            ultraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            ultraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
            ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            ultraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            ultraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dashed;
            ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dashed;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            ultraGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            ultraGrid.DisplayLayout.Override.CellAppearance = appearance8;
            ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            ultraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            ultraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            ultraGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            ultraGrid.DisplayLayout.Override.RowAppearance = appearance11;
            ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            ultraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            ultraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            ultraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            ultraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraGrid.Location = new System.Drawing.Point(0, 0);
            ultraGrid.Name = "ultraGrid";
            ultraGrid.Size = new System.Drawing.Size(866, 286);
            ultraGrid.TabIndex = 2;
            ultraGrid.Click += ultraGrid_Click;
            // 
            // pnlEditCard
            // 
            pnlEditCard.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlEditCard.Location = new System.Drawing.Point(8, 467);
            pnlEditCard.Name = "pnlEditCard";
            pnlEditCard.Size = new System.Drawing.Size(866, 12);
            pnlEditCard.TabIndex = 1;
            pnlEditCard.Visible = false;
            // 
            // pnlSearch
            // 
            pnlSearch.Controls.Add(lblSearch);
            pnlSearch.Controls.Add(txtSearch);
            pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            pnlSearch.Location = new System.Drawing.Point(8, 151);
            pnlSearch.Name = "pnlSearch";
            pnlSearch.Size = new System.Drawing.Size(866, 30);
            pnlSearch.TabIndex = 1;
            // 
            // lblSearch
            // 
            lblSearch.Location = new System.Drawing.Point(4, 3);
            lblSearch.Name = "lblSearch";
            lblSearch.Size = new System.Drawing.Size(166, 26);
            lblSearch.TabIndex = 0;
            lblSearch.Text = AppResource.FRM_LIST_SEARCH2;
            lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSearch
            // 
            txtSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            editorButton1.Key = "PS";
            editorButton1.Visible = false;
            txtSearch.ButtonsRight.Add(editorButton1);
            txtSearch.Location = new System.Drawing.Point(176, 3);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new System.Drawing.Size(662, 21);
            txtSearch.TabIndex = 1;
            txtSearch.ValueChanged += txtSearch_ValueChanged;
            txtSearch.EditorButtonClick += txtSearch_EditorButtonClick;
            // 
            // pnlCommand
            // 
            pnlCommand.Controls.Add(cmdOK);
            pnlCommand.Controls.Add(cmdCancel);
            pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlCommand.Location = new System.Drawing.Point(8, 479);
            pnlCommand.Name = "pnlCommand";
            pnlCommand.Size = new System.Drawing.Size(866, 32);
            pnlCommand.TabIndex = 2;
            // 
            // cmdOK
            // 
            cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            cmdOK.Location = new System.Drawing.Point(682, 4);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new System.Drawing.Size(75, 23);
            cmdOK.TabIndex = 0;
            cmdOK.Text = AppResource.BTN_OK;
            cmdOK.Click += cmdOK_Click;
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.Location = new System.Drawing.Point(766, 4);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(72, 23);
            cmdCancel.TabIndex = 1;
            cmdCancel.Text = AppResource.BTN_CANCEL;
            cmdCancel.Click += cmdCancel_Click;
            // 
            // _frmBase_Toolbars_Dock_Area_Left
            // 
            _frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            _frmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            _frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            _frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 360);
            _frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = ultraTB;
            // 
            // ultraTB
            // 
            ultraTB.DesignerFlags = 1;
            ultraTB.DockWithinContainer = this;
            ultraTB.DockWithinContainerBaseType = typeof(FrmBase);
            ultraTB.Office2007UICompatibility = false;
            appearance13.Image = "SelneRia_Large 32.ico";
            ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance13;
            appearance14.Image = "SelneRia_Large 32.ico";
            ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance14;
            ribbonTab1.Caption = "Home";
            ribbonGroup1.Caption = AppResource.LBL_DATA_OPT;
            buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool1, buttonTool2, buttonTool3, buttonTool4 });
            ribbonGroup2.Caption = "";
            ribbonGroup2.MergeOrder = 1;
            buttonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool5 });
            ribbonGroup3.Caption = AppResource.LBL_FILTER;
            ribbonGroup3.MergeOrder = 2;
            buttonTool6.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool7.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool6, buttonTool7, comboBoxTool1, popupMenuTool1 });
            ribbonGroup4.Caption = AppResource.LBL_LIST_OPTIONS;
            ribbonGroup4.MergeOrder = 3;
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool9.InstanceProps.IsFirstInGroup = true;
            buttonTool9.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool10.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool11.InstanceProps.IsFirstInGroup = true;
            buttonTool11.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            ribbonGroup4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool8, buttonTool9, buttonTool10, buttonTool11, buttonTool12, buttonTool13, buttonTool14, buttonTool15, buttonTool16 });
            ribbonGroup5.Caption = "";
            ribbonGroup5.MergeOrder = 4;
            buttonTool17.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool17 });
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] { ribbonGroup1, ribbonGroup2, ribbonGroup3, ribbonGroup4, ribbonGroup5 });
            appearance15.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ribbonTab1.GroupSettings.CaptionAppearance = appearance15;
            ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] { ribbonTab1 });
            ultraTB.Ribbon.Visible = true;
            ultraTB.ShowFullMenusDelay = 500;
            ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            appearance16.Image = Central.Manager.WinUI.Properties.Resources.exit_10_48;
            buttonTool18.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = Central.Manager.WinUI.Properties.Resources.exit_10_24;
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool18.SharedPropsInternal.Caption = AppResource.CMD_CLOSE;
            buttonTool18.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool19.SharedPropsInternal.Caption = AppResource.GRPBOX_OPTIONS;
            buttonTool19.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            buttonTool20.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            buttonTool20.SharedPropsInternal.Caption = AppResource.MNU_REC_ADD;
            buttonTool20.SharedPropsInternal.Category = "Filter";
            appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
            buttonTool21.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            buttonTool21.SharedPropsInternal.Caption = AppResource.TXT_ACTION_REMOVE;
            appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
            buttonTool22.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            buttonTool22.SharedPropsInternal.Caption = AppResource.LBL_REFRESH;
            appearance21.Image = ((object)(resources.GetObject("appearance21.Image")));
            buttonTool23.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = Central.Manager.WinUI.Properties.Resources.Add_new_record_1_24;
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool23.SharedPropsInternal.Caption = AppResource.LBL_NEW;
            appearance23.Image = ((object)(resources.GetObject("appearance23.Image")));
            buttonTool24.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = Central.Manager.WinUI.Properties.Resources.Edit_record_6_24;
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            buttonTool24.SharedPropsInternal.Caption = AppResource.ATN_Edit;
            buttonTool24.SharedPropsInternal.Enabled = false;
            appearance25.Image = ((object)(resources.GetObject("appearance25.Image")));
            buttonTool25.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = Central.Manager.WinUI.Properties.Resources.delete__record_6_24;
            buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            buttonTool25.SharedPropsInternal.Caption = AppResource.ATN_Delete;
            buttonTool25.SharedPropsInternal.Enabled = false;
            appearance27.Image = ((object)(resources.GetObject("appearance27.Image")));
            buttonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = Central.Manager.WinUI.Properties.Resources.copy_record_2_24;
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            buttonTool26.SharedPropsInternal.Caption = AppResource.BTN_COPY;
            buttonTool26.SharedPropsInternal.Enabled = false;
            appearance29.Image = ((object)(resources.GetObject("appearance29.Image")));
            buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            buttonTool27.SharedPropsInternal.Caption = AppResource.FRM_LISTSET;
            appearance30.Image = ((object)(resources.GetObject("appearance30.Image")));
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            buttonTool28.SharedPropsInternal.Caption = "Layout";
            appearance31.Image = ((object)(resources.GetObject("appearance31.Image")));
            buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            buttonTool29.SharedPropsInternal.Caption = AppResource.LBL_MEMORIZE;
            appearance32.Image = ((object)(resources.GetObject("appearance32.Image")));
            buttonTool30.SharedPropsInternal.AppearancesLarge.Appearance = appearance32;
            appearance33.Image = Central.Manager.WinUI.Properties.Resources.export_to_Excel_1_24;
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            buttonTool30.SharedPropsInternal.Caption = AppResource.LBL_EXPORT_TO_EXCEL;
            appearance34.Image = ((object)(resources.GetObject("appearance34.Image")));
            buttonTool31.SharedPropsInternal.AppearancesLarge.Appearance = appearance34;
            appearance35.Image = Central.Manager.WinUI.Properties.Resources.Export_To_PDF_1_24;
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
            buttonTool31.SharedPropsInternal.Caption = AppResource.LBL_EXPORT_TO_PDF;
            appearance36.Image = ((object)(resources.GetObject("appearance36.Image")));
            buttonTool32.SharedPropsInternal.AppearancesLarge.Appearance = appearance36;
            appearance37.Image = Central.Manager.WinUI.Properties.Resources.print_grid_1_24;
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
            buttonTool32.SharedPropsInternal.Caption = AppResource.ATN_Print;
            appearance38.Image = ((object)(resources.GetObject("appearance38.Image")));
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            buttonTool33.SharedPropsInternal.Caption = AppResource.LBL_RESET_VIEW;
            appearance39.Image = ((object)(resources.GetObject("appearance39.Image")));
            buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
            buttonTool34.SharedPropsInternal.Caption = AppResource.LBL_REFRESH + " " + AppResource.LBL_FILTERS;
            buttonTool35.SharedPropsInternal.Caption = AppResource.LBL_FILE;
            buttonTool35.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool35.SharedPropsInternal.Visible = false;
            appearance40.Image = ((object)(resources.GetObject("appearance40.Image")));
            buttonTool36.SharedPropsInternal.AppearancesLarge.Appearance = appearance40;
            buttonTool36.SharedPropsInternal.Caption = AppResource.ATN_Print;
            appearance41.Image = Central.Manager.WinUI.Properties.Resources.Find_2_24;
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance41;
            buttonTool37.SharedPropsInternal.Caption = AppResource.FRM_LIST_SEARCH2;
            comboBoxTool2.SharedPropsInternal.Visible = false;
            comboBoxTool2.ValueList = valueList1;
            popupMenuTool2.SharedPropsInternal.Caption = "FltSys";
            popupMenuTool2.SharedPropsInternal.Visible = false;
            ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool18, buttonTool19, buttonTool20, buttonTool21, buttonTool22, buttonTool23, buttonTool24, buttonTool25, buttonTool26, buttonTool27, buttonTool28, buttonTool29, buttonTool30, buttonTool31, buttonTool32, buttonTool33, buttonTool34, buttonTool35, buttonTool36, buttonTool37, comboBoxTool2, popupMenuTool2 });
            ultraTB.ToolClick += ultraTB_ToolClick;
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            _frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            _frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(874, 151);
            _frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            _frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 360);
            _frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            _frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            _frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 511);
            _frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            _frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(882, 0);
            _frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            _frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            _frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            _frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(882, 151);
            _frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = ultraTB;
            // 
            // ultraSB
            // 
            ultraSB.Location = new System.Drawing.Point(0, 511);
            ultraSB.Name = "ultraSB";
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = AppResource.LBL_ENTRIES + ": ";
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "FL";
            ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraSB.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] { ultraStatusPanel1, ultraStatusPanel2 });
            ultraSB.Size = new System.Drawing.Size(882, 20);
            ultraSB.TabIndex = 7;

            // 
            // frmBaseList
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ClientSize = new System.Drawing.Size(882, 531);
            Controls.Add(pnlGrid);
            Controls.Add(pnlEditCard);
            Controls.Add(pnlSearch);
            Controls.Add(pnlCommand);
            Controls.Add(_frmBase_Toolbars_Dock_Area_Left);
            Controls.Add(_frmBase_Toolbars_Dock_Area_Right);
            Controls.Add(_frmBase_Toolbars_Dock_Area_Bottom);
            Controls.Add(ultraSB);
            Controls.Add(_frmBase_Toolbars_Dock_Area_Top);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "frmBaseList";
            ShowInTaskbar = false;
            Text = "List";
            Activated += frmList_Activated;
            pnlGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ultraGrid).EndInit();
            pnlSearch.ResumeLayout(false);
            pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtSearch).EndInit();
            pnlCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ultraTB).EndInit();
            ((System.ComponentModel.ISupportInitialize)ultraSB).EndInit();
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Focus goes to the search box when it is enabled and the grid is not focused, otherwise
        /// to the grid; then the FormActivated hook runs. Errors are swallowed so activation never
        /// shows a dialog.
        /// </summary>
        private void frmList_Activated(object sender, EventArgs e) {
            try {
                if (txtSearch.Enabled && !ultraGrid.Focused) {
                    txtSearch.Select();
                }
                else {
                    ultraGrid.Focus();
                }
                FormActivated();
            }
            catch {
            }
        }

        /// <summary>
        /// Each change finds the first row matching the text and activates it. _searchMode stays
        /// true while text remains, so position changes caused by the jump do not clear the box;
        /// emptying the box ends search mode.
        /// </summary>
        private void txtSearch_ValueChanged(object sender, EventArgs e) {
            try {
                _searchMode = true;
                int row = GridHelper.FindText(ultraGrid, txtSearch.Text);
                if (row >= 0) {
                    GridHelper.ActivateRow(ultraGrid, row);
                }
            }
            catch {
            }
            finally {
                if (txtSearch.Text == String.Empty) {
                    _searchMode = false;
                }
            }
        }

        /// <summary>
        /// After a sort change the stale search text is cleared, the search label follows the new
        /// primary column, and the find-label hook runs.
        /// </summary>
        private void ultraGrid_AfterSortChange(object sender, Infragistics.Win.UltraWinGrid.BandEventArgs e) {
            try {
                ApplySort();
                UpdateFastSearch();
                DisplayFindLabel();
            }
            catch (Exception ex) {
                ViewManagers.Dialog.HandleError(this, ex);
            }
        }
        /// <summary>
        /// When the grid binds, the subclass lays out columns first; then the view manager applies
        /// the saved layout, the settings and its reset view, in that order.
        /// </summary>
        private void ultraGrid_InitializeLayout(object sender,
            Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e) {
            try {
                LayOutGrid(e);
                _gvm.ApplyListLayout();
                _gvm.ApplyListSetting();
                _gvm.ResetView();
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// The search box is enabled only when GridHelper allows find and the primary sort column
        /// holds strings, with the label naming that column; otherwise it is disabled with the
        /// generic label. Leftover text is cleared either way unless the user is typing.
        /// </summary>
        private void UpdateFastSearch() {
            UltraGridColumn column = null;
            if (GridHelper2.FindEnabled(ultraGrid) && ultraGrid.DisplayLayout.Bands[0].SortedColumns.Count > 0) {
                column = ultraGrid.DisplayLayout.Bands[0].SortedColumns[0];
            }
            if (column != null && column.DataType == typeof(String)) {
                txtSearch.Enabled = true;
                lblSearch.Text = String.Format(ResAppText.Text("FRM_LIST_SEARCH1"), column.Header.Caption);
            }
            else {
                txtSearch.Enabled = false;
                lblSearch.Text = ResAppText.Text("FRM_LIST_SEARCH2");
            }
            UpdateSearchText();
        }

        /// <summary>
        /// Only double-clicks on a row act; clicks on headers or empty space find no row context
        /// and are ignored.
        /// </summary>
        private void ultraGrid_DoubleClick(object sender, EventArgs e) {
            try {
                Point p = ultraGrid.PointToClient(Control.MousePosition);
                Infragistics.Win.UIElement un = ultraGrid.DisplayLayout.UIElement.ElementFromPoint(p);
                if (un != null && un.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow)) != null) {
                    RowDoubleClicked();
                }
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Resize errors are ignored.
        /// </summary>
        private void ultraGrid_SizeChanged(object sender, EventArgs e) {
            try {
                ResizeGrid();
            }
            catch { }
        }
        /// <summary>
        /// CancelException ends the action silently, ValidationException shows its message, and any
        /// other error goes to the error dialog with its stack trace.
        /// </summary>
        private void ultraTB_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
            try {
                ToolbarClicked(e);
            }
            catch (CancellException) {
            }
            catch (ValidationException ex) {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex, ex.StackTrace);
            }
        }

        /// <summary>
        /// Attached to the currency manager in InitDataset; each move clears stale search text and
        /// runs the PositionChanged hook.
        /// </summary>
        protected void cm_PositionChanged(object sender, EventArgs e) {
            try {
                UpdateSearchText();
                PositionChanged();
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// OK in lookup mode runs RecordSelected, which by default closes a modal dialog with OK.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e) {
            try {
                RecordSelected();
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
        }
        /// <summary>
        /// Must run before Open: builds the view over table, then calls InitForm, LayoutForm and
        /// LoadSetting in that order. Returns false for a null table, or after showing the error
        /// when any step throws.
        /// </summary>
        public bool Initialize(rrTable table, bool lookup) {

            if (table == null) {
                return false;
            }

            bool done = false;

            try {
                _listView = new rrTableView(table);
                InitForm();
                LayoutForm(lookup);
                LoadSetting();
                done = true;
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
            return done;
        }

        /// <summary>
        /// Reloads only when timestamp differs from the last successful open; the same stamp keeps
        /// the loaded data and just clears the selection. Example: two opens with the same stamp
        /// fill once, since FillData returns at once while _dataloaded is set.
        /// </summary>
        public bool Open(DateTime timestamp) {

            if (_listView == null) {
                return false;
            }

            bool done = false;

            try {
                txtSearch.Text = String.Empty;
                if (_lastStamp.CompareTo(timestamp) != 0) {
                    ResetData();
                }
                else {
                    _listGrid.Selected.Rows.Clear();
                }

                if (FillData()) {
                    // The stamp is stored only after a successful fill, so a failed fill is
                    // retried on the next open.
                    _lastStamp = timestamp;
                    done = true;
                }
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }

            return done;
        }

        /// <summary>
        /// Resets and refills regardless of timestamps.
        /// </summary>
        public bool Open() {

            if (_listView == null) {
                return false;
            }

            bool done = false;

            try {
                txtSearch.Text = String.Empty;
                ResetData();
                done = FillData();


            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }

            return done;
        }

        /// <summary>
        /// Loads the list once per reset: asks the OpenDataset hook, creates the DataSet on first
        /// use, may show the filter dialog, then clears, fills and, the first time, binds the data.
        /// </summary>
        private bool FillData() {

            if (_dataloaded) {
                return true;
            }

            if (!OpenDataset()) {
                return false;
            }

            if (_listData == null) {
                InitDataset();
            }

            // The filter dialog opens before fetching when the view is limited with a negative
            // MaxRecords and has no user filters, or when the view asks for the filter first. Its
            // result is not checked, so cancelling still loads.
            if ((_listView.WithLimit && _listView.MaxRecords < 0 && !_listView.HasUserFilters) ||
                _listView.ShowFilterFirst) {
                ShowFilter();
            }

            _lastFetch = DateTime.Now;

            // Clearing first keeps rows from the previous load out of the table.
            _listData.Clear();
            FillDataset();

            _dataloaded = true;

            // The grid is bound only once; later fills refresh the same bound DataSet.
            if (ultraGrid.DataSource == null) {
                BindDataset();
            }

            // With rows, the first is selected and the list options group shown; an empty list
            // hides that group.
            if (ultraGrid.Rows.Count > 0) {
                ultraGrid.Rows[0].Selected = true;
                _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = true;
            }

            else {
                _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = false;
            }
            SetDefaultSort();
            DatasetChanged();
            return true;
        }

        /// <summary>
        /// Copies the view manager's record limit into the view; Initialize calls it after
        /// LayoutForm.
        /// </summary>
        protected virtual void LoadSetting() {
            if (_listView != null) {
                _listView.MaxRecords = _gvm.Data.MaxRecords;
            }
        }

        /// <summary>
        /// Marks the data stale so the next FillData refetches. Unless _keepFilter is set, the user
        /// filters are replaced by the saved _userflt set, or left empty when none is saved.
        /// </summary>
        private void ResetData() {

            _dataloaded = false;

            if (!_keepFilter) {
                _listView.UserFilters.Clear();
                if (_userflt != null) {
                    _listView.UserFilters.Copy(_userflt);
                }
            }
        }

        /// <summary>
        /// MinValue makes the next Open(timestamp) with any other stamp reload.
        /// </summary>
        public void InvalidateData() {
            _lastStamp = DateTime.MinValue;
        }

        /// <summary>
        /// Refetches with the default sort once a manager exists, then shows the list options group
        /// only when rows exist.
        /// </summary>
        public void SynchData() {
            try {
                if (_listMng != null) {
                    RefreshData(false);
                }
                if (ultraGrid.Rows.Count == 0) {
                    _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = false;
                }
                else
                    _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = true;
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Copies the current row into lookup through RowToObject; false when there is no manager,
        /// the position is outside the view (e.g. -1 for no current row), or an error is swallowed.
        /// </summary>
        public bool GetRow(ILookupable lookup) {

            bool done = false;

            try {
                CurrencyManager cm = _listMng;
                if (cm != null) {
                    DataView dv = (DataView)cm.List;
                    if (cm.Position >= 0 && cm.Position < dv.Count) {
                        RowToObject(lookup, dv[cm.Position]);
                        done = true;
                    }
                }
            }
            catch { }

            return done;
        }

        /// <summary>
        /// Collects rows whose select column equals 1; null when there is no manager or when
        /// reading a select value throws, since the error is swallowed.
        /// </summary>
        public DataRowView[] GetRows() {

            try {
                CurrencyManager cm = _listMng;
                if (cm != null) {
                    List<DataRowView> selRows = new List<DataRowView>();
                    foreach (DataRowView drv in cm.List) {
                        if (Convert.ToInt16(drv.Row["select"]) == 1) {
                            selRows.Add(drv);
                        }
                    }
                    return selRows.ToArray();
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Finds ID in a key column: the last expr key starting with "$", else the table key. A
        /// null expr falls back to FindByID(ID) and returns true whatever that finds. ID 0 means no
        /// record.
        /// </summary>
        public bool FindByID(int ID, Dictionary<string, int> expr) {

            if (ID == 0) {
                return false;
            }

            bool found = false;

            try {
                if (expr == null) {
                    FindByID(ID);
                    return true;
                }

                CurrencyManager cm = _listMng;
                if (cm != null) {
                    string keyColumn = null;
                    foreach (KeyValuePair<string, int> pair in expr) {
                        if (pair.Key.StartsWith("$")) {
                            keyColumn = pair.Key;
                        }
                    }
                    if (keyColumn == null) {
                        keyColumn = _listView.Table.Key;
                    }
                    PropertyDescriptor pd = cm.GetItemProperties()[keyColumn];
                    // found reports that the search ran, not that a row matched; a missing ID
                    // gives index -1.
                    int row = ((IBindingList)cm.List).Find(pd, ID);
                    GridHelper.ActivateRowByIndex(ultraGrid, row, true);
                    found = true;
                }
            }
            catch { }

            return found;
        }

        /// <summary>
        /// Searches the table key column and activates the match; ID 0 or an empty list returns
        /// false.
        /// </summary>
        public bool FindByID(int ID) {

            if (ID == 0) {
                return false;
            }

            bool found = false;

            try {
                CurrencyManager cm = _listMng;
                if (cm != null) {
                    PropertyDescriptor pd = cm.GetItemProperties()[_listView.Table.Key];
                    IBindingList bl = (IBindingList)cm.List;
                    if (bl.Count > 0) {
                        int row = bl.Find(pd, ID);
                        GridHelper.ActivateRowByIndex(ultraGrid, row, true);
                        found = true;
                    }
                    else {
                        //couldn't find the selected record
                        found = false;
                    }

                }
            }
            catch { }

            return found;
        }
        /// <summary>
        /// Searches the ItemLookupCode column; true only when a row matches and is activated, false
        /// for an empty code.
        /// </summary>
        public bool FindByItemLookUpCode(string ItemLookUpCode) {
            if (ItemLookUpCode.ToString() == "") {
                return false;
            }
            bool found = false;
            try {
                CurrencyManager cm = _listMng;
                if (cm != null) {
                    PropertyDescriptor pd = cm.GetItemProperties()["ItemLookupCode"];
                    int row = ((IBindingList)cm.List).Find(pd, ItemLookUpCode);

                    if (row >= 0) {
                        GridHelper.ActivateRowByIndex(ultraGrid, row, true);
                        found = true;
                    }
                }
            }
            catch { }
            return found;
        }
        /// <summary>
        /// Find a row using the key column and value
        /// </summary>
        /// <param name="keyColumn">keyColumn of the table</param>
        /// <param name="value">value of the keyColumn</param>
        /// <returns>true if found</returns>
        public bool FindByKeyColumn(string keyColumn, object value) {

            if (value == null) {
                return false;
            }

            bool found = false;

            try {
                CurrencyManager cm = _listMng;
                if (cm != null) {
                    PropertyDescriptor pd = cm.GetItemProperties()[keyColumn];
                    int row = ((IBindingList)cm.List).Find(pd, value);

                    // Only a non-negative index counts as a match.
                    if (row >= 0) {
                        GridHelper.ActivateRowByIndex(ultraGrid, row, true);
                        found = true;
                    }
                }
            }
            catch { }

            return found;
        }

        /// <summary>
        /// Puts Code into the search box, which runs the type-ahead search through
        /// txtSearch_ValueChanged.
        /// </summary>
        public void FindByKey(string Code) {
            if (string.IsNullOrEmpty(Code)) {
                return;
            }

            try {
                if (!string.IsNullOrEmpty(Code)) {
                    txtSearch.Text = Code;
                }
            }
            catch { }
        }

        /// <summary>
        /// Sync. the record edited in the card form.
        /// Each parameter has the format "flag:keyColumn:isInt:value", where isInt is 1
        /// when the key column value is an int. The entry whose flag is 1 identifies
        /// the row to reload; when no row is reloaded, all entries together select
        /// the rows to delete.
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="param"></param>
        public void SynchRecord(int ID, List<string> param) {

            if (ID == 0) {
                return;
            }

            try {
                // Without entries, the record is synced by ID alone.
                if (param == null) {
                    SynchRecord(ID, 0);
                    return;
                }

                CurrencyManager cm = _listMng;
                if (cm != null) {

                    int count = cm.Count;

                    _listCopy.Clear();
                    // Picks the first entry flagged 1; its key column and value name the row to
                    // reactivate after a reload.
                    string str = param.Find(
                        delegate (string s) {
                            string[] k = s.Split(':');
                            return Convert.ToInt16(k[0]) == 1;
                        });

                    // The whole flagged entry string is passed to FillRecUpdate, which fills
                    // _listCopy.
                    FillRecUpdate(str);

                    string[] values = str.Split(':');
                    string kc = values[1];
                    object v = values[3];

                    // An empty result means the record is gone, so rows matching every entry are
                    // deleted. Example: "1:ID:1:5" and "0:Code:0:O'B" build ID=5 AND Code='O''B'.
                    if (_listCopy.Tables[0].Rows.Count == 0) {
                        //for delete the detail
                        DataView dv = (DataView)cm.List;
                        string expr = null;
                        string cond = null;
                        foreach (string s in param) {
                            string[] k = s.Split(':');
                            string c = k[1]; //columnName
                            if (Convert.ToInt16(k[2]) == 1) {//key is a int
                                cond = c + "=" + k[3];
                            }
                            else {
                                cond = c + "='" + k[3].Replace("'", "''") + "'";
                            }

                            if (expr != null) {
                                expr = expr + " AND " + cond;
                            }
                            else {
                                expr = cond;
                            }
                        }

                        foreach (DataRow dr in dv.Table.Select(expr)) {
                            dr.Delete();
                        }
                    }
                    else {
                        // Otherwise the reloaded row is merged into the list by primary key,
                        // changes are accepted and the row is activated by its key column.
                        _listData.Merge(_listCopy.Tables[0], false,
                                MissingSchemaAction.Ignore);
                        _listData.AcceptChanges();
                        FindByKeyColumn(kc, v);
                    }

                    // The edit tools are refreshed only when the list switched between empty and
                    // non-empty.
                    if (count == 0 && cm.Count != 0 ||
                        count != 0 && cm.Count == 0) {
                        UpdateEditStatus();
                    }

                    NotifyStatus(StatusChangeReason.SelectionChanged);
                    PositionChanged();
                }
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Reloads one record by ID into _listCopy. An empty result deletes the row found by
        /// primary key, which InitDataset sets when the table has a key; otherwise the row is
        /// merged in and activated.
        /// </summary>
        public void SynchRecord(int ID, int mode) {
            if (ID == 0) {
                return;
            }

            try {
                CurrencyManager cm = _listMng;
                if (cm != null) {

                    int count = cm.Count;

                    _listCopy.Clear();
                    FillRecUpdate(ID);
                    if (_listCopy.Tables[0].Rows.Count == 0) {
                        //delete record
                        DataView dv = (DataView)cm.List;
                        DataRow dr = dv.Table.Rows.Find(ID);
                        if (dr != null) {
                            dr.Delete();
                        }
                    }
                    else {
                        // replace or insert record
                        _listData.Merge(_listCopy.Tables[0], false, MissingSchemaAction.Ignore);
                        FindByID(ID);
                    }

                    if (count == 0 && cm.Count != 0 ||
                        count != 0 && cm.Count == 0) {
                        UpdateEditStatus();
                    }

                    NotifyStatus(StatusChangeReason.SelectionChanged);
                    PositionChanged();
                }
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Disables the search box and moves the grid to its place, growing the grid by the box
        /// height plus 8 pixels. Errors are ignored.
        /// </summary>
        public void DisableSearch() {
            try {
                txtSearch.Enabled = false;
                ultraGrid.Location = new Point(txtSearch.Location.X, txtSearch.Location.Y);
                ultraGrid.Size = new Size(ultraGrid.Size.Width, ultraGrid.Size.Height + txtSearch.Size.Height + 8);
            }
            catch {
            }
        }
        /// <summary>
        /// Refetches the whole list. keepSort true clears stale search text; false calls
        /// SetDefaultSort, which does nothing in this class. Both end in DatasetChanged.
        /// </summary>
        public void RefreshData(bool keepSort) {
            _lastFetch = DateTime.Now;
            _listData.Clear();
            FillDataset();
            if (keepSort) {
                ApplySort();
            }
            else {
                SetDefaultSort();
            }
            DatasetChanged();
        }

        private void ApplySort() {
            UpdateSearchText();
        }

        private void SetDefaultSort() {
        }
        protected void GridAutoResize(
            Infragistics.Win.UltraWinGrid.UltraGridLayout l) {
        }

        /// <summary>
        /// Each record tool is enabled only when the bound DataView allows the operation and its
        /// access flag is set; edit, delete and copy also need at least one row. Without a manager
        /// every record tool is disabled.
        /// </summary>
        protected virtual void UpdateEditStatus() {
            CurrencyManager cm = _listMng;
            if (cm != null) {
                DataView dv = (DataView)cm.List;

                _toolBar.Tools["RecAdd"].SharedProps.Enabled = dv.AllowNew && _hasAccessAdd;
                _toolBar.Tools["RecEdit"].SharedProps.Enabled = dv.AllowEdit && _listMng.Count > 0 && _hasAccessEdit;
                _toolBar.Tools["RecDel"].SharedProps.Enabled = dv.AllowDelete && _hasAccessDelete && _listMng.Count > 0;
                _toolBar.Tools["RecCopy"].SharedProps.Enabled = dv.AllowNew && _listMng.Count > 0 && _hasAccessCopy;
                _toolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = true;
            }
            else {
                _toolBar.Tools["RecAdd"].SharedProps.Enabled = false;
                _toolBar.Tools["RecEdit"].SharedProps.Enabled = false;
                _toolBar.Tools["RecDel"].SharedProps.Enabled = false;
                _toolBar.Tools["RecCopy"].SharedProps.Enabled = false;
            }
        }

        /// <summary>
        /// Clears leftover search text unless the user is typing, so a sort or position change
        /// leaves no stale query.
        /// </summary>
        private void UpdateSearchText() {
            if (!_searchMode && txtSearch.Text != String.Empty) {
                txtSearch.Text = String.Empty;
            }
        }

        protected UltraGrid _listGrid { get { return ultraGrid; } }

        public UltraGrid GetGrid() {
            return ultraGrid;
        }

        protected UltraToolbarsManager _toolBar { get { return ultraTB; } }

        protected virtual void FormActivated() {
        }

        protected virtual void InitForm() {
        }

        ///<summary>
        ///  must overwrite to add new row to the list
        ///</summary>
        protected virtual bool CopyRow(DataRow dr) {
            return false;
        }

        protected virtual bool SaveCustomerList(DataTable dt) {
            return false;
        }

        /// <summary>
        /// Passes the active row's DataRow to CopyRow; ToolbarClicked then calls SynchData to
        /// reload.
        /// </summary>
        private void CopyRowBase() {
            if (ultraGrid.ActiveRow == null) {
                return;
            }

            DataRowView drv;
            drv = ultraGrid.ActiveRow.ListObject as DataRowView;
            if (drv != null) {
                CopyRow(drv.Row);
            }
        }

        /// <summary>
        /// The status bar shows only for forms without an MDI parent.
        /// </summary>
        protected override void FormLoaded() {
            base.FormLoaded();

            ultraSB.Visible = (this.MdiParent == null);
        }

        /// <summary>
        /// Disposes the filter dialog after the base unload.
        /// </summary>
        protected override void FormUnloaded() {

            base.FormUnloaded();

            if (_formFilter != null) {
                _formFilter.Dispose();
                _formFilter = null;
            }
        }

        /// <summary>
        /// Lookup mode shows the OK/Cancel panel and renames Edit to the property caption; the
        /// status combo is hidden in both modes.
        /// </summary>
        protected virtual void LayoutForm(bool lookup) {

            pnlCommand.Visible = lookup;
            _toolBar.Tools["RecEdit"].SharedProps.Caption = lookup ?
                AppResource.CMD_PROPERTY : AppResource.ATN_Edit;
            _toolBar.Tools["cmbFilter"].SharedProps.Visible = false;
            _lookupMode = lookup;
        }

        public Panel CommandPanel { get { return pnlCommand; } }

        /// <summary>
        /// Creates the working and scratch DataSets and one table named after the view's table.
        /// When the table has a key, an Int32 key column becomes the primary key so Rows.Find and
        /// Merge match rows by ID.
        /// </summary>
        protected virtual void InitDataset() {
            _listCopy = new DataSet();
            _listData = new DataSet();

            _listData.Tables.Add(new DataTable(_listView.Table.Name));

            if (!String.IsNullOrEmpty(_listView.Table.Key)) {
                _listData.Tables[0].Columns.Add(
                        new DataColumn(_listView.Table.Key, typeof(Int32)));
                _listData.Tables[0].PrimaryKey = new DataColumn[] { _listData.Tables[0].Columns[0] };
            }

            // BindingContext returns one manager per data source and member, so this is the
            // manager the grid uses after BindDataset binds the same pair.
            _listMng = (CurrencyManager)BindingContext[_listData, _listView.Table.Name];
            _listMng.PositionChanged += new EventHandler(cm_PositionChanged);
        }

        protected virtual void BindDataset() {
            ultraGrid.SetDataBinding(_listData, _listView.Table.Name);
        }

        /// <summary>
        /// Returning false stops FillData before anything loads.
        /// </summary>
        protected virtual bool OpenDataset() {
            return true;
        }

        /// <summary>
        /// Default fill runs the view's query through DbSelect into _listData.
        /// </summary>
        protected virtual void FillDataset() {
            DbSelect.Instance.FillList(_listData, _listView);
        }

        protected virtual void FillRecUpdate(int ID) {
            DbSelect.Instance.FillListByID(_listCopy, _listView, ID);
        }

        protected virtual void FillRecUpdate(string keyColumn) {
            DbSelect.Instance.FillListByKeyColumn(_listCopy, _listView, keyColumn);
        }

        /// <summary>
        /// Runs after each load: enables remove-filter only when user filters exist, refreshes the
        /// record tools and reports the new count and filters.
        /// </summary>
        protected virtual void DatasetChanged() {
            //
            // Check if the filter button should be enabled.
            //
            _toolBar.Tools["FltDel"].SharedProps.Enabled = (_listView.UserFilters.Count > 0);
            //
            UpdateEditStatus();
            //
            // Notify I/0 list status changed.
            //
            NotifyStatus(StatusChangeReason.ListChanged);
        }

        protected virtual void RecordSelected() {
            DialogResult = DialogResult.OK;
        }

        protected virtual void PositionChanged() {
            //
            // Do nothing.
            //
        }

        protected virtual void RowToObject(ILookupable lookup, DataRowView drv) {
            //
            // Do nothing.
            //
        }

        protected virtual void LayOutGrid(Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e) {
        }

        protected virtual void ResizeGrid() {
        }

        /// <summary>
        /// Lookup mode selects the record; otherwise the row is edited only while the Edit tool is
        /// visible.
        /// </summary>
        protected virtual void RowDoubleClicked() {
            if (_lookupMode) {
                RecordSelected();
            }
            else if (_toolBar.Tools["RecEdit"].SharedProps.Visible) {
                EditRowBase();
            }
        }

        /// <summary>
        /// Record hooks for subclasses; the base versions do nothing and return false.
        /// </summary>
        protected virtual bool AddRow() {
            return false;
        }

        protected virtual bool EditRow(DataRow dr) {
            return false;
        }

        protected virtual bool DelRow(DataRow dr) {
            return false;
        }

        protected virtual bool ToMain() {
            return false;
        }

        protected virtual bool TransferOut() {
            return false;
        }

        protected virtual bool SelectAll() {
            return false;
        }
        /// <summary>
        /// Does nothing before the manager exists. With listeners it raises StatusChanged:
        /// ListChanged carries count and filter text, SelectionChanged only the count, Closed no
        /// text. Without listeners the same text goes to panels RW and FL.
        /// </summary>
        protected virtual void NotifyStatus(StatusChangeReason reason) {
            if (_listMng == null) {
                return;
            }
            if (StatusChanged != null) {
                switch (reason) {
                    case StatusChangeReason.Closed:
                        StatusChanged(this, new StatusChangeEventArgs(StatusChangeReason.Closed));
                        break;
                    case StatusChangeReason.ListChanged:
                        StatusChanged(this, new StatusChangeEventArgs(StatusChangeReason.ListChanged) {
                            Text = String.Format(ResAppText.Text("FRM_LIST_STATUS"), _listMng.Count),
                            Text3 = _listView.UserFilters?.ToString()
                        });
                        break;
                    case StatusChangeReason.SelectionChanged:
                        StatusChanged(this, new StatusChangeEventArgs(StatusChangeReason.SelectionChanged) {
                            Text = String.Format(ResAppText.Text("FRM_LIST_STATUS"), _listMng.Count)
                        });
                        break;
                }
            }
            else {
                switch (reason) {
                    case StatusChangeReason.Closed:
                        ultraSB.Panels["RW"].Text = String.Empty;
                        ultraSB.Panels["FL"].Text = String.Empty;
                        break;
                    case StatusChangeReason.ListChanged:
                        ultraSB.Panels["RW"].Text = String.Format(ResAppText.Text("FRM_LIST_STATUS"), _listMng.Count);
                        ultraSB.Panels["FL"].Text = _listView.UserFilters.ToString();
                        break;
                    case StatusChangeReason.SelectionChanged:
                        ultraSB.Panels["RW"].Text = String.Format(ResAppText.Text("FRM_LIST_STATUS"), _listMng.Count);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles record, filter, refresh, find and exit keys; delete and copy reload the list
        /// afterwards. Any other key, such as GridPrint or GridExport1, goes to GridMenuManager
        /// with the view manager.
        /// </summary>
        protected virtual void ToolbarClicked(Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
            switch (e.Tool.Key) {
                case "Refresh":
                    SynchData();
                    break;
                case "FltAdd":
                    SetFilter();
                    break;
                case "FltDel":
                    DelFilter();
                    break;
                case "RecAdd":
                    AddRowBase();
                    break;
                case "RecEdit":
                    EditRowBase();
                    break;
                case "RecDel":
                    DelRowBase();
                    SynchData();
                    break;
                case "ListFind":
                    GridSearch();
                    break;
                case "RecCopy":
                    CopyRowBase();
                    SynchData();
                    break;
                case "FileExit":   // Close the form.
                    Close();
                    break;
                default:
                    GridMenuManager.ToolbarClicked(_gvm, e);
                    break;
            }
        }

        protected virtual void ToolbarValueChanged(Infragistics.Win.UltraWinToolbars.ToolEventArgs e) {
            // Do nothing.
        }

        /// <summary>
        /// Removes every user filter and reloads with the default sort.
        /// </summary>
        private void DelFilter() {
            _listView.UserFilters.Clear();
            RefreshData(false);
        }

        /// <summary>
        /// Reloads, keeping the sort, only when the filter dialog returns OK.
        /// </summary>
        public virtual void SetFilter() {
            if (ShowFilter()) {
                RefreshData(true);
            }
        }

        /// <summary>
        /// After the AddRow hook, the list options group is shown only when rows exist.
        /// </summary>
        private void AddRowBase() {
            AddRow();
            if (ultraGrid.Rows.Count != 0)
                _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = true;
            else
                _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = false;
        }

        private void ToMainInventory() {
            ToMain();
        }

        private void TransferOutItem() {
            TransferOut();
        }

        private void SelectAllRow() {
            SelectAll();
        }

        /// <summary>
        /// Passes the active row's DataRow to EditRow; no active row means nothing happens.
        /// </summary>
        private void EditRowBase() {
            if (ultraGrid.ActiveRow == null) {
                return;
            }

            DataRowView drv;
            drv = ultraGrid.ActiveRow.ListObject as DataRowView;
            if (drv != null) {
                EditRow(drv.Row);
            }
        }

        /// <summary>
        /// Selects the active row, asks for confirmation, then calls DelRow; the row leaves the
        /// table only when DelRow returns true. Answering No leaves everything unchanged.
        /// </summary>
        private void DelRowBase() {
            if (ultraGrid.ActiveRow != null) {
                ultraGrid.ActiveRow.Selected = true;
            }
            if (ultraGrid.Selected.Rows.Count == 0) {
                return;
            }
            if (System.Windows.Forms.MessageBox.Show(ResAppText.Text("MSG_SHIPPING_DELETE"), CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) {
                return;
            }

            DataRowView drv;
            drv = ultraGrid.ActiveRow.ListObject as DataRowView;
            if (drv != null) {
                DataRow dr = drv.Row;
                if (DelRow(dr)) {
                    dr.Delete();
                }
            }

            if (ultraGrid.Rows.Count == 0) {
                UpdateEditStatus();
            }

            NotifyStatus(StatusChangeReason.SelectionChanged);
        }

        /// <summary>
        /// Reuses one filter dialog. SetFilters loads the current filters and filter columns and
        /// returning false skips the dialog; on OK the chosen filters are copied into the view and
        /// true tells callers to reload.
        /// </summary>
        public bool ShowFilter() {
            if (_formFilter == null) {
                _formFilter = new frmFilter(_ctx);
            }
            if (_formFilter.SetFilters(_listView.UserFilters, _listView.FilterColumn)) {
                if (_formFilter.ShowDialog() == DialogResult.OK) {
                    _listView.UserFilters.Copy(_formFilter.GetFilters());
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Fills the list through FillListNew and returns the error message text it reports.
        /// </summary>
        public string GetfilterNew() {
            string errMsg =DbSelect.Instance.FillListNew(_listData, _listView);
            return errMsg;
        }

        private void txtSearch_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e) {
        }

        /// <summary>
        /// Repeats the list status so the MDI parent shows this child's count and filters.
        /// </summary>
        public virtual void ActivateChild() {
            NotifyStatus(StatusChangeReason.ListChanged);
        }
        public virtual void FormMessageReceived(object sender, MELDADEX.APP.Forms.FormMessageEventArgs e) {

        }
        /// <summary>
        /// Forwards only when the MDI parent is a frmBaseMDI; otherwise the message goes nowhere.
        /// </summary>
        public void SendFormMessage(FormMessageEventArgs e) {
            frmBaseMDI frm = this.MdiParent as frmBaseMDI;
            if (frm != null) {
                frm.SendFormMessage(this, e);
            }
        }
        /// <summary>
        /// Clears the search text, then runs the RecordCancel hook; whether the form closes depends
        /// on the button's DialogResult, which SetCancelButtonDialogResult can turn off.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e) {
            try {
                txtSearch.Text = "";
                RecordCancel();
            }
            catch (Exception ex) {
                Dialog.HandleError(this, ex);
            }
        }
        protected virtual void RecordCancel() {

        }
        /// <summary>
        /// Sets the DialogResult of the cancel button to None, so that pressing it
        /// does not close the form as Cancel.
        /// Default DialogResult - > [Cancel]
        /// </summary>
        public void SetCancelButtonDialogResult() {
            this.cmdCancel.DialogResult = DialogResult.None;
        }
        public string OKButtonCaption {
            get {
                return cmdOK.Text;
            }
            set {
                cmdOK.Text = value;
            }
        }
        public string CancelbuttonCaption {
            get {
                return cmdCancel.Text;
            }
            set {
                cmdCancel.Text = value;
            }
        }
        /// <summary>
        /// Shows the system filters in the FL panel.
        /// </summary>
        public virtual void FilDatasetChanged() {
            ultraSB.Panels["FL"].Text = _listView.SystFilters.ToString();
        }

        private void ultraGrid_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e) {
            ClickCellButton();
        }
        protected virtual void ClickCellButton() {

        }

        #region IParentNavigator Members
        /// <summary>
        /// Moves the grid using the active row's key as current, then reads KeyColumn from the row
        /// now active and reopens that record in the card form with Requery.
        /// </summary>
        void IParentNavigator.Navigate(int action, frmBaseCard cardForm) {

            Navigate(action, ultraGrid.ActiveRow != null ? GridHelper.GetDataRowKey(ultraGrid.ActiveRow) : 0, 0);
            DataRowView curRow = ((DataRowView)((UltraGridRow)ultraGrid.ActiveRow).ListObject);
            KeyColumn = KeyColumn ?? "ID";
            int currentId = Convert.ToInt32(curRow.Row[KeyColumn]);
            cardForm.OpenRecord(CardFormAction.Requery, currentId);
        }

        #endregion

        private void ultraGrid_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Loads one page of _list. Negative pages become 0, and a page past the last wraps to 0;
        /// e.g. with 3 pages, page 3 loads page 0. The query sort is applied before loading.
        /// </summary>
        protected void RefreshData(int page) {
            if (page < 0) {
                page = 0;
            }
            if (page > 0 && page >= _list.Pages) {
                page = 0;
            }

            using (new WaitCursor()) {
                ApplySortOrder();
                _list.Load(page);
                // On the first page after the load state changed: going from Complete to a partial
                // load with a sort the query cannot take resets the sort to the key column, then
                // the layout follows the new state.
                if (page == 0 && _loadtype != _list.State) {
                    if (_loadtype == ListLoadState.Complete && _list.State != ListLoadState.Complete && !ValidateSortOrder()) {
                        InitSortOrder();
                    }
                    LayoutLoad(_list.State);
                }
                DatasetChanged();
            }
        }

        /// <summary>
        /// The PS editor button and the second status panel show only for paged loads; grouping is
        /// allowed only when the whole list is loaded.
        /// </summary>
        protected virtual void LayoutLoad(ListLoadState loadtype) {
            txtSearch.ButtonsRight[0].Visible = (loadtype == ListLoadState.Paged);
            ultraSB.Panels[1].Visible = (loadtype == ListLoadState.Paged);
            _loadtype = loadtype;
            _gvm.GroupByOK = (loadtype == ListLoadState.Complete);
            _gvm.ApplyListSettingGroupBy();
        }

        /// <summary>
        /// Escape closes the form from any child control; other keys go to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            //Press the Esc Key > Close the Form 
            if (keyData == Keys.Escape) {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
