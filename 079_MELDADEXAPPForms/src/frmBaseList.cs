/*
 * Shows a business list (boBaseList) in an Infragistics grid through a BindingSource, with a
 * ribbon of record, filter, search, paging and export commands, as the shared base for list and
 * lookup forms. Callers build it with a module context, call GetObject to create the list, then
 * Init with an action, then the Open overload that matches that action; Open returns false if Init
 * did not finish or the action differs. Loading goes through RefreshData, which applies the grid's
 * sort to the view, loads a page and then updates the layout, buttons and status. The field
 * _loadtype (Complete or Partial) is shared by the sort, search and paging code: partial lists are
 * re-sorted by reloading from the view, and they show page navigation. Most behaviour is exposed
 * as protected virtual hooks that subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.DB;

using MELDADEX.APP.Forms.Common;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace MELDADEX.APP.Forms
{
    public partial class frmBaseList : frmBase, IMDIChild
    {
        #region Types

        /// <summary>
        /// Values are bit flags, but EnableToolBarCommand switches on exact values. A combined
        /// value such as Add | Edit matches no case and changes nothing, so call it once per
        /// command.
        /// </summary>
        [Flags]
        protected enum ToolbarCommand
        {
            Filter = 0X01,
            SysFilter = 0X02,
            Add = 0X04,
            Copy = 0X08,
            Edit = 0X10,
            Delete = 0X20,
            Save = 0X40,
            Print = 0X100,
            Export = 0X200
        }

        #endregion

        #region Constants

        private const string MAIN_TOOL = "MainToolbar";

        /// <summary>
        /// These keys are passed to the ButtonTool constructors in the designer code and looked up
        /// again in ultraTB.Tools and in ToolbarClicked. The key is what links a ribbon instance,
        /// its shared tool and its handler, so renaming one breaks every lookup that uses it.
        /// </summary>
        public const string TOOL_Refresh = "Refresh";
        public const string TOOL_ListFind = "ListFind";

        public const string TOOL_FltAdd = "FltAdd";
        public const string TOOL_FltDel = "FltDel";
        public const string TOOL_FltSys = "FltSys";

        public const string TOOL_RecAdd = "RecAdd";
        public const string TOOL_RecEdit = "RecEdit";
        public const string TOOL_RecDel = "RecDel";
        public const string TOOL_RecCopy = "RecCopy";

        /// <summary>
        /// The designer code never creates Save and Undo. The constructor creates both at runtime,
        /// adds them to the DATAOPT ribbon group and leaves them hidden until
        /// EnableToolBarCommand(Save) is called.
        /// </summary>
        public const string TOOL_RecSave = "RecSave";
        public const string TOOL_RecUndo = "RecUndo";

        /// <summary>
        /// The paging tools sit in the NAV ribbon group. The designer hides that group, and
        /// LayoutLoad shows it only when the list is loaded partially.
        /// </summary>
        public const string TOOL_PageFirst = "PageFirst";
        public const string TOOL_PagePrev = "PagePrev";
        public const string TOOL_PageNext = "PageNext";
        public const string TOOL_PageLast = "PageLast";

        public const string TOOL_PRINT = "GridPrint";
        public const string TOOL_EXPORT = "EXPORT";

        #endregion

        #region Variables

        /// <summary>
        /// Links the list configuration (rrListDataExt) to listGrid and applies saved layouts and
        /// settings. Only the context constructor assigns it, so Init, FillData and the sort code
        /// need a form built with a context.
        /// </summary>
        protected readonly GridViewManager _gvm;

        /// <summary>
        /// Set by GetObject. Init throws while it is null, and listGrid_InitializeLayout skips all
        /// layout work until it is set.
        /// </summary>
        protected MELDADEX.APP.BO.boBaseList _list;
        protected bool _keepFilter;

        /// <summary>
        /// Load state last applied by LayoutLoad; no other code changes it. While it is not
        /// Complete, sorting on the first band reloads the data through the view instead of sorting
        /// in the grid.
        /// </summary>
        private ListLoadState _loadtype = ListLoadState.Complete;
        /// <summary>
        /// Written only by LayoutForm. The Open overloads compare it with the mode they serve:
        /// Default for plain lists, Lookup for lookups.
        /// </summary>
        private ListFormAction _action = ListFormAction.Default;

        /// <summary>
        /// Set at the end of Init. Until then every Open overload returns false.
        /// </summary>
        private bool _inited;
        /// <summary>
        /// Last sort string sent to the view, in the form "column:descending", for example
        /// "Code:True". ApplySortOrder compares it with the current grid sort so it does not
        /// re-apply an unchanged order. It is null when no usable sort is set.
        /// </summary>
        private string _sortOrder;

        /// <summary>
        /// Lookup state. OpenLookup and LayoutLookup set these fields, RecordSelected and
        /// FireLookup read them, and FormUnloaded clears the handler, type and parameter.
        /// </summary>
        private LookupFormAction _lookupAction = LookupFormAction.Default;
        private Delegate _lookupHandler;
        private Type _lookupType;
        private string _lookupParam;

        private bool _listDialog;

        /// <summary>
        /// True while RunFastSearch moves the active row. The position change that follows must
        /// then not clear the text that drives the search.
        /// </summary>
        protected bool _searchActive;
        /// <summary>
        /// Set by RunFastSearch(string), so that the ValueChanged raised by setting the text
        /// searches at once instead of starting the timer.
        /// </summary>
        protected bool _searchNow;

        #endregion

        #region Member

        /// <summary>
        /// Dialogs created on first use and reused afterwards. They are disposed when showing them
        /// fails and again in FormUnloaded.
        /// </summary>
        private frmFilter _formFilter;
        private frmSearch _formSearch;

        /// <summary>
        /// Rule timestamp recorded at the last lookup reload. InvalidateData resets it to MinValue,
        /// so the next lookup open reloads unless the rule still validates that value.
        /// </summary>
        private DateTime _lookupStamp = DateTime.MinValue;

        /// <summary>
        /// Filled in the constructor from ultraTB.Tools by key, so that enable and visibility
        /// changes need no further lookups.
        /// </summary>
        protected ButtonTool btnNavFirst;
        protected ButtonTool btnNavPrev;
        protected ButtonTool btnNavNext;
        protected ButtonTool btnNavLast;

        protected ButtonTool btnFltDel;

        protected ButtonTool btnRecAdd;
        protected ButtonTool btnRecDel;
        protected ButtonTool btnRecEdit;
        protected ButtonTool btnRecPrint;
        protected ButtonTool btnRecCopy;

        /// <summary>
        /// Right key passed to CheckHasViewOnlyAccess by onFormLoadFinished and UpdateListStatus.
        /// Subclasses override it to name their own right.
        /// </summary>
        protected virtual string GetManagerRightKey
        {
            get { return ""; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds only the designer controls. It creates no grid view manager, adds no Save or Undo
        /// tools and sets no localized captions.
        /// </summary>
        public frmBaseList()
        {
            InitializeComponent();
        }

        public frmBaseList(IModuleContext ctx) : base(ctx)
        {
            InitializeComponent();

            // Hide File Tab in Ribbon Mode.
            ToolBar.CreationFilter = new HideFileMenuCreationFilter();

            // The lookup rule comes from the context here. OpenLookup replaces it later and also
            // passes it to the filter dialog.
            _lookupRule = ctx.LookupRule;

            // init list grid

            var tmpView = new rrListDataExt(ctx);
            // The manager reads saved layouts through GetGridLayout. When it needs a default sort,
            // it calls the callback, which puts the key column back in ascending order.
            _gvm = new GridViewManager(tmpView, listGrid,
            new GridLayoutReader(GetGridLayout), () => InitSortOrder());
            _gvm.SearchBox = pnlSearch;

            // A settings change reloads the data with the new record limit. A layout change only
            // calls the RefreshLayout hook.
            _gvm.OnSettingsChange = SettingsChanged;
            _gvm.OnLayoutChange = RefreshLayout;

            #region UltraGrid - Begin Create

            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).BeginInit();

            // listGrid --------------------------------

            this.listGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            // These settings replace the designer's grid settings, for example multi-column
            // sorting becomes single-column sorting, and whole rows are selected instead of cells.
            this.listGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;

            this.listGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            this.listGrid.DisplayLayout.UseFixedHeaders = true;

            this.listGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.CopyWithHeaders;
            // Single-column header sorting matters because ValidateSortOrder accepts a limited
            // list only when exactly one column is sorted. BeforeSortChange switches this to
            // ExternalSortSingle for a moment on partial loads.
            this.listGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            this.listGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.listGrid.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            this.listGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            this.listGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            this.listGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
            // Filtering is done through a filter row. The filter drop-downs of that row are
            // trimmed in listGrid_BeforeRowFilterDropDownPopulate.
            this.listGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;

            this.listGrid.DisplayLayout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Cell;
            this.listGrid.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.Disabled;

            this.listGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;

            this.listGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.Yes;
            this.listGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.listGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;

            this.listGrid.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            #endregion


            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).EndInit();

            // UltraGrid - End Create


            var pnlInvDraw = new NoFocusRectDrawFilter();
            listGrid.DrawFilter = pnlInvDraw;

            // The grid's context menu is built in the same toolbars manager and attached under the
            // key "GridMenu". Its clicks therefore also reach ultraTB_ToolClick, whose default
            // branch hands them to GridMenuManager.
            GridMenuManager.CreateMenu(this.ToolBar);
            this.ToolBar.SetContextMenuUltra(this.listGrid, "GridMenu");

            #region Toolbar manipulate

            // Each cast requires the designer tool with that key to be a ButtonTool. A missing key
            // or a different tool type fails here, while the form is being built.
            btnNavFirst = (ButtonTool)ultraTB.Tools[TOOL_PageFirst];
            btnNavPrev = (ButtonTool)ultraTB.Tools[TOOL_PagePrev];
            btnNavNext = (ButtonTool)ultraTB.Tools[TOOL_PageNext];
            btnNavLast = (ButtonTool)ultraTB.Tools[TOOL_PageLast];


            btnFltDel = (ButtonTool)ultraTB.Tools[TOOL_FltDel];

            btnRecAdd = (ButtonTool)ultraTB.Tools[TOOL_RecAdd];
            btnRecDel = (ButtonTool)ultraTB.Tools[TOOL_RecDel];
            btnRecEdit = (ButtonTool)ultraTB.Tools[TOOL_RecEdit];
            btnRecPrint = (ButtonTool)ultraTB.Tools[TOOL_PRINT];
            btnRecCopy = (ButtonTool)ultraTB.Tools[TOOL_RecCopy];

            #endregion

            // ButtonsRight[0] is the "PS" editor button from the designer. LayoutLoad shows it
            // only for partial loads, and clicking it loads the list by the search text.
            this.txtSearch.ButtonsRight[0].Appearance.Image = ImageAppCore.Lookup;

            // Setup tools

            // Add "Save" tools and command

            var tmp = new ButtonTool(TOOL_RecSave)
            {
                SharedProps =
                {
                    AppearancesSmall = {Appearance = {Image = ImageAppCore.Save_6_24}},
                    AppearancesLarge = {Appearance = {Image = ImageAppCore.Save_6_48}},
                    Caption = "Save"
                }
            };

            // A new tool must first be added to the shared Tools collection; only then can an
            // instance with the same key be placed in a ribbon group.
            ToolBar.Tools.Add(tmp);
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.AddTool(TOOL_RecSave);
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].PreferredToolSize = RibbonToolSize.Large;

            // Starts a new section inside DATAOPT so that Save is set apart from New, Edit, Copy
            // and Delete.
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools[TOOL_RecSave].InstanceProps.IsFirstInGroup =
                true;

            // Visibility is set on the shared properties, so it applies to every instance of the
            // Save tool. EnableToolBarCommand(Save) makes it visible again.
            tmp.SharedProps.Visible = false;

            // Add "Undo" tools and command

            var tmpUndo = new ButtonTool(TOOL_RecUndo)
            {
                SharedProps =
                {
                    AppearancesLarge = {Appearance = {Image = ImageAppCore.undo_7_48}},
                    AppearancesSmall = {Appearance = {Image = ImageAppCore.undo_7_24}},
                    Caption = Resources.AppResource.LBL_UNDO,
                    Visible = false
                }
            };

            // Undo follows the same steps as Save: shared tool first, then the group instance,
            // hidden until the Save command is enabled.
            ToolBar.Tools.Add(tmpUndo);
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.AddTool(TOOL_RecUndo);



            _listDialog = true;

            // <--- Toolbar manipulations


            ToolBar.Tools["FileExit"].SharedProps.AppearancesLarge.Appearance.Image = ImgAppCore.CloseForm;
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["Exit"].Visible = false;
            // End - Toolbar manipulations.

            btnNavFirst.SharedProps.Caption = Resources.AppResource.TOOL_BTN_FIRST;
            btnNavPrev.SharedProps.Caption = Resources.AppResource.TOOL_BTN_PREV;
            btnNavNext.SharedProps.Caption = Resources.AppResource.TOOL_BTN_NEXT;
            btnNavLast.SharedProps.Caption = Resources.AppResource.TOOL_BTN_LAST;

            // Runs after all tools exist, so the resource captions replace the designer captions.
            // The Edit caption can still change afterwards in the Shown handler and in
            // onFormLoadFinished.
            AssignLabel();
            Shown += FrmBaseList_Shown;
        }

        /// <summary>
        /// On SQL Server, lower-cases the form's ToString text, which for a WinForms form holds the
        /// type name and the title, and checks it for any listed entity name. It passes the negated
        /// result for the Edit tool to SetToolbarAccessibilityMELDEZOMode. For example, a title
        /// containing "Cashier" matches and sends false. On that database the Edit caption becomes
        /// "Properties" whether or not a name matched.
        /// </summary>
        private void FrmBaseList_Shown(object sender, EventArgs e)
        {
            string[] allowedEntities = { "cashier", "accountlist", "numberseries" };

            if (AppSettings.Database.DatabaseType == DatabaseType.SQLServer)
            {
                var exist = allowedEntities.Any(entity => this.ToString().ToLower().Contains(entity));
                ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].SetToolbarAccessibilityMELDEZOMode(!exist, TOOL_RecEdit);
                this.ToolBar.Tools[TOOL_RecEdit].SharedProps.Caption = "Properties";
            }
        }

        /// <summary>
        /// Replaces the designer's fixed English captions with resource strings, for the ribbon
        /// tab, the groups, the OK and Cancel buttons and most tools.
        /// </summary>
        private void AssignLabel()
        {
            cmdOK.Text = Resources.AppResource.CMD_OK;
            cmdCancel.Text = Resources.AppResource.CMD_CANCEL;
            this.ToolBar.Ribbon.Tabs["HOME"].Caption = Resources.AppResource.LBL_HOME;
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Caption = Resources.AppResource.LBL_DATA_OPT;
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["Filter"].Caption = Resources.AppResource.LBL_FILTER;
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Caption = Resources.AppResource.LBL_LIST_OPTIONS;
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["Exit"].Caption = Resources.AppResource.CMD_CLOSE;

            this.ToolBar.Tools["Options"].SharedProps.Caption = Resources.AppResource.GRPBOX_OPTIONS;

            this.ToolBar.Tools[TOOL_RecAdd].SharedProps.Caption = Resources.AppResource.LBL_NEW;
            this.ToolBar.Tools[TOOL_RecEdit].SharedProps.Caption = Resources.AppResource.ATN_Edit;
            this.ToolBar.Tools[TOOL_RecDel].SharedProps.Caption = Resources.AppResource.ATN_Delete;
            this.ToolBar.Tools[TOOL_RecCopy].SharedProps.Caption = Resources.AppResource.BTN_COPY;
            this.ToolBar.Tools[TOOL_FltAdd].SharedProps.Caption = Resources.AppResource.MNU_REC_ADD;
            this.ToolBar.Tools[TOOL_FltDel].SharedProps.Caption = Resources.AppResource.TXT_ACTION_REMOVE;
            this.ToolBar.Tools[TOOL_PRINT].SharedProps.Caption = Resources.AppResource.ATN_Print;

            this.ToolBar.Tools["GridExport1"].SharedProps.Caption = Resources.AppResource.LBL_EXPORT_TO_EXCEL;
            this.ToolBar.Tools["GridExport2"].SharedProps.Caption = Resources.AppResource.LBL_EXPORT_TO_PDF;
            this.ToolBar.Tools["GridOpt"].SharedProps.Caption = Resources.AppResource.FRM_LISTSET;
            this.ToolBar.Tools["GridView"].SharedProps.Caption = Resources.AppResource.FRM_LISTVIEW;
            this.ToolBar.Tools["GridSave"].SharedProps.Caption = Resources.AppResource.LBL_MEMORIZE;

            this.ToolBar.Tools[TOOL_Refresh].SharedProps.Caption = Resources.AppResource.LBL_REFRESH;
            // This caption is not a single resource entry: it joins the refresh text and the
            // filters text with a space.
            this.ToolBar.Tools["GridFilt"].SharedProps.Caption = Resources.AppResource.LBL_REFRESH + " " + Resources.AppResource.LBL_FILTERS;
            this.ToolBar.Tools["GridSort"].SharedProps.Caption = Resources.AppResource.LBL_RESET_VIEW;

            this.ToolBar.Tools[TOOL_ListFind].SharedProps.Caption = Resources.AppResource.FRM_LIST_SEARCH2;
        }

        #region Toolbar - Commands (Tools Groups)

        private void ToolBar_BeforeToolActivate(object sender, CancelableToolEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case TOOL_RecSave:
                case "ACCOUNT":
                case "ACCOUNT_LEDGER":
                case "ACCOUNT_REGISTER":
                case "GridExport1":
                case "GridExport2":
                case "MENU_COMMIT":
                case TOOL_PRINT:
                {
                    break;
                }
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Creates the business list through the object factory and keeps it as _list. Call it
        /// before Init, because Init throws while _list is null.
        /// </summary>
        public T GetObject<T>(MELDADEX.APP.BO.IBusinessContext ctx) where T : MELDADEX.APP.BO.boBaseList
        {
            var obj = MELDADEX.APP.BO.ObjectFactory.GetObject<T>(ctx);
            _list = obj;
            return obj;
        }

        #region Base for Grid Events

        /// <summary>
        /// On a partial load, only first-band columns whose header Tag was set by ApplyListSorting
        /// can be sorted, that is the key column and indexed fields. Sorting on any other column is
        /// cancelled before the wait cursor is set, so no cursor is left behind.
        /// </summary>
        private void listGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            // disable sorting on columns without index
            if (_loadtype != ListLoadState.Complete && e.Band.Index == 0
                && e.SortedColumns.Count > 0
                && e.SortedColumns[0].Header.Tag == null)
            {
                e.Cancel = true;
                return;
            }

            listGrid.Cursor = Cursors.WaitCursor;

            // Sorting runs synchronously, so AfterSortChange runs only after the sort is done, and
            // that is where the cursor is restored.
            e.ProcessMode = ProcessMode.Synchronous;

            // sort externally by reloading data
            if (_loadtype != ListLoadState.Complete && e.Band.Index == 0)
            {
                // With external sorting the grid only changes the sort indicator. The data itself
                // is reloaded from the view in AfterSortChange.
                e.Band.Layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            }
        }

        /// <summary>
        /// On a partial load, reloads page 0 in the new order and then switches back to normal
        /// single-column sorting. The search label is refreshed in every case, because the first
        /// sorted column decides which column the fast search uses.
        /// </summary>
        private void listGrid_AfterSortChange(object sender, BandEventArgs e)
        {
            // sort changed, refresh data
            if (_loadtype != ListLoadState.Complete && e.Band.Index == 0)
            {
                ResortData();
                // re-enable grid sorting
                e.Band.Layout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            }

            UpdateFastSearch();
            listGrid.Cursor = Cursors.Default;
        }

        private void listGrid_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                // Subclasses react to row activation through DataRowActivated. Errors are shown in
                // a dialog so they do not escape the grid event.
                DataRowActivated();
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Runs when the grid binds the data source, which happens in BindForm. It returns early
        /// while _list is null. The order is fixed: the subclass layout first, then the sortable
        /// headers are marked, then the saved layout and settings are applied, the view is reset
        /// and the search label is updated.
        /// </summary>
        protected virtual void listGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.SelectTypeRow = SelectType.Extended;
            if (_list == null) return;

            try
            {
                LayoutGrid(e.Layout);
                ApplyListSorting(e.Layout);

                _gvm.ApplyListLayout();
                _gvm.ApplyListSetting();
                _gvm.ResetView();
                UpdateFastSearch();
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// For columns whose filter operand is a drop-down list, the first entry of the generated
        /// drop-down is removed before the list is shown.
        /// </summary>
        private void listGrid_BeforeRowFilterDropDownPopulate(object sender, BeforeRowFilterDropDownPopulateEventArgs e)
        {
            try
            {
                if (e.Column.FilterOperandStyle == FilterOperandStyle.DropDownList)
                {
                    if (e.Column.ValueList == null)
                        e.ValueList.ValueListItems.RemoveAt(0);
                    else
                        e.ValueList.ValueListItems.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private void listGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            try
            {
                // Ignores double clicks on rows that are not data rows, such as group-by rows and
                // the filter row.
                if (e.Row != null && e.Row.IsDataRow)
                {
                    RowDoubleClicked();
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private void listGrid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            try
            {
                CellDoubleClicked(e.Cell);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Tool clicks go to the virtual ToolbarClicked. A CancelException ends the command
        /// silently, a ValidationException shows only its message, and any other error opens the
        /// error dialog.
        /// </summary>
        private void ultraTB_ToolClick(object sender, ToolClickEventArgs e)
        {
            try
            {
                ToolbarClicked(e);
            }
            catch (CancelException)
            {
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private void ultraTB_ToolValueChanged(object sender, ToolEventArgs e)
        {
            try
            {
                ToolbarValueChanged(e);
            }
            catch (CancelException)
            {
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Unlike the click handler, this handler has no separate branch for validation errors.
        /// </summary>
        private void ultraTB_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            try
            {
                BeforeToolDropdown(e);
            }
            catch (CancelException)
            {
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Clears stale search text first, unless the fast search itself moved the position, then
        /// calls the PositionChanged hook. A position below zero means there is no current item,
        /// and then DataRowActivated is called here.
        /// </summary>
        private void listSource_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateSearchText();
                PositionChanged();
                if (listSource.Position < 0) DataRowActivated();
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        #endregion

        #region List command

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The OK button passes false, so in Multi lookups every selected row is returned,
                // not just the active one.
                RecordSelected(false);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        #endregion

        #region Interface IMDIChild

        /// <summary>
        /// Throws if the context or the list is missing or FormID is 0. Order: settings are loaded
        /// and the list is prepared, the InitForm hook runs, the action is stored, and the data is
        /// bound last, which raises the grid's InitializeLayout.
        /// </summary>
        public void Init(ListFormAction action)
        {
            if (_ctx == null || _list == null || FormID == 0)
            {
                throw new Exception(ResAppText.Text("ERR_INVALID_FORM", Name));
            }

            LoadSetting();

            InitForm();
            LayoutForm(action);
            BindForm();
            _inited = true;
        }

        /// <summary>
        /// Only for plain lists (Action Default). It loads the first page and applies view-only
        /// restrictions, and returns false when Init did not finish, the form is a lookup, or
        /// loading threw an error that was shown.
        /// </summary>
        public bool Open()
        {
            if (!_inited || Action != ListFormAction.Default)
            {
                return false;
            }

            bool ok = false;
            try
            {
                FillData();
                onFormLoadFinished();
                ok = true;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }

            return ok;
        }

        /// <summary>
        /// OpenList runs before FillData, so a subclass can use the parameter, for example to set
        /// filters, before the first load.
        /// </summary>
        public bool Open(string param)
        {
            if (!_inited || Action != ListFormAction.Default)
            {
                return false;
            }

            bool ok = false;
            try
            {
                OpenList(param);
                FillData();
                onFormLoadFinished();
                ok = true;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }

            return ok;
        }

        /// <summary>
        /// Lookup without a handler: handler and type stay null. RecordSelected then only sets
        /// DialogResult.OK, and the caller reads the result with GetSelected or GetSelectedList.
        /// </summary>
        public bool Open(ILookupFormRule rule, string param)
        {
            if (!_inited || Action != ListFormAction.Lookup)
            {
                return false;
            }

            bool ok = false;
            try
            {
                OpenLookup(rule, null, null, param);
                LayoutLookup(LookupFormAction.Default);
                onFormLoadFinished();
                ok = true;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }

            return ok;
        }

        public bool Open<T>(ILookupFormRule rule, LookupFormAction action, LookupFormHandler<T> handler, string param)
            where T : class
        {
            if (!_inited || Action != ListFormAction.Lookup)
            {
                return false;
            }
            // A handler is required for Multi and Add lookups, because without one RecordSelected
            // has no way to hand over rows.
            if (handler == null && action != LookupFormAction.Default)
            {
                return false;
            }

            bool ok = false;
            try
            {
                // typeof(T) becomes _lookupType, so FireLookup skips rows whose object cannot be
                // assigned to T.
                OpenLookup(rule, handler, typeof (T), param);
                LayoutLookup(action);
                onFormLoadFinished();
                ok = true;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }

            return ok;
        }

        /// <summary>
        /// Without a rule, every open reloads. With a rule, if it still validates the last stamp,
        /// the cached rows are kept and only the selection is cleared; otherwise the data is
        /// reloaded and the rule's new timestamp is stored. The rule is also passed to an existing
        /// filter dialog.
        /// </summary>
        private void OpenLookup(ILookupFormRule rule, Delegate handler, Type type, string param)
        {
            if (rule == null)
            {
                FillData();
            }
            else
            {
                if (rule.Validate(_lookupStamp))
                {
                    ListGrid.Selected.Rows.Clear();
                }
                else
                {
                    FillData();
                    _lookupStamp = rule.TimeStamp;
                }
            }

            _lookupHandler = handler;
            _lookupType = type;
            _lookupParam = param;

            _lookupRule = rule;
            if (_formFilter != null) _formFilter.SetLookupRule(rule);
        }

        public bool FindByID(int ID)
        {
            return FindByID(ID, false);
        }

        public bool FindByID(int ID, bool sort)
        {
            // 0 is treated as "no record" and returns false without searching the grid.
            if (ID == 0) return false;
            return GridHelper.ActivateRowByKey(listGrid, ID, sort);
        }

        /// <summary>
        /// Works only while the key column is the sort order; CheckKeySortOrder resets the sort to
        /// it if needed. When fast search is on, the text goes through the search box; otherwise
        /// the grid is searched and the found row activated directly.
        /// </summary>
        public void FindByKey(string key)
        {
            if (string.IsNullOrEmpty(key)) return;
            if (!CheckKeySortOrder()) return;

            if (txtSearch.Enabled)
            {
                RunFastSearch(key);
            }
            else
            {
                GridHelper.ActivateRow(listGrid, GridHelper.FindText(listGrid, key));
            }
        }

        #endregion

        #region Common data Process

        /// <summary>
        /// If the configuration forces filters and none are set, the filter dialog opens first.
        /// Page 0 is loaded even if the user cancels that dialog.
        /// </summary>
        protected void FillData()
        {
            if (_gvm.Data.ForceFilters)
            {
                if (_list.View.Filters.Count == 0)
                {
                    ShowFilter();
                }
            }

            RefreshData(0);
        }

        protected void RefreshData()
        {
            RefreshData(0);
        }

        /// <summary>
        /// Page numbers are 0-based. A negative page becomes 0, and a page at or beyond Pages also
        /// goes back to 0, for example page 5 with 5 pages loads page 0. Page 0 is never checked
        /// against Pages.
        /// </summary>
        protected void RefreshData(int page)
        {
            if (page < 0)
            {
                page = 0;
            }
            if (page > 0 && page >= _list.Pages)
            {
                page = 0;
            }

            using (new WaitCursor())
            {
                // The grid's sort must reach the view before Load, so the page comes back in the
                // order the grid shows.
                ApplySortOrder();
                _list.Load(page);

                // The load state is re-evaluated only on page-0 loads. Moving from complete to
                // partial drops any sort the view cannot honour and returns to the key column,
                // then LayoutLoad updates paging, search and group-by.
                if (page == 0 && _loadtype != _list.State)
                {
                    if (_loadtype == ListLoadState.Complete
                        && _list.State != ListLoadState.Complete)
                    {
                        // changed to partial, validate sorting
                        if (!ValidateSortOrder())
                        {
                            InitSortOrder();
                        }
                    }

                    LayoutLoad(_list.State);
                }

                DatasetChanged();
            }
        }

        /// <summary>
        /// Reloads page 0 in the current sort without re-checking the load state. It catches its
        /// own errors because it runs from the grid's sort event.
        /// </summary>
        protected void ResortData()
        {
            try
            {
                ApplySortOrder();
                _list.Load(0);
                DatasetChanged();
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Resyncs only the object behind the active row. A neighbour row is taken first, the next
        /// one or else the previous one, to become active if the current row disappears. If Resync
        /// returns true, the method stops without updating the status.
        /// </summary>
        protected void RefreshRecord()
        {
            try
            {
                UltraGridRow curRow = ListGrid.ActiveRow;
                if (curRow == null) return;

                IRecordResync curObj = GridHelper.GetDataRowObject(curRow) as IRecordResync;
                if (curObj == null) return;

                if (curRow.HasNextSibling(true))
                {
                    curRow = curRow.GetSibling(SiblingRow.Next, true);
                }
                else
                {
                    curRow = curRow.GetSibling(SiblingRow.Previous, true);
                }

                int cntBefore = RecordCount;
                if (curObj.Resync()) return;

                int cntAfter = RecordCount;
                // The buttons depend only on whether the list is empty, so UpdateListStatus runs
                // only when the count crosses zero, for example from 1 to 0 after the record was
                // removed.
                if ((cntBefore == 0 && cntAfter != 0) || (cntBefore != 0 && cntAfter == 0))
                {
                    UpdateListStatus();
                }

                NotifyStatus(StatusChangeReason.Change);
                if (ListGrid.ActiveRow == null)
                {
                    ListGrid.ActiveRow = curRow;
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Like RefreshRecord(), but by key, and it works even when no row is active. After a
        /// successful resync the row with that key is activated, with sorting, before the status is
        /// updated.
        /// </summary>
        protected void RefreshRecord(int key)
        {
            try
            {
                UltraGridRow curRow = ListGrid.ActiveRow;
                if (curRow != null)
                {
                    if (curRow.HasNextSibling(true))
                    {
                        curRow = curRow.GetSibling(SiblingRow.Next, true);
                    }
                    else
                    {
                        curRow = curRow.GetSibling(SiblingRow.Previous, true);
                    }
                }

                int cntBefore = RecordCount;
                if (_list.Resync(key))
                {
                    GridHelper.ActivateRowByKey(ListGrid, key, true);
                }

                int cntAfter = RecordCount;
                if ((cntBefore == 0 && cntAfter != 0) || (cntBefore != 0 && cntAfter == 0))
                {
                    UpdateListStatus();
                }

                NotifyStatus(StatusChangeReason.Change);
                if (ListGrid.ActiveRow == null)
                {
                    ListGrid.ActiveRow = curRow;
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        protected void InvalidateData()
        {
            // MinValue means no valid load is recorded, so the next lookup open with a rule
            // reloads unless the rule still validates MinValue.
            _lookupStamp = DateTime.MinValue;
        }

        #endregion

        #region IMDIChild interface and Forms Notify

        public virtual void ActivateChild()
        {
            NotifyStatus(StatusChangeReason.Load);
        }

        public virtual void FormMessageReceived(object sender, FormMessageEventArgs e)
        {
        }

        /// <summary>
        /// Forwards the message only when the MDI parent is a frmBaseMDI; otherwise the call does
        /// nothing.
        /// </summary>
        public void SendFormMessage(FormMessageEventArgs e)
        {
            frmBaseMDI mdiParent = this.MdiParent as frmBaseMDI;
            if (mdiParent != null) mdiParent.SendFormMessage(this, e);
        }

        #endregion

        #region Properties

        protected int RecordCount
        {
            // Counts the rows in the loaded list, so on a partial load this is the current page,
            // not the whole table.
            get { return _list.List.Count; }
        }

        protected int ActiveDataRowIndex
        {
            get { return GridHelper.GetDataRowIndex(listGrid.ActiveRow); }
        }

        protected object ActiveDataRowObject
        {
            get { return GridHelper.GetDataRowObject(listGrid.ActiveRow); }
        }

        protected ListFormAction Action
        {
            get { return _action; }
        }

        protected UltraGrid ListGrid
        {
            get { return listGrid; }
        }

        protected BindingSource ListSource
        {
            get { return listSource; }
        }

        protected rrListDataExt ListConfig
        {
            get { return _gvm.Data; }
        }

        protected rrTableView ListView
        {
            get { return _list.View; }
        }

        protected UltraToolbarsManager ToolBar
        {
            get { return ultraTB; }
        }

        // The names the resource editor (080) gives the toolbar, the grid and the grid's panels.
        protected UltraToolbarsManager _toolBar
        {
            get { return ultraTB; }
        }

        protected UltraGrid _listGrid
        {
            get { return listGrid; }
        }

        protected UltraGrid ultraGrid
        {
            get { return listGrid; }
        }

        protected Panel pnlGrid
        {
            get { return pnlList1; }
        }

        protected Panel pnlEditCard
        {
            get { return pnlList2; }
        }

        #endregion

        #region Call Events -- Base events for forms

        /// <summary>
        /// Without a lookup handler it only sets DialogResult.OK. In Multi mode, unless a single
        /// row is forced, the active row joins the selection and every selected row is handed over.
        /// Otherwise only the active row is, and Add mode leaves the form open so more records can
        /// be added.
        /// </summary>
        protected virtual void RecordSelected(bool single)
        {
            if (_lookupHandler == null)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                try
                {
                    if (_lookupAction == LookupFormAction.Multi && !single)
                    {
                        if (listGrid.ActiveRow != null) listGrid.ActiveRow.Selected = true;

                        // The selected rows are copied first, because clearing row.Selected inside
                        // the loop changes listGrid.Selected.Rows while it is being walked.
                        var rows = new List<UltraGridRow>();
                        foreach (UltraGridRow row in listGrid.Selected.Rows)
                        {
                            rows.Add(row);
                        }
                        // With nothing selected, no handler runs and DialogResult stays unchanged.
                        if (rows.Count == 0) return;

                        foreach (UltraGridRow row in rows)
                        {
                            FireLookup(row);
                            row.Selected = false;
                        }

                        DialogResult = DialogResult.Yes;
                    }
                    else if (listGrid.ActiveRow != null)
                    {
                        // The row is deselected only when the handler actually ran, meaning the
                        // object existed and matched the lookup type.
                        if (FireLookup(listGrid.ActiveRow)) listGrid.ActiveRow.Selected = false;
                        if (_lookupAction != LookupFormAction.Add) DialogResult = DialogResult.Yes;
                    }
                }
                catch (CancelException)
                {
                }
            }
        }

        /// <summary>
        /// Returns false, without calling anything, when the row has no object or the object is not
        /// a _lookupType. Each handler in the multicast delegate is invoked by reflection with
        /// (object, _lookupParam), so its signature must accept those two arguments.
        /// </summary>
        private bool FireLookup(UltraGridRow row)
        {
            object obj = GetLookupObject(row);
            if (obj == null) return false;
            if (!_lookupType.IsAssignableFrom(obj.GetType())) return false;

            foreach (Delegate handler in _lookupHandler.GetInvocationList())
            {
                handler.DynamicInvoke(obj, _lookupParam);
            }

            return true;
        }

        /// <summary>
        /// Subclasses override this to return an object other than the grid row's bound item.
        /// </summary>
        protected virtual object GetLookupObject(UltraGridRow row)
        {
            return GridHelper.GetDataRowObject(row);
        }

        /// <summary>
        /// Get Lookup result from a single-selection lookup form.
        /// </summary>
        public T GetSelected<T>() where T : class
        {
            return GetLookupObject(listGrid.ActiveRow) as T;
        }

        /// <summary>
        /// Get Lookup result from a multi-selection lookup form.
        /// </summary>
        public T[] GetSelectedList<T>() where T : class
        {
            // The active row is added to the selection so that a row which was only clicked also
            // counts. The selection is cleared afterwards, so a second call returns at most the
            // active row.
            if (listGrid.ActiveRow != null) listGrid.ActiveRow.Selected = true;

            var list = new List<T>();
            T obj;
            foreach (UltraGridRow row in listGrid.Selected.Rows)
            {
                obj = GetLookupObject(row) as T;
                if (obj != null) list.Add(obj);
            }
            listGrid.Selected.Rows.Clear();

            return list.ToArray();
        }

        #endregion

        #region Virtual Interface

        /// <summary>
        /// When someone subscribes, status text goes to the subscriber instead of this form's
        /// status bar; FormLoaded hides that bar for MDI children.
        /// </summary>
        public event StatusChangeEventHandler StatusChanged;

        /// <summary>
        /// Change and Load send the record count. The page text, only for Load on a partial list,
        /// shows the page 1-based: CurrentPage 0 of 3 pages gives page 1 of 3. Load also sends the
        /// filter text. Without a subscriber the text goes into the "RW", "PG" and "FL" panels, and
        /// any other reason clears all three.
        /// </summary>
        protected virtual void NotifyStatus(StatusChangeReason reason)
        {
            if (StatusChanged != null)
            {
                var e = new StatusChangeEventArgs(reason);
                if (e.Reason == StatusChangeReason.Change || e.Reason == StatusChangeReason.Load)
                {
                    e.Text = string.Format(ResAppText.Text("FRM_LIST_STATUS"), RecordCount);
                }
                if (e.Reason == StatusChangeReason.Load && _loadtype == ListLoadState.Partial)
                {
                    e.Text2 = string.Format(ResAppText.Text("FRM_LIST_PAGE"), (_list.CurrentPage + 1), _list.Pages);
                }
                if (e.Reason == StatusChangeReason.Load)
                {
                    e.Text3 = _list.View.FilterText;
                }

                StatusChanged(this, e);
            }
            else
            {
                switch (reason)
                {
                    case StatusChangeReason.Load:
                        ultraSB.Panels[0].Text = string.Format(ResAppText.Text("FRM_LIST_STATUS"), RecordCount);
                        if (_loadtype == ListLoadState.Partial)
                        {
                            ultraSB.Panels["PG"].Text = string.Format(ResAppText.Text("FRM_LIST_PAGE"),
                                                                      (_list.CurrentPage + 1),
                                                                      _list.Pages);
                        }
                        else
                        {
                            ultraSB.Panels["PG"].Text = null;
                        }
                        ultraSB.Panels["FL"].Text = _list.View.FilterText;
                        break;

                    case StatusChangeReason.Change:
                        ultraSB.Panels[0].Text = string.Format(ResAppText.Text("FRM_LIST_STATUS"), RecordCount);
                        break;

                    default:
                        ultraSB.Panels[0].Text = null;
                        ultraSB.Panels["PG"].Text = null;
                        ultraSB.Panels["FL"].Text = null;
                        break;
                }
            }
        }

        protected virtual void ToolbarClicked(ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                    // Refresh

                case TOOL_Refresh:
                    ListView.MaxRecords = 0;
                    // Only a plain Ctrl press resyncs the active record. ModifierKeys must equal
                    // Keys.Control exactly, so Ctrl+Shift does a full reload.
                    if (ModifierKeys == Keys.Control)
                        RefreshRecord();
                    else
                        RefreshData();
                    break;

                    // Filter

                case TOOL_FltAdd:
                    SetFilter();
                    break;

                case TOOL_FltDel:
                    DelFilter();
                    break;

                    // Search

                case TOOL_ListFind:
                    GridSearch();
                    break;

                    // Navigation

                case TOOL_PageFirst:
                    RefreshData(0);
                    break;

                case TOOL_PagePrev:
                    // Going back from page 0 asks for page -1, which RefreshData changes to 0.
                    RefreshData(_list.CurrentPage - 1);
                    break;

                case TOOL_PageNext:
                    // Going forward from the last page asks for page Pages, and RefreshData sends
                    // that back to page 0.
                    RefreshData(_list.CurrentPage + 1);
                    break;

                case TOOL_PageLast:
                    RefreshData(_list.Pages - 1);
                    break;

                    // Commands

                case TOOL_RecEdit:
                    EditRecord();
                    break;

                case TOOL_RecDel:
                    DelRowBase();
                    break;

                    // Exit

                case "FileExit":
                    Close();
                    break;

                    // Grid functions

                default:
                    // Keys not handled here, including RecAdd and RecCopy, go to GridMenuManager.
                    // Subclasses override this method to handle them and call the base for the
                    // rest.
                    GridMenuManager.ToolbarClicked(_gvm, e);
                    break;
            }
        }

        protected virtual void ValueChanged(object sender, EventArgs e)
        {
        }

        protected virtual void ToolbarValueChanged(ToolEventArgs e)
        {
        }

        protected virtual void BeforeToolDropdown(BeforeToolDropdownEventArgs e)
        {
            // Lets GridMenuManager fill the grid menu popups before they open.
            GridMenuManager.BeforePopup(_gvm, e);
        }

        #endregion

        #region Common Process of Filter menu

        /// <summary>
        /// Keeps the search text because the reload moves the position, and that clears the text.
        /// It is typed back afterwards to find the same row again.
        /// </summary>
        private void DelFilter()
        {
            string keep = txtSearch.Text;

            _list.View.ClearFilters();
            RefreshData(0);

            RunFastSearch(keep);
        }

        /// <summary>
        /// Reloads only when the filter dialog was confirmed; a cancelled dialog leaves both the
        /// data and the search text untouched.
        /// </summary>
        private void SetFilter()
        {
            string keep = txtSearch.Text;

            if (ShowFilter())
            {
                RefreshData(0);
                RunFastSearch(keep);
            }
        }

        /// <summary>
        /// Reuses one filter dialog. It is shown only if it accepts the current filters, and the
        /// edited filters are copied into the view on OK. After an error the dialog is disposed so
        /// the next call builds a new one, and the error is rethrown.
        /// </summary>
        private bool ShowFilter()
        {
            try
            {
                if (_formFilter == null)
                {
                    _formFilter = new frmFilter(_ctx);
                    _formFilter.SetLookupRule(_lookupRule);
                }
                if (_formFilter.SetFilters(_list.View.Filters, _list.View.FilterColumn)
                    && _formFilter.ShowDialog() == DialogResult.OK)
                {
                    _list.View.CopyFilters(_formFilter.GetFilters());
                    return true;
                }
            }
            catch (Exception)
            {
                if (_formFilter != null)
                {
                    _formFilter.Dispose();
                    _formFilter = null;
                }
                throw;
            }

            return false;
        }

        #endregion

        #region Common Process of Search menu

        /// <summary>
        /// Opens a non-modal search window tied to listGrid, or brings it to the front if it is
        /// already visible. After an error it is disposed and rebuilt on the next call.
        /// </summary>
        private void GridSearch()
        {
            try
            {
                if (_formSearch == null)
                {
                    _formSearch = new frmSearch(_ctx);
                    _formSearch.InitGrid(listGrid);
                }

                if (!_formSearch.Visible)
                {
                    _formSearch.Show();
                }
                else
                {
                    _formSearch.Activate();
                }
            }
            catch (Exception)
            {
                if (_formSearch != null)
                {
                    _formSearch.Dispose();
                    _formSearch = null;
                }
                throw;
            }
        }

        #endregion

        #region Common Process of List menu

        private void DelRowBase()
        {
            int cntBefore = RecordCount;
            // Deletion is done by GridHelper.Delete on the grid. The buttons are re-checked only
            // if the list had rows before.
            GridHelper.Delete(listGrid);

            if (cntBefore != 0) UpdateListStatus();
            NotifyStatus(StatusChangeReason.Change);
        }

        #endregion

        #region Form settings

        protected override void FormLoaded()
        {
            // The status bar is shown only for a form without an MDI parent; MDI children report
            // through StatusChanged.
            ultraSB.Visible = (this.MdiParent == null);
            if (_ctx != null) FormIniFile.RestoreLocationSize(this, _ctx.Settings, FormKey);
        }

        /// <summary>
        /// Releases the references to the lookup handler, disposes both dialogs and saves the
        /// window size and position under FormKey.
        /// </summary>
        protected override void FormUnloaded()
        {
            _lookupHandler = null;
            _lookupType = null;
            _lookupParam = null;

            if (_formFilter != null) { _formFilter.Dispose(); _formFilter = null; }
            if (_formSearch != null) { _formSearch.Unload(); _formSearch.Dispose(); _formSearch = null; }
            if (_ctx != null) FormIniFile.SaveLocationSize(this, _ctx.Settings, FormKey);
        }

        /// <summary>
        /// Order matters: the configuration for FormID must be loaded before its MaxRecords is
        /// copied to the view, and the list is prepared after that.
        /// </summary>
        protected virtual void LoadSetting()
        {
            _gvm.Data.Load(FormID);
            _list.View.MaxRecords = _gvm.Data.MaxRecords;
            _list.Prepare();
        }

        protected virtual void InitForm()
        {
            // do nothing base
        }

        protected virtual void BindForm()
        {
            // Binding the list raises the grid's InitializeLayout, which lays out the grid from
            // _list and the saved settings.
            listSource.DataSource = _list.List;
        }

        protected virtual MELDADEX.APP.BO.boBaseList ListData
        {
            get { return null; }
        }

        /// <summary>
        /// Static, so one access manager is shared by all list forms. It is looked up on first use
        /// and looked up again on each access while the service provider returns null.
        /// </summary>
        private static MELDADEX.APP.BO.ContextAccessManager _accessMgr = null;

        protected MELDADEX.APP.BO.ContextAccessManager AccessManager
        {
            get
            {
                if (_accessMgr == null)
                    _accessMgr =
                        ServiceProvider.Instance.GetObject(typeof (MELDADEX.APP.BO.ContextAccessManager)) as
                        MELDADEX.APP.BO.ContextAccessManager;

                return _accessMgr;
            }
        }

        /// <summary>
        /// With view-only access, New, Copy and Delete are disabled and Edit is relabelled
        /// "Properties"; UpdateListStatus disables Edit as well.
        /// </summary>
        protected virtual void onFormLoadFinished()
        {
            if (AccessManager != null)
            {
                if (AccessManager.HasViewOnlyAccess || AccessManager.CheckHasViewOnlyAccess(this.GetManagerRightKey))
                {
                    this.btnRecAdd.SharedProps.Enabled = false;
                    this.btnRecCopy.SharedProps.Enabled = false;
                    this.btnRecDel.SharedProps.Enabled = false;
                    this.btnRecEdit.SharedProps.Caption = "Properties";
                }
            }
        }

        protected virtual void LayoutForm(ListFormAction action)
        {
            // The OK and Cancel panel is needed only when the form is used as a lookup dialog.
            pnlCommand.Visible = (action == ListFormAction.Lookup);
            _action = action;
        }

        protected virtual void OpenList(string param)
        {
            // do nothing base
        }

        protected virtual void RefreshLayout()
        {
            // do nothing base
        }

        /// <summary>
        /// Called by the grid view manager after the user changes the list settings: takes the new
        /// record limit and reloads from page 0.
        /// </summary>
        protected virtual void SettingsChanged()
        {
            _list.View.MaxRecords = _gvm.Data.MaxRecords;
            RefreshData(0);
        }

        /// <summary>
        /// Sets the OK and Cancel captions to match the lookup mode and stores the mode that
        /// RecordSelected checks.
        /// </summary>
        protected virtual void LayoutLookup(LookupFormAction action)
        {
            switch (action)
            {
                case LookupFormAction.Multi:
                    cmdOK.Text = Resources.AppResource.CMD_SELECT;
                    cmdCancel.Text = Resources.AppResource.CMD_CANCEL;
                    break;

                case LookupFormAction.Add:
                    cmdOK.Text = Resources.AppResource.CMD_ADD;
                    cmdCancel.Text = Resources.AppResource.CMD_CLOSE;
                    break;

                default:
                    cmdOK.Text = Resources.AppResource.CMD_OK;
                    cmdCancel.Text = Resources.AppResource.CMD_CANCEL;
                    break;
            }

            _lookupAction = action;
        }

        /// <summary>
        /// A partial load shows the paging group, the search-and-load button and the page panel
        /// (Panels[1], "PG"). Group-by is allowed only for complete loads.
        /// </summary>
        protected virtual void LayoutLoad(ListLoadState loadtype)
        {
            ultraTB.Ribbon.Tabs["HOME"].Groups["NAV"].Visible = loadtype == ListLoadState.Partial;
            txtSearch.ButtonsRight[0].Visible = loadtype == ListLoadState.Partial;
            ultraSB.Panels[1].Visible = loadtype == ListLoadState.Partial;
            _loadtype = loadtype;

            _gvm.GroupByOK = (loadtype == ListLoadState.Complete);
            _gvm.ApplyListSettingGroupBy();
        }

        protected virtual void LayoutGrid(UltraGridLayout layout)
        {
            // do nothing base
        }

        protected virtual rrListLayout GetGridLayout(int index)
        {
            return null;
        }

        /// <summary>
        /// Runs after every load. Remove Filter is enabled only while filters exist, then the
        /// buttons and the status are refreshed.
        /// </summary>
        protected virtual void DatasetChanged()
        {
            btnFltDel.SharedProps.Enabled = _list.View.Filters.Count > 0;
            UpdateListStatus();
            NotifyStatus(StatusChangeReason.Load);
        }

        /// <summary>
        /// Copy and Print need rows; Delete and Edit also need the list's access token. View-only
        /// access then disables Copy, Delete and Edit but leaves Print as it is.
        /// </summary>
        protected virtual void UpdateListStatus()
        {
            btnRecCopy.SharedProps.Enabled = _list.List.Count > 0;
            btnRecDel.SharedProps.Enabled = _list.AccessOK(AccessTokenType.Delete) && _list.List.Count > 0;
            btnRecEdit.SharedProps.Enabled = _list.AccessOK(AccessTokenType.Edit) && _list.List.Count > 0;
            btnRecPrint.SharedProps.Enabled = _list.List.Count > 0;

            if (AccessManager != null)
            {
                if (AccessManager.HasViewOnlyAccess || AccessManager.CheckHasViewOnlyAccess(this.GetManagerRightKey))
                {
                    btnRecCopy.SharedProps.Enabled = false;
                    btnRecDel.SharedProps.Enabled = false;
                    btnRecEdit.SharedProps.Enabled = false;
                }
            }
        }

        protected virtual void PositionChanged()
        {
        }

        protected virtual void DataRowActivated()
        {
        }

        protected virtual void EditRecord()
        {
        }

        /// <summary>
        /// In list mode a double click edits only when the Edit tool is visible (visible, not
        /// enabled). In lookup mode it selects the single clicked row.
        /// </summary>
        protected virtual void RowDoubleClicked()
        {
            switch (_action)
            {
                case ListFormAction.Default:
                    if (btnRecEdit.SharedProps.Visible) EditRecord();
                    break;

                case ListFormAction.Lookup:
                    RecordSelected(true);
                    break;
            }
        }

        protected virtual void CellDoubleClicked(UltraGridCell cell)
        {
        }

        /// <summary>
        /// Only makes tools visible and never hides them. Save shows both Save and Undo.
        /// </summary>
        protected virtual void EnableToolBarCommand(ToolbarCommand command)
        {
            switch (command)
            {
                case ToolbarCommand.Filter:
                    ultraTB.Tools[TOOL_FltAdd].SharedProps.Visible = true;
                    ultraTB.Tools[TOOL_FltDel].SharedProps.Visible = true;
                    break;

                case ToolbarCommand.SysFilter:
                    ultraTB.Tools[TOOL_FltSys].SharedProps.Visible = true;
                    break;

                case ToolbarCommand.Add:
                    ultraTB.Tools[TOOL_RecAdd].SharedProps.Visible = true;
                    break;

                case ToolbarCommand.Copy:
                    ultraTB.Tools[TOOL_RecCopy].SharedProps.Visible = true;
                    break;

                case ToolbarCommand.Edit:
                    ultraTB.Tools[TOOL_RecEdit].SharedProps.Visible = true;
                    break;

                case ToolbarCommand.Delete:
                    ultraTB.Tools[TOOL_RecDel].SharedProps.Visible = true;
                    break;

                case ToolbarCommand.Save:
                    ultraTB.Tools[TOOL_RecSave].SharedProps.Visible = true;
                    ultraTB.Tools[TOOL_RecUndo].SharedProps.Visible = true;
                    break;

                case ToolbarCommand.Print:
                    ultraTB.Tools[TOOL_PRINT].SharedProps.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// On PSQL, hides Delete and Copy. Call it after EnableToolBarCommand, which would
        /// otherwise show them again.
        /// </summary>
        protected void ValidateToolBarCommand()
        {
            if (AppSettings.Database.DatabaseType == MELDADEX.APP.Core.Shared.Contracts.DatabaseType.PSQL)
            {
                ultraTB.Tools[TOOL_RecDel].SharedProps.Visible = false;
                ultraTB.Tools[TOOL_RecCopy].SharedProps.Visible = false;
            }
        }
        #endregion

        #region Filter text Process

        /// <summary>
        /// Works only on partial loads with search text. It stops the pending timer, loads the list
        /// by that text, and if the load succeeded refreshes the status and types the kept text
        /// back, because the reload cleared it.
        /// </summary>
        private void txtSearch_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            if (string.IsNullOrEmpty(txtSearch.Text)) return;
            if (_loadtype != ListLoadState.Partial) return;
            string keep = txtSearch.Text;

            tmrSearch.Enabled = false;
            try
            {
                ApplySortOrder();
                if (_list.Load(txtSearch.Text))
                {
                    DatasetChanged();
                    RunFastSearch(keep);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Empty text stops any pending search. A text set by RunFastSearch(string) searches at
        /// once; typed text starts the timer (500 ms in the designer), and the tick runs one
        /// search.
        /// </summary>
        protected virtual void txtSearch_ValueChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtSearch.Text))
            {
                tmrSearch.Enabled = false;
                return;
            }

            if (_searchNow)
            {
                RunFastSearch();
            }
            else
            {
                tmrSearch.Enabled = true;
            }
        }

        private void tmrSearch_Tick(object sender, EventArgs e)
        {
            tmrSearch.Enabled = false;
            RunFastSearch();
        }

        /// <summary>
        /// Finds the search text in the grid and activates the row it returns. Errors are ignored
        /// so that typing never opens a dialog. Both flags are reset in finally.
        /// </summary>
        protected virtual void RunFastSearch()
        {
            try
            {
                _searchActive = true;
                GridHelper.ActivateRow(listGrid, GridHelper.FindText(listGrid, txtSearch.Text));
            }
            catch
            {
            }
            finally
            {
                _searchActive = false;
                _searchNow = false;
            }
        }

        /// <summary>
        /// Setting the text raises ValueChanged, which sees _searchNow and searches at once.
        /// Nothing happens for empty text or while search is off.
        /// </summary>
        private void RunFastSearch(string text)
        {
            if (!string.IsNullOrEmpty(text) && txtSearch.Enabled)
            {
                _searchNow = true;
                txtSearch.Text = text;
            }
        }

        /// <summary>
        /// The search box is enabled only when GridHelper allows finding and the first sorted
        /// column holds strings; the label then names that column. Afterwards any existing text is
        /// cleared.
        /// </summary>
        private void UpdateFastSearch()
        {
            // update search label and activate search

            UltraGridColumn col = null;
            if (GridHelper.FindEnabled(listGrid))
            {
                if (listGrid.DisplayLayout.Bands[0].SortedColumns.Count > 0)
                {
                    col = listGrid.DisplayLayout.Bands[0].SortedColumns[0];
                }
            }

            if (col != null && col.DataType == typeof (string))
            {
                txtSearch.Enabled = true;
                lblSearch.Text = string.Format(ResAppText.Text("FRM_LIST_SEARCH1"), col.Header.Caption);
            }
            else
            {
                txtSearch.Enabled = false;
                lblSearch.Text = ResAppText.Text("FRM_LIST_SEARCH2");
            }

            UpdateSearchText();
        }

        private void UpdateSearchText()
        {
            // Skipped while a search is running, so the search does not clear the text it is
            // using.
            if (!_searchActive && !string.IsNullOrEmpty(txtSearch.Text))
            {
                txtSearch.Text = string.Empty;
            }
        }

        #endregion

        #region Sort Order of Lists

        /// <summary>
        /// Only for record-limited lists. Colours the key column and the indexed fields navy and
        /// sets their header Tag, to the column name or the index name. That Tag is the mark
        /// BeforeSortChange, ValidateSortOrder and ApplySortOrder check; an indexed key column ends
        /// up with the index name.
        /// </summary>
        private void ApplyListSorting(UltraGridLayout g)
        {
            if (g == null) return;
            if (_gvm.Data.RecLimitType == rrListRecLimitType.None) return;

            var sortappear = new Infragistics.Win.Appearance();
            sortappear.ForeColor = Color.Navy;

            UltraGridBand band = g.Bands[0];
            rrTable tbl = _list.View.Table;

            string keycol = _list.View.KeyColumn;
            if (!string.IsNullOrEmpty(keycol) && band.Columns.Exists(keycol))
            {
                UltraGridColumn col = band.Columns[keycol];
                col.Header.Appearance = sortappear;
                col.Header.Tag = keycol;
            }
            if (tbl.HasIndexes)
            {
                foreach (var idx in tbl.Indexes.Values)
                {
                    if (band.Columns.Exists(idx.Field))
                    {
                        UltraGridColumn col = band.Columns[idx.Field];
                        col.Header.Appearance = sortappear;
                        col.Header.Tag = idx.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts the current sort only when the key column is sorted either way and is not a
        /// group-by column; otherwise it tries to restore the key sort and returns whether that
        /// worked.
        /// </summary>
        private bool CheckKeySortOrder()
        {
            bool ok = false;
            UltraGridBand band = ListGrid.DisplayLayout.Bands[0];

            string keycol = _list.View.KeyColumn;
            UltraGridColumn col = (!string.IsNullOrEmpty(keycol) && band.Columns.Exists(keycol))
                ? band.Columns[keycol] : null;

            if (col != null)
            {
                ok = (col.SortIndicator == SortIndicator.Ascending
                    || col.SortIndicator == SortIndicator.Descending)
                    && !col.IsGroupByColumn;
            }
            if (!ok)
            {
                ok = InitSortOrder();
            }

            return ok;
        }

        protected virtual bool InitSortOrder()
        {
            return InitSortOrder(_list.View.KeyColumn, true);
        }

        /// <summary>
        /// Clears grouping first, because a group-by column would prevent the key sort from being
        /// accepted. If the key column does not exist, all sorting is removed and false is
        /// returned.
        /// </summary>
        protected bool InitSortOrder(string key, bool ascending)
        {
            UltraGridBand band = ListGrid.DisplayLayout.Bands[0];
            band.ClearGroupByColumns();

            UltraGridColumn col = (!string.IsNullOrEmpty(key) && band.Columns.Exists(key))
                ? band.Columns[key] : null;

            if (col != null)
            {
                var order = ascending ? SortIndicator.Ascending : SortIndicator.Descending;
                if (col.SortIndicator != order)
                {
                    col.SortIndicator = order;
                }

                return true;
            }
            else
            {
                if (band.SortedColumns.Count > 0) band.SortedColumns.Clear();
                return false;
            }
        }

        /// <summary>
        /// Lists without a record limit accept any sort. Limited lists need exactly one sorted
        /// column that carries a header Tag and is not grouped.
        /// </summary>
        private bool ValidateSortOrder()
        {
            if (_gvm.Data.RecLimitType == rrListRecLimitType.None)
            {
                return true;
            }

            UltraGridBand band = ListGrid.DisplayLayout.Bands[0];
            // validate number of sorting columns

            if (band.SortedColumns.Count != 1)
            {
                return false;
            }

            UltraGridColumn ugc = band.SortedColumns[0];
            // validate master-table  column-order

            if (ugc.Header.Tag == null || ugc.IsGroupByColumn)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For a valid single-column sort it builds "name:desc", for example "Code:True" for Code
        /// descending, and sends rrQueryOrderEntry("Code", true) to the view. An invalid sort sends
        /// null. It does nothing when the string equals _sortOrder or the list has no record limit.
        /// </summary>
        private void ApplySortOrder()
        {
            if (_gvm.Data.RecLimitType == rrListRecLimitType.None) return;

            UltraGridBand band = ListGrid.DisplayLayout.Bands[0];
            string order = null, name = null;
            bool desc = false;

            if (band.SortedColumns.Count == 1)
            {
                UltraGridColumn ugc = band.SortedColumns[0];
                if (ugc.Header.Tag != null && !ugc.IsGroupByColumn)
                {
                    name = ugc.Key;
                    desc = ugc.SortIndicator == SortIndicator.Descending;
                    order = string.Format("{0}:{1}", name, desc);
                }
            }

            if (_sortOrder == order) return;

            rrQueryOrderEntry sort = null;
            if (!string.IsNullOrEmpty(name))
            {
                sort = new rrQueryOrderEntry(name, desc);
            }

            _list.View.ApplySortOrder(sort);
            _sortOrder = order;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Formats a filter caption, for example ("Account", "100", "Cash") gives "Account: 100 -
        /// Cash".
        /// </summary>
        public static string FilterCaption(string caption, string code, string name)
        {
            return string.Format("{0}: {1} - {2}", caption, code, name);
        }

        /// <summary>
        /// Forwards the filter combo's change to the virtual ValueChanged hook for subclasses.
        /// </summary>
        private void cmbFilter_ValueChanged(object sender, EventArgs e)
        {
            ValueChanged(sender, e);
        }

        #endregion
    }
}
