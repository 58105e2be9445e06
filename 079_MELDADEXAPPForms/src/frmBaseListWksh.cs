/*
 * Provides a base list form for worksheets: a toolbar ribbon, a bound grid, a status bar and a
 * type-ahead search box wired to one list of rows. The context constructor builds a
 * GridViewManager and configures the grid, and then a caller must run Init, which loads settings,
 * lets the subclass initialise and binds ListData to the BindingSource. Only after that does Open
 * reach OpenWorksheet. Toolbar clicks, row activation and binding position changes are routed to
 * virtual hooks that subclasses override. Record counts drive which buttons are enabled and the
 * status text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.Forms.Common;
using MELDADEX.APP.Resources;
using Control = System.Windows.Forms.Control;
using r = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.APP.Forms
{
    public class frmBaseListWksh : frmBase, IMDIChild, IParentList, IParentForm
    {
        /// <summary>
        /// Values are distinct bits, but EnableToolBarCommand matches one exact value per call, so
        /// pass a single command each time.
        /// </summary>
        [Flags]
        protected enum ToolbarCommand
        {
            Open       = 0x0001, Commit     = 0x0002, Clear     = 0x0004,
            Add        = 0x0008, Copy       = 0x0010, Edit      = 0x0020, Delete = 0x0040,
            Save       = 0x0080, Print      = 0x0100, Export    = 0x0200
        }

        private const string MAIN_MENU = "MainMenu";
        private const string MAIN_TOOL = "MainToolbar";

        /// <summary>
        /// Tool keys that ToolbarClicked and EnableToolBarCommand match against the keys registered
        /// in the toolbar manager.
        /// </summary>
        public const string TOOL_WkshOpen = "WkshOpen";
        public const string TOOL_WkshCommit = "WkshCommit";
        public const string TOOL_WkshClear = "WkshClear";
        public const string TOOL_Refresh = "Refresh";
        public const string TOOL_ListFind = "ListFind";
        public const string TOOL_RecAdd = "RecAdd";
        public const string TOOL_RecEdit = "RecEdit";
        public const string TOOL_RecDel = "RecDel";
        public const string TOOL_RecCopy = "RecCopy";
        public const string TOOL_RecSave = "RecSave";
        public const string TOOL_RecUndo = "RecUndo";
        public const string TOOL_PRINT = "PRINT";
        public const string TOOL_EXPORT = "EXPORT";

        protected WorksheetFormMode Mode;

        /// <summary>
        /// Created on first use by GridSearch, reused afterwards, and disposed in FormUnloaded.
        /// </summary>
        private frmSearch _formSearch;
        private GridViewManager _gvm;

        /// <summary>
        /// Set only at the end of Init; Open returns false until then.
        /// </summary>
        private bool _inited;

        /// <summary>
        /// When anything subscribes, NotifyStatus raises this event instead of writing to the
        /// form's own status bar.
        /// </summary>
        public event StatusChangeEventHandler StatusChanged;

        #region Designer Generated

        protected ButtonTool btnWkshCommit;
        protected ButtonTool btnWkshClear;
        protected ButtonTool btnRecAdd;
        protected ButtonTool btnRecCopy;
        protected ButtonTool btnRecDel;
        protected ButtonTool btnRecEdit;
        protected ButtonTool btnRecPrint;

        /// <summary>
        /// True while RunFastSearch moves the active row, so the resulting position change does not
        /// clear the typed text.
        /// </summary>
        private bool _searchActive;
        /// <summary>
        /// Set by RunFastSearch(string) so that the next text change searches at once instead of
        /// waiting for the timer.
        /// </summary>
        private bool _searchNow;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraTB;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinGrid.UltraGrid listGrid;
        private System.Windows.Forms.BindingSource listSource;
        private System.Windows.Forms.Timer tmrSearch;
        private System.Windows.Forms.Panel pnlSearch;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSearch;
        private System.Windows.Forms.Label lblSearch;
        protected System.Windows.Forms.Panel pnlList0;
        protected System.Windows.Forms.Panel pnlList1;
        protected System.Windows.Forms.Panel pnlList2;
        protected Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraSB;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs only the designer setup, so _gvm and the extra toolbar buttons stay null; runtime
        /// use needs the context constructor.
        /// </summary>
        public frmBaseListWksh() { InitializeComponent(); }

        public frmBaseListWksh(IModuleContext ctx) : base(ctx)
        {
            InitializeComponent();

            _lookupRule = ctx.LookupRule;

            var data = new rrListDataExt(ctx);
            // The manager receives GetGridLayout and InitSortOrder as callbacks, so subclasses
            // take part in its layout and sort handling through those virtual methods.
            _gvm = new GridViewManager(data, listGrid, GetGridLayout, InitSortOrder);
            _gvm.SearchBox = pnlSearch;
            _gvm.OnSettingsChange = SettingsChanged;
            _gvm.OnLayoutChange = RefreshLayout;

            // BeginInit and EndInit bracket the layout changes so the grid applies them together.
            listGrid.BeginInit();

            // grid:: general
            listGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            listGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            listGrid.DisplayLayout.TabNavigation = TabNavigation.NextCell;

            // grid:: layout
            listGrid.DisplayLayout.UseFixedHeaders = true;
            listGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.CopyWithHeaders;
            // Runs after InitializeComponent, so this overrides the designer's SortMulti, and
            // RowSelectors below likewise overrides the designer's False.
            listGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            listGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            listGrid.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            listGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            listGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            listGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;

            // grid:: column filter
            listGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            listGrid.DisplayLayout.Override.FilterClearButtonLocation = FilterClearButtonLocation.RowAndCell;
            listGrid.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.FilterUIProvider;

            // grid:: record actions
            listGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            listGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            listGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
            listGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;

            // grid:: text options
            listGrid.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;

            // grid:: edit mode
            ListGrid.UpdateMode = UpdateMode.OnRowChange;
            ListGrid.RowUpdateCancelAction = RowUpdateCancelAction.RetainDataAndActivation;

            listGrid.EndInit();

            // events
            listGrid.DrawFilter = new NoFocusRectDrawFilter();

            // setup menu
            GridMenuManager.CreateMenu(ToolBar);
            // The "GridMenu" context menu must already exist in the toolbar manager, which is why
            // CreateMenu runs first.
            ToolBar.SetContextMenuUltra(listGrid, "GridMenu");

            // add common worksheet commands
            btnWkshCommit = new ButtonTool(TOOL_WkshCommit);
            btnWkshCommit.SharedProps.AppearancesSmall.Appearance.Image = ImageAppCore.Commit;
            btnWkshCommit.SharedProps.AppearancesLarge.Appearance.Image = ImageAppCore.Commit;
            btnWkshCommit.SharedProps.Caption = "Commit";
            ultraTB.Tools.Add(btnWkshCommit);
            btnWkshClear = new ButtonTool(TOOL_WkshClear);
            btnWkshClear.SharedProps.Caption = "Clear";
            ultraTB.Tools.Add(btnWkshClear);
            
            // Looks up the ribbon tab and the DATAOPT group defined in the designer; the worksheet
            // buttons are placed first in that group.
            var g = ultraTB.Ribbon.Tabs["HOME"].Groups["DATAOPT"];
            g.Tools.AddTool(TOOL_WkshCommit);
            g.Tools.AddTool(TOOL_WkshClear);
            g.Tools[TOOL_WkshCommit].InstanceProps.IsFirstInGroup = true;
            g.PreferredToolSize = RibbonToolSize.Large;

            // These casts fetch designer-created tools so that UpdateListStatus and
            // RowDoubleClicked can toggle or read them directly.
            btnRecAdd = (ButtonTool) ultraTB.Tools[TOOL_RecAdd];
            btnRecCopy = (ButtonTool) ultraTB.Tools[TOOL_RecCopy];
            btnRecDel = (ButtonTool) ultraTB.Tools[TOOL_RecDel];
            btnRecEdit = (ButtonTool) ultraTB.Tools[TOOL_RecEdit];
            btnRecPrint = (ButtonTool) ultraTB.Tools["GridPrint"];

            // fast search
            txtSearch.ButtonsRight[0].Appearance.Image = ImageAppCore.Lookup;
        }

        #endregion

        #region Events

        /// <summary>
        /// A synchronous sort means AfterSortChange runs once rows are already sorted, which is
        /// where the wait cursor is reset.
        /// </summary>
        private void listGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            listGrid.Cursor = Cursors.WaitCursor;
            e.ProcessMode = ProcessMode.Synchronous;
        }

        private void listGrid_AfterSortChange(object sender, BandEventArgs e)
        {
            // The first sorted column decides whether fast search is available, so each sort
            // change refreshes it.
            UpdateFastSearch();
            listGrid.Cursor = Cursors.Default;
        }

        private void listGrid_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                DataRowActivated();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        private void listGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Layout events can fire before a subclass supplies data; nothing is configured until
            // ListData exists.
            if (ListData == null) return;

            try
            {
                // assign base properties
                LayoutGrid(e.Layout);
                _gvm.ApplyListLayout();
                _gvm.ApplyListSetting();
                _gvm.ResetView();
                UpdateFastSearch();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        private void listGrid_BeforeRowFilterDropDownPopulate(object sender, BeforeRowFilterDropDownPopulateEventArgs e)
        {
            try
            {
                // For drop-down-list filter columns the first item of the populated list is
                // removed, whether or not the column has its own ValueList.
                if (e.Column.FilterOperandStyle == FilterOperandStyle.DropDownList)
                {
                    // remove invalid values
                    if (e.Column.ValueList == null)
                    {
                        e.ValueList.ValueListItems.RemoveAt(0);
                    }
                    else
                    {
                        e.ValueList.ValueListItems.RemoveAt(0);
                    }
                }
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        private void listGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            try
            {
                // Double-clicks on headers or group-by rows are ignored; only data rows reach
                // RowDoubleClicked.
                if (e.Row != null && e.Row.IsDataRow)
                    RowDoubleClicked();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        private void listGrid_KeyDown(object sender, KeyEventArgs e)
        {
            GridHelper.ActiveCellKeyDown(ListGrid, e, true);
        }

        private void listGrid_Error(object sender, ErrorEventArgs e)
        {
            GridHelper.ErrorHandler(this, e);
        }

        private void ultraTB_ToolClick(object sender, ToolClickEventArgs e)
        {
            // CancelException ends the action quietly, ValidationException shows just its message,
            // and anything else goes to the error dialog.
            try
            {
                ToolbarClicked(e);
            }
            catch (CancelException) { }
            catch (ValidationException ex) { Dialog.HandleValidation(ex.Message); }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        private void ultraTB_ToolValueChanged(object sender, ToolEventArgs e)
        {
            try
            {
                ToolbarValueChanged(e);
            }
            catch (CancelException) { }
            catch (ValidationException ex) { Dialog.HandleValidation(ex.Message); }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        private void ultraTB_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            try
            {
                // Unlike the click and value handlers, validation errors here are shown through
                // the general error dialog.
                BeforeToolDropdown(e);
            }
            catch (CancelException) { }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private void listSource_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // Moving the binding position clears any stale search text before the subclass
                // hook runs.
                UpdateSearchText();
                PositionChanged();
                // A negative position means there is no current item, and in that case
                // DataRowActivated is invoked directly.
                if (listSource.Position < 0)
                    DataRowActivated();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        #endregion

        #region Base Implementation

        public void Init()
        {
            // The form cannot work without a context, a non-zero FormID and a subclass-provided
            // ListData; any missing piece raises an error naming the form.
            if (_ctx == null || FormID == 0 || ListData == null)
                throw new Exception(r.Text("ERR_INVALID_FORM", new object[] { Name }));

            // The order matters: settings load before the subclass initialises, and binding comes
            // last so the grid lays out with settings already in place.
            LoadSetting();
            InitForm();
            BindForm();

            _inited = true;
        }

        /// <summary>
        /// Returns false before Init has run, or when OpenWorksheet throws; the exception is shown
        /// to the user rather than rethrown.
        /// </summary>
        public bool Open(string param)
        {
            if (!_inited) return false;

            var returl = false;

            try
            {
                returl = OpenWorksheet(param);
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }

            return returl;
        }

        public bool FindByID(int ID) { return FindByID(ID, false); }

        public bool FindByID(int ID, bool sort)
        {
            // An ID of 0 is treated as no record and never searched for.
            if (ID == 0)
                return false;

            return GridHelper.ActivateRowByKey(listGrid, ID, sort);
        }

        public virtual void ActivateChild()
        {
            NotifyStatus(StatusChangeReason.Load);
        }

        public virtual void FormMessageReceived(object sender, FormMessageEventArgs e)
        {
        }

        public void SendFormMessage(FormMessageEventArgs e)
        {
            var mdi = MdiParent as frmBaseMDI;
            if (mdi != null)
                mdi.SendFormMessage(this, e);
        }

        // returns 0 if there's nothing left...
        public int Navigate(int action, int current, int param)
        {
            if (RecordCount == 0 || ListGrid.ActiveRow == null)
                return 0;

            var ID = 0;

            try
            {
                var row = ListGrid.ActiveRow;
                if (action != 0 && GridHelper.GetDataRowKey(row) == current)
                {
                    switch (action)
                    {
                        case 1: row = ListGrid.ActiveRow.GetSibling(SiblingRow.First, true); break;
                        case 2: row = ListGrid.ActiveRow.GetSibling(SiblingRow.Previous, true); break;
                        case 3: row = ListGrid.ActiveRow.GetSibling(SiblingRow.Next, true); break;
                        case 4: row = ListGrid.ActiveRow.GetSibling(SiblingRow.Last, true); break;
                    }
                }

                if (row == null)
                    return 0;

                // Selection is cleared so only the target row stays highlighted, and
                // RefreshSortPosition moves it to its sorted place in case its values changed.
                ListGrid.Selected.Rows.Clear();
                row.RefreshSortPosition();
                row.Activate();

                // On any exception ID keeps its initial 0, so callers see the same result as
                // having nothing left.
                ID = GridHelper.GetDataRowKey(ListGrid.ActiveRow);
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }

            return ID;
        }

        /// <summary>
        /// Both overloads ignore param and re-sort while locating the record.
        /// </summary>
        public void SynchRecord(int ID, int param) { FindByID(ID, true); }
        public void SynchRecord(int ID, Dictionary<string, int> param) { FindByID(ID, true); }

        protected int RecordCount { get { return ListData.Count; } }
        protected int ActiveDataRowIndex { get { return GridHelper.GetDataRowIndex(listGrid.ActiveRow); } }
        protected object ActiveDataRowObject { get { return GridHelper.GetDataRowObject(listGrid.ActiveRow); } }

        protected UltraGrid ListGrid { get { return listGrid; } }
        protected BindingSource ListSource { get { return listSource; } }
        protected rrListDataExt ListConfig { get { return _gvm.Data; } }
        protected GridViewManager ListViewManager { get { return _gvm; } }

        protected UltraToolbarsManager ToolBar { get { return ultraTB; } }
        protected UltraToolbar ToolBarMain { get { return ultraTB.Toolbars[MAIN_TOOL]; } }
        protected UltraToolbar ToolBarMenu { get { return ultraTB.Toolbars[MAIN_MENU]; } }

        /// <summary>
        /// A standalone form shows its own status bar, while a form inside an MDI parent hides it;
        /// size and location are restored from the settings under FormKey.
        /// </summary>
        protected override void FormLoaded()
        {
            // only main forms show status bar
            ultraSB.Visible = (MdiParent == null);

            // persist form size
            if (_ctx != null)
                FormIniFile.RestoreLocationSize(this, _ctx.Settings, FormKey);
        }

        protected override void FormUnloaded()
        {
            // unload search form (fast)
            if (_formSearch != null)
            {
                // The search form is unloaded and disposed here so it does not outlive the list it
                // searches.
                _formSearch.Unload();
                _formSearch.Dispose();
                _formSearch = null;
            }

            // persist form size
            if (_ctx != null)
                FormIniFile.SaveLocationSize(this, _ctx.Settings, FormKey);
        }
        
        protected virtual void LoadSetting()
        {
            _gvm.Data.Load(FormID);
        }

        protected virtual void InitForm()
        {
        }

        protected virtual void BindForm()
        {
            // The grid is bound to listSource in the designer, so assigning ListData here fills
            // the grid and raises its InitializeLayout event.
            listSource.DataSource = ListData;
        }

        /// <summary>
        /// Returns null here, which makes Init throw; every usable subclass must override it.
        /// </summary>
        protected virtual IBindingList ListData { get { return null; } }

        protected virtual bool OpenWorksheet(string param) { return false; }
        protected virtual void RefreshLayout() { }
        protected virtual void SettingsChanged() { }
        protected virtual void LayoutGrid(UltraGridLayout layout) { }

        protected virtual rrListLayout GetGridLayout(int index) { return null; }

        protected virtual void DatasetChanged()
        {
            UpdateListStatus();
            NotifyStatus(StatusChangeReason.Load);
        }

        protected virtual void UpdateListStatus()
        {
            // Each of these six buttons is enabled exactly when the list has at least one row; Add
            // is left alone so an empty list can still be filled.
            btnWkshCommit.SharedProps.Enabled = ListData.Count > 0;
            btnWkshClear.SharedProps.Enabled = ListData.Count > 0;
            btnRecCopy.SharedProps.Enabled = ListData.Count > 0;
            btnRecDel.SharedProps.Enabled = ListData.Count > 0;
            btnRecEdit.SharedProps.Enabled = ListData.Count > 0;
            btnRecPrint.SharedProps.Enabled = ListData.Count > 0;
        }

        protected virtual void PositionChanged() { }

        // listGrid_AfterRowActivate wrapper, safe to use anytime
        // use as to send action notice from grid / list focus change
        // -----
        // also called when listSource.Position < 0
        protected virtual void DataRowActivated() { }

        protected virtual void AddRecord() { }
        protected virtual void EditRecord() { }

        protected virtual void RowDoubleClicked()
        {
            // Double-click editing follows the Edit button: it works only when that tool has been
            // made visible.
            if (btnRecEdit.SharedProps.Visible)
                EditRecord();
        }

        protected virtual void NotifyStatus(StatusChangeReason reason)
        {
            if (StatusChanged != null)
            {
                var args = new StatusChangeEventArgs(reason);
                // Only Change and Load produce a count text, for example FRM_LIST_STATUS formatted
                // with 12 when the list holds 12 rows; for other reasons subscribers get no text
                // and the built-in panel is cleared.
                if (args.Reason == StatusChangeReason.Change || args.Reason == StatusChangeReason.Load)
                    args.Text = String.Format(AppResource.FRM_LIST_STATUS, RecordCount);
                StatusChanged(this, args);
            }
            else
            {
                switch (reason)
                {
                    case StatusChangeReason.Change:
                    case StatusChangeReason.Load:
                        ultraSB.Panels[0].Text = String.Format(AppResource.FRM_LIST_STATUS, RecordCount);
                        break;
                    default:
                        ultraSB.Panels[0].Text = null;
                        break;
                }
            }
        }

        protected virtual void ToolbarClicked(ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                // ResetBindings(false) re-reads values without treating the schema as changed; Add
                // and Delete go through wrappers that track the row count.
                case TOOL_Refresh: listSource.ResetBindings(false); break;
                case TOOL_ListFind: GridSearch(); break;
                case TOOL_RecAdd: AddRowBase(); break;
                case TOOL_RecEdit: EditRecord(); break;
                case TOOL_RecDel: DelRowBase(); break;
                // menu & misc grid actions
                default:
                    // Every key not matched above, including the worksheet Commit and Clear tools,
                    // reaches GridMenuManager unless an override handles it before calling this.
                    GridMenuManager.ToolbarClicked(_gvm, e);
                    break;
            }
        }

        protected virtual void ToolbarValueChanged(ToolEventArgs e)
        {
        }

        protected virtual void BeforeToolDropdown(BeforeToolDropdownEventArgs e)
        {
            GridMenuManager.BeforePopup(_gvm, e);
        }

        // custom search (applies to list only)
        private void GridSearch()
        {
            try
            {
                // Creates one search form bound to this grid and reuses it, bringing it to the
                // front if it is already shown.
                if (_formSearch == null)
                {
                    _formSearch = new frmSearch(_ctx);
                    _formSearch.InitGrid(listGrid);
                }
                if (_formSearch.Visible)
                    _formSearch.Activate();
                else
                    _formSearch.Show();
            }
            catch (Exception) 
            {
                // If creation or showing fails, the half-built form is disposed so the next
                // request starts fresh; the exception then goes on to the toolbar handler.
                if (_formSearch != null)
                {
                    _formSearch.Dispose();
                    _formSearch = null;
                }
                throw;
            }
        }

        private void AddRowBase()
        {
            // Button states change only when the list crosses between empty and non-empty. For
            // example, 0 rows before AddRecord and 1 after triggers UpdateListStatus, while 5
            // before and 6 after does not.
            int count = RecordCount;
            AddRecord();
            if (count == 0 && RecordCount != 0) UpdateListStatus();
            NotifyStatus(StatusChangeReason.Change);
        }

        private void DelRowBase()
        {
            // The mirror case of AddRowBase: button states are refreshed only when a delete leaves
            // the list empty.
            int count = RecordCount;
            GridHelper.Delete(listGrid);
            if (count != 0 && RecordCount == 0) UpdateListStatus();
            NotifyStatus(StatusChangeReason.Change);
        }

        protected virtual void EnableToolBarCommand(ToolbarCommand command)
        {
            switch (command)
            {
                case ToolbarCommand.Open: ultraTB.Tools[TOOL_WkshOpen].SharedProps.Visible = true; break;
                case ToolbarCommand.Commit: ultraTB.Tools[TOOL_WkshCommit].SharedProps.Visible = true; break;
                case ToolbarCommand.Clear: ultraTB.Tools[TOOL_WkshClear].SharedProps.Visible = true; break;
                case ToolbarCommand.Add: ultraTB.Tools[TOOL_RecAdd].SharedProps.Visible = true; break;
                case ToolbarCommand.Copy: ultraTB.Tools[TOOL_RecCopy].SharedProps.Visible = true; break;
                case ToolbarCommand.Edit: ultraTB.Tools[TOOL_RecEdit].SharedProps.Visible = true; break;
                case ToolbarCommand.Delete: ultraTB.Tools[TOOL_RecDel].SharedProps.Visible = true; break;
                // Save reveals both the Save and Undo tools together; this method only ever shows
                // tools and never hides them.
                case ToolbarCommand.Save: ultraTB.Tools[TOOL_RecSave].SharedProps.Visible = ultraTB.Tools[TOOL_RecUndo].SharedProps.Visible = true; break;
                case ToolbarCommand.Print: ultraTB.Tools[TOOL_PRINT].SharedProps.Visible = true; break;
                case ToolbarCommand.Export: ultraTB.Tools[TOOL_EXPORT].SharedProps.Visible = true; break;
            }
        }

        protected void ValidateToolBarCommand()
        {
            // When Edit is hidden, the first visible tool among Add, Copy and Delete takes the
            // group-start flag on the main toolbar, so the group still opens with a separator.
            if (!ultraTB.Tools[TOOL_RecEdit].SharedProps.Visible)
            {
                if (ultraTB.Tools[TOOL_RecAdd].SharedProps.Visible)
                    ToolBarMain.Tools[TOOL_RecAdd].InstanceProps.IsFirstInGroup = true;
                else if (ultraTB.Tools[TOOL_RecCopy].SharedProps.Visible)
                    ToolBarMain.Tools[TOOL_RecCopy].InstanceProps.IsFirstInGroup = true;
                else if (ultraTB.Tools[TOOL_RecDel].SharedProps.Visible)
                    ToolBarMain.Tools[TOOL_RecDel].InstanceProps.IsFirstInGroup = true;
            }
        }

        #endregion

        #region Fast Search

        private void txtSearch_ValueChanged(object sender, EventArgs e)
        {
            // Clearing the box stops any pending timed search.
            if (String.IsNullOrEmpty(txtSearch.Text))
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
                // Typing starts the timer (500 ms in the designer), so the search runs once the
                // tick fires instead of on every keystroke.
                tmrSearch.Enabled = true;
            }
        }

        private void tmrSearch_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot: it disables itself before searching.
            tmrSearch.Enabled = false;
            RunFastSearch();
        }

        private void RunFastSearch()
        {
            try
            {
                // The flag keeps UpdateSearchText from clearing the box while the row activation
                // it triggers changes the binding position; search errors are swallowed and both
                // flags are reset in finally.
                _searchActive = true;
                GridHelper.ActivateRow(listGrid, GridHelper.FindText(listGrid, txtSearch.Text));
            }
            catch { return; }
            finally 
            { 
                _searchActive = false; 
                _searchNow = false; 
            }
         }

        private void RunFastSearch(string text)
        {
            // Ignored for empty text or a disabled box; setting _searchNow before the text makes
            // the resulting ValueChanged search at once.
            if (!String.IsNullOrEmpty(text) && txtSearch.Enabled)
            {
                _searchNow = true;
                txtSearch.Text = text;
            }
        }

        private void UpdateFastSearch()
        {
            UltraGridColumn column = null;
            // Only the first sorted column of the top band is searched, and only when GridHelper
            // allows finding.
            if (GridHelper.FindEnabled(listGrid) && listGrid.DisplayLayout.Bands[0].SortedColumns.Count > 0)
                column = listGrid.DisplayLayout.Bands[0].SortedColumns[0];

            // For example, sorting by a string column enables the box with FRM_LIST_SEARCH1
            // showing that column's caption, while a numeric sort or no sort disables it with
            // FRM_LIST_SEARCH2.
            if (column != null && column.DataType == typeof(String))
            {
                txtSearch.Enabled = true;
                lblSearch.Text = String.Format(AppResource.FRM_LIST_SEARCH1, column.Header.Caption);
            }
            else
            {
                txtSearch.Enabled = false;
                lblSearch.Text = AppResource.FRM_LIST_SEARCH2;
            }

            UpdateSearchText();
        }

        private void UpdateSearchText()
        {
            // Text is cleared only when no search is running, so a search's own row move keeps
            // what the user typed.
            if (!_searchActive && !String.IsNullOrEmpty(txtSearch.Text))
                txtSearch.Text = String.Empty;
        }
        #endregion

        #region Sorting

        /// <summary>
        /// Passing a null key clears every sort column, which makes this default leave the list
        /// unsorted.
        /// </summary>
        protected virtual void InitSortOrder() { InitSortOrder(null, true); }

        protected bool InitSortOrder(string key, bool ascending)
        {
            var band = ListGrid.DisplayLayout.Bands[0];

            // Group-by columns are always removed before the sort is applied.
            band.ClearGroupByColumns();

            // A key that is empty or names no column in the band falls through to clearing the
            // sort and returning false.
            var column = ((!String.IsNullOrEmpty(key)) && band.Columns.Exists(key)) ? band.Columns[key] : null;
            if (column != null)
            {
                var sort = (ascending ? SortIndicator.Ascending : SortIndicator.Descending);
                // The indicator is assigned only when it differs, so an already matching column is
                // not re-sorted; other sorted columns are left as they are.
                if (column.SortIndicator != sort)
                    column.SortIndicator = sort;
                return true;
            }

            if (band.SortedColumns.Count > 0)
                band.SortedColumns.Clear();
            return false;
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components such as the binding source, timer and toolbar manager
            // held in the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("PS");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Home");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Filter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltAdd");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltDel");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecAdd");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecEdit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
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
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltAdd");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltDel");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecAdd");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecEdit");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridPrint");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Gloabl");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rounding");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PO_PRINT");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Release");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DELIVER");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("App-Roles");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Login Roles");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Change Password");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EMAIL");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("STATUS");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HISTORY");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HISTDEL");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HISTDEL");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ListFind");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBaseListWksh));
            this.listSource = new System.Windows.Forms.BindingSource(this.components);
            this.tmrSearch = new System.Windows.Forms.Timer(this.components);
            this.pnlList1 = new System.Windows.Forms.Panel();
            this.listGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.pnlList2 = new System.Windows.Forms.Panel();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtSearch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pnlList0 = new System.Windows.Forms.Panel();
            this._frmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraSB = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._frmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.listSource)).BeginInit();
            this.pnlList1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).BeginInit();
            this.pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraSB)).BeginInit();
            this.SuspendLayout();
            // 
            // listSource
            // 
            this.listSource.PositionChanged += new System.EventHandler(this.listSource_PositionChanged);
            // 
            // tmrSearch
            // 
            this.tmrSearch.Interval = 500;
            this.tmrSearch.Tick += new System.EventHandler(this.tmrSearch_Tick);
            // 
            // pnlList1
            // 
            this.pnlList1.Controls.Add(this.listGrid);
            this.pnlList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlList1.Location = new System.Drawing.Point(8, 187);
            this.pnlList1.Name = "pnlList1";
            this.pnlList1.Size = new System.Drawing.Size(822, 334);
            this.pnlList1.TabIndex = 2;
            // 
            // listGrid
            // 
            this.listGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listGrid.DataSource = this.listSource;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.listGrid.DisplayLayout.Appearance = appearance1;
            this.listGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.listGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.listGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.listGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.listGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.listGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.listGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.listGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.listGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.listGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.listGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.listGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.listGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.listGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.listGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.listGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.listGrid.Location = new System.Drawing.Point(3, 3);
            this.listGrid.Name = "listGrid";
            this.listGrid.Size = new System.Drawing.Size(816, 325);
            this.listGrid.TabIndex = 0;
            this.listGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.listGrid_InitializeLayout);
            this.listGrid.AfterRowActivate += new System.EventHandler(this.listGrid_AfterRowActivate);
            this.listGrid.Error += new Infragistics.Win.UltraWinGrid.ErrorEventHandler(this.listGrid_Error);
            this.listGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.listGrid_DoubleClickRow);
            this.listGrid.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.listGrid_BeforeSortChange);
            this.listGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.listGrid_AfterSortChange);
            this.listGrid.BeforeRowFilterDropDownPopulate += new Infragistics.Win.UltraWinGrid.BeforeRowFilterDropDownPopulateEventHandler(this.listGrid_BeforeRowFilterDropDownPopulate);
            this.listGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listGrid_KeyDown);
            // 
            // pnlList2
            // 
            this.pnlList2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlList2.Location = new System.Drawing.Point(8, 521);
            this.pnlList2.Name = "pnlList2";
            this.pnlList2.Size = new System.Drawing.Size(822, 12);
            this.pnlList2.TabIndex = 3;
            this.pnlList2.Visible = false;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.lblSearch);
            this.pnlSearch.Controls.Add(this.txtSearch);
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Location = new System.Drawing.Point(8, 163);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(822, 24);
            this.pnlSearch.TabIndex = 1;
            // 
            // lblSearch
            // 
            this.lblSearch.Location = new System.Drawing.Point(4, 7);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(162, 13);
            this.lblSearch.TabIndex = 0;
            this.lblSearch.Text = "&Find:";
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            editorButton1.Key = "PS";
            editorButton1.Visible = false;
            this.txtSearch.ButtonsRight.Add(editorButton1);
            this.txtSearch.Location = new System.Drawing.Point(172, 3);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(646, 21);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.ValueChanged += new System.EventHandler(this.txtSearch_ValueChanged);
            // 
            // pnlList0
            // 
            this.pnlList0.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlList0.Location = new System.Drawing.Point(8, 151);
            this.pnlList0.Name = "pnlList0";
            this.pnlList0.Size = new System.Drawing.Size(822, 12);
            this.pnlList0.TabIndex = 0;
            this.pnlList0.Visible = false;
            // 
            // _frmBase_Toolbars_Dock_Area_Left
            // 
            this._frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            this._frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 382);
            this._frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraTB;
            // 
            // ultraTB
            // 
            this.ultraTB.DesignerFlags = 1;
            this.ultraTB.DockWithinContainer = this;
            this.ultraTB.DockWithinContainerBaseType = typeof(frmBase);
            this.ultraTB.Office2007UICompatibility = false;
            appearance13.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance13;
            appearance14.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance14;
            ribbonTab1.Caption = "Home";
            ribbonGroup1.Caption = "Filter";
            ribbonGroup1.MergeOrder = 2;
            buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            comboBoxTool1.InstanceProps.IsFirstInGroup = true;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            comboBoxTool1});
            ribbonGroup2.Caption = "";
            ribbonGroup2.MergeOrder = 1;
            buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3});
            ribbonGroup3.Caption = "Data Operations";
            buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool6.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool7.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7});
            ribbonGroup4.Caption = "List Options";
            ribbonGroup4.MergeOrder = 3;
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool9.InstanceProps.IsFirstInGroup = true;
            buttonTool9.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool10.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool11.InstanceProps.IsFirstInGroup = true;
            buttonTool11.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            ribbonGroup4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2,
            ribbonGroup3,
            ribbonGroup4});
            appearance15.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ribbonTab1.GroupSettings.CaptionAppearance = appearance15;
            this.ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ShowFullMenusDelay = 500;
            this.ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            buttonTool17.SharedPropsInternal.Caption = "Options";
            buttonTool17.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance16.Image = resources.GetObject("appearance16.Image");
            buttonTool18.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            buttonTool18.SharedPropsInternal.Caption = "Add";
            buttonTool18.SharedPropsInternal.Category = "Filter";
            appearance17.Image = resources.GetObject("appearance17.Image");
            buttonTool19.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            buttonTool19.SharedPropsInternal.Caption = "Remove";
            appearance18.Image = resources.GetObject("appearance18.Image");
            buttonTool20.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            buttonTool20.SharedPropsInternal.Caption = "Refresh";
            appearance19.Image = resources.GetObject("appearance19.Image");
            buttonTool21.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            appearance20.Image = resources.GetObject("appearance20.Image");
            buttonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool21.SharedPropsInternal.Caption = "Add";
            appearance21.Image = resources.GetObject("appearance21.Image");
            buttonTool22.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = resources.GetObject("appearance22.Image");
            buttonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool22.SharedPropsInternal.Caption = "Edit";
            appearance23.Image = resources.GetObject("appearance23.Image");
            buttonTool23.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = resources.GetObject("appearance24.Image");
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            buttonTool23.SharedPropsInternal.Caption = "Delete";
            appearance25.Image = resources.GetObject("appearance25.Image");
            buttonTool24.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = resources.GetObject("appearance26.Image");
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            buttonTool24.SharedPropsInternal.Caption = "Copy";
            appearance27.Image = resources.GetObject("appearance27.Image");
            buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            buttonTool25.SharedPropsInternal.Caption = "Settings";
            appearance28.Image = resources.GetObject("appearance28.Image");
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            buttonTool26.SharedPropsInternal.Caption = "Layout";
            appearance29.Image = resources.GetObject("appearance29.Image");
            buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            buttonTool27.SharedPropsInternal.Caption = "Memorize";
            appearance30.Image = resources.GetObject("appearance30.Image");
            buttonTool28.SharedPropsInternal.AppearancesLarge.Appearance = appearance30;
            appearance31.Image = resources.GetObject("appearance31.Image");
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            buttonTool28.SharedPropsInternal.Caption = "Export to Excel";
            appearance32.Image = resources.GetObject("appearance32.Image");
            buttonTool29.SharedPropsInternal.AppearancesLarge.Appearance = appearance32;
            appearance33.Image = resources.GetObject("appearance33.Image");
            buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            buttonTool29.SharedPropsInternal.Caption = "Export to PDF";
            appearance34.Image = resources.GetObject("appearance34.Image");
            buttonTool30.SharedPropsInternal.AppearancesLarge.Appearance = appearance34;
            appearance35.Image = resources.GetObject("appearance35.Image");
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
            buttonTool30.SharedPropsInternal.Caption = "Print";
            appearance36.Image = resources.GetObject("appearance36.Image");
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            buttonTool31.SharedPropsInternal.Caption = "Reset View";
            appearance37.Image = resources.GetObject("appearance37.Image");
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
            buttonTool32.SharedPropsInternal.Caption = "Refresh Filters";
            appearance38.Image = resources.GetObject("appearance38.Image");
            buttonTool33.SharedPropsInternal.AppearancesLarge.Appearance = appearance38;
            buttonTool33.SharedPropsInternal.Caption = "Gloabl";
            appearance39.Image = resources.GetObject("appearance39.Image");
            buttonTool34.SharedPropsInternal.AppearancesLarge.Appearance = appearance39;
            buttonTool34.SharedPropsInternal.Caption = "Rounding";
            buttonTool35.SharedPropsInternal.Caption = "File";
            buttonTool35.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool35.SharedPropsInternal.Visible = false;
            buttonTool36.SharedPropsInternal.Caption = "View";
            buttonTool36.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance40.Image = resources.GetObject("appearance40.Image");
            buttonTool37.SharedPropsInternal.AppearancesLarge.Appearance = appearance40;
            buttonTool37.SharedPropsInternal.Caption = "Print";
            appearance41.Image = resources.GetObject("appearance41.Image");
            buttonTool38.SharedPropsInternal.AppearancesLarge.Appearance = appearance41;
            buttonTool38.SharedPropsInternal.Caption = "Release";
            appearance42.Image = resources.GetObject("appearance42.Image");
            buttonTool39.SharedPropsInternal.AppearancesLarge.Appearance = appearance42;
            buttonTool39.SharedPropsInternal.Caption = "Receive";
            appearance43.Image = resources.GetObject("appearance43.Image");
            buttonTool40.SharedPropsInternal.AppearancesLarge.Appearance = appearance43;
            buttonTool40.SharedPropsInternal.Caption = "Application Roles";
            appearance44.Image = resources.GetObject("appearance44.Image");
            buttonTool41.SharedPropsInternal.AppearancesLarge.Appearance = appearance44;
            buttonTool41.SharedPropsInternal.Caption = "Login Roles";
            appearance45.Image = resources.GetObject("appearance45.Image");
            buttonTool42.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
            appearance46.Image = "Edit record 6-16.png";
            buttonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
            buttonTool42.SharedPropsInternal.Caption = "Change Password";
            appearance47.Image = resources.GetObject("appearance47.Image");
            buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance47;
            buttonTool43.SharedPropsInternal.Caption = "Email";
            appearance48.Image = resources.GetObject("appearance48.Image");
            buttonTool44.SharedPropsInternal.AppearancesLarge.Appearance = appearance48;
            buttonTool44.SharedPropsInternal.Caption = "Open";
            appearance49.Image = resources.GetObject("appearance49.Image");
            popupMenuTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
            popupMenuTool1.SharedPropsInternal.Caption = "History";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool45});
            buttonTool46.SharedPropsInternal.Caption = "Receipts";
            comboBoxTool2.ValueList = valueList1;
            appearance50.Image = resources.GetObject("appearance50.Image");
            buttonTool47.SharedPropsInternal.AppearancesSmall.Appearance = appearance50;
            buttonTool47.SharedPropsInternal.Caption = "Find";
            this.ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            popupMenuTool1,
            buttonTool46,
            comboBoxTool2,
            buttonTool47});
            this.ultraTB.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraTB_BeforeToolDropdown);
            this.ultraTB.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTB_ToolClick);
            this.ultraTB.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.ultraTB_ToolValueChanged);
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            this._frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(830, 151);
            this._frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            this._frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 382);
            this._frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            this._frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 533);
            this._frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            this._frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(838, 0);
            this._frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraTB;
            // 
            // ultraSB
            // 
            this.ultraSB.Location = new System.Drawing.Point(0, 533);
            this.ultraSB.Name = "ultraSB";
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = "Entries: ";
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "PG";
            ultraStatusPanel2.Width = 90;
            ultraStatusPanel3.Key = "FL";
            ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            this.ultraSB.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3});
            this.ultraSB.Size = new System.Drawing.Size(838, 20);
            this.ultraSB.TabIndex = 5;
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            this._frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            this._frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(838, 151);
            this._frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraTB;
            // 
            // frmBaseListWksh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(838, 553);
            this.Controls.Add(this.pnlList1);
            this.Controls.Add(this.pnlList2);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.pnlList0);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.ultraSB);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Top);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 340);
            this.Name = "frmBaseListWksh";
            this.ShowInTaskbar = false;
            this.Text = "List";
            ((System.ComponentModel.ISupportInitialize)(this.listSource)).EndInit();
            this.pnlList1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).EndInit();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraSB)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
