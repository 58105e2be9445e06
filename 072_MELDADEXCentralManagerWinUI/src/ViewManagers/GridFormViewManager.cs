/*
 * Builds and runs a generic list window on a GridForm, creating its grid, ribbon, search box and
 * status bar in code, and hands data and record actions to a controller and a sub view manager
 * chosen by the data source kind. The kind must be set through ForDataKind or
 * IViewManagerV2.Initialize before Initialize runs. Initialize wires the controls and loads the
 * saved layout settings. Once the form is shown, the controller gets this object as its view model
 * and pushes rows back through GridDataSource. Toolbar clicks, sort changes, search keys and
 * filter dialogs become controller calls, and the controller's row permissions decide which record
 * buttons are enabled.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.ViewModels.Grid;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Forms;
using System;
using System.ComponentModel;
using System.Data;
using GridViewManager = MELDADEX.Central.Manager.WinUI.Helper.GridViewManager;
using GridMenuManager = MELDADEX.Central.Manager.WinUI.Helper.GridMenuManager;
using GridHelper2 = MELDADEX.APP.Forms.GridHelper;
using GlobalRMS = MELDADEX.Central.Manager.UiControllers.GlobalRMS;
using ResAppText = MELDADEX.APP.Resources.ResAppText;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CentralResource = MELDADEX.APP.Resources.CentralResource;
using ITable = MELDADEX.Central.Manager.Interfaces.Data.ICustomCaptionQueries;
using System.Drawing;
using System.Text;
using Label = System.Windows.Forms.Label;
using Table = MELDADEX.Central.Manager.WinUI.Helper.table.TableSchemaCentral;
using Infragistics.Win.UltraWinStatusBar;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Models;


namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The controller reads search text, store, status and sort state through the view-model
    /// interfaces, which are implemented explicitly, not through public members. The shared state
    /// lives in the fields below, and most of it is filled in by Initialize.
    /// </summary>
    public class GridFormViewManager : IViewManager<GridForm>, IViewManagerV2, IGridFormWithBasicFilterViewModel, IGridFormViewModel, IGridFormExtended, IGridFormWithMaxRecordsViewModel
    {
        /// <summary>
        /// Grid view manager that owns the saved layout and list settings. It is created near the
        /// end of Initialize, so members that read it, such as MaxRecords, need Initialize to have
        /// run first.
        /// </summary>
        protected GridViewManager _gvm;
        private FormLayoutSettings _formData;
        /// <summary>
        /// Filter conditions edited in the ItemFilter dialog. InitializeComponents replaces this
        /// with a new set, ShowFilter swaps in the dialog's result, DelFilter clears it, and
        /// SelectedItemFilter turns it into filter text.
        /// </summary>
        private rrFilterConditionsEdit _rrFilterConditionsEdit = null;
        /// <summary>
        /// View definition taken from the table schema for the current kind. LoadSetting copies the
        /// saved MaxRecords into it, and SetDefaultSort reads its sort column.
        /// </summary>
        protected rrTableView _listView;
        /// <summary>
        /// Text form of the ID last passed to SelectRecordWithID. The RecCopy case clears it before
        /// copying. If it is set again during the copy or the refresh that follows, that record is
        /// selected once the refresh finishes.
        /// </summary>
        string activeCopyRow;

        /// <summary>
        /// Search window created on first use by GridSearch and reused after that.
        /// </summary>
        private frmSearch _formSearch;
        protected DataSet _listData = null;
        private Boolean _searchMode;
        /// <summary>
        /// While true, key presses in the search box are swallowed. It is set through
        /// IGridFormExtended.SetIsSearching and cleared one second after each grid layout
        /// initialization.
        /// </summary>
        private bool isSearching;
        /// <summary>
        /// Prefix of the first status panel, followed by the visible row count, for example
        /// "Entries: 42".
        /// </summary>
        private static string strEntries = "Entries: ";
        public delegate rrListLayout GridLayoutReader(Int32 index);
        private GridLayoutReader _reader;
        /// <summary>
        /// Starts as the sub type passed with the kind and is replaced by the filter expression
        /// built from the dialog's conditions. It reaches the controller as BasicFilter.
        /// </summary>
        private string _basicFilter;
        private readonly GridControllerLocator _controllerLocator;
        private readonly ITable _ccq;
        private readonly IServiceFactory _serviceFactory;
        /// <summary>
        /// Kind-specific manager resolved by GetGridSubViewManager. It adds its own toolbar
        /// buttons, supplies the grid layout and carries out add, edit, copy and delete.
        /// </summary>
        private IGridSubViewManger _subViewManager;
        /// <summary>
        /// Controller for the current kind, taken from the locator in Initialize. It loads the
        /// data, answers permission queries and runs the searches.
        /// </summary>
        private IGridController _controller;
        private UltraToolbarsManager _ultraTB;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton _cmdOK;
        private Infragistics.Win.Misc.UltraButton _cmdCancel;
        private UltraGrid _listGrid;
        private Panel _pnlSearch;
        private UltraTextEditor _txtSearch;
        private Label _lblSearch;
        private Panel _pnlList0;
        private Panel _pnlList1;
        private Panel _pnlList2;
        /// <summary>
        /// Holds the OK and Cancel buttons and is created hidden.
        /// </summary>
        public Panel _pnlCommand;
        private UltraStatusBar _ultraSB;
        /// <summary>
        /// The form this manager builds its controls on. Initialize sets it, and
        /// DefineFormParameters sets it again.
        /// </summary>
        private GridForm _form;
        public event StatusChangeEventHandler StatusChanged;
        /// <summary>
        /// Status panels with keys RW, PG and FL. The first shows the entry count and the third
        /// shows the filter description from the filter dialog. The second only gets a key and a
        /// width.
        /// </summary>
        UltraStatusPanel ultraStatusPanel1 = new UltraStatusPanel();
        UltraStatusPanel ultraStatusPanel2 = new UltraStatusPanel();
        UltraStatusPanel ultraStatusPanel3 = new UltraStatusPanel();
        /// <summary>
        /// Description of the active filter, shown in the third status panel. It is set from the
        /// filter dialog and cleared by DelFilter and by the worksheet reload.
        /// </summary>
        string _FilterDisplayText = "";
        /// <summary>
        /// Ribbon group with key "Filter" that holds the filter buttons and the status and store
        /// combos. SetFilterNotification shows it only when the grid has rows.
        /// </summary>
        RibbonGroup ribbonGroup3 = new RibbonGroup("Filter");
        /// <summary>
        /// Only stores the dependencies. The kind, controls and controller are set up later by
        /// ForDataKind and Initialize, in that order.
        /// </summary>
        public GridFormViewManager(GridControllerLocator controllerLocator,
                                 ITable ccq,
                                 IServiceFactory serviceFactory)
        {
            this._controllerLocator = controllerLocator;
            this._ccq = ccq;
            this._serviceFactory = serviceFactory;
        }

        /// <summary>
        /// Gets the max records to return
        /// </summary>
        public int MaxRecords
        {
            // Read from the loaded list settings. LoadSetting copies the same value into
            // _listView.
            get
            {
                return _gvm.Data.MaxRecords;
            }

        }

        /// <summary>
        /// Lets the controller ask which kind of data this window lists.
        /// </summary>
        DataSourceKind IGridFormViewModel.DataSourceKind => _dataSourceKind;

        /// <summary>
        /// The window's ribbon and its list, which the sub view managers add their buttons to and read.
        /// </summary>
        public UltraToolbarsManager ToolBar => _ultraTB;

        /// <summary>
        /// Same grid object that IGridFormWithBasicFilterViewModel.Grid exposes, but typed.
        /// </summary>
        public UltraGrid Grid => _listGrid;

        /// <summary>
        /// Initialize hands this to GridViewManager as its layout reader. The index argument is
        /// ignored, and the sub view manager supplies the single layout.
        /// </summary>
        protected virtual rrListLayout GetGridLayout(int index)
        {
            return _subViewManager.GetGridLayout();
        }

        /// <summary>
        /// The controller assigns its rows here. Setting the value rebinds the grid, then refreshes
        /// the entry count and the enabled state of the tools through SetFilterNotification.
        /// </summary>
        object IGridFormViewModel.GridDataSource
        {
            get => _listGrid.DataSource;
            set
            {
                this._listGrid.DataSource = value;
                // Counts the rows in the top-level Rows collection that are not hidden. With 10
                // rows of which 3 are hidden, the panel reads "Entries: 7".
                ultraStatusPanel1.Text = strEntries + this._listGrid.Rows.Where(rw => !rw.Hidden).Count().ToString();
                this.SetFilterNotification();
            }

        }

        /// <summary>
        /// InitializeToolbarComponents adds items that carry StatusInfo values, so the cast
        /// matches. The combo starts at index 0, which is Active.
        /// </summary>
        StatusInfo IGridFormViewModel.GridStatus => (StatusInfo)((ComboBoxTool)_ultraTB.Tools["cmbFilter"]).SelectedItem.DataValue;

        /// <summary>
        /// The store combo's values are store IDs. The Global entry added for transfers has the
        /// value -1.
        /// </summary>
        int IGridFormViewModel.StoreID => Convert.ToInt32(((ComboBoxTool)_ultraTB.Tools["cmbStoreList"]).Value);


        string IGridFormViewModel.SearchText
        {
            get => _txtSearch.Text;
            set => _txtSearch.Text = value;
        }

        string IGridFormViewModel.SearchLabel
        {
            get => _lblSearch.Text;
            set
            {
                // A non-empty value is put in brackets, so "Name" gives the search resource text
                // followed by " ( Name )". Null or empty leaves the resource text alone.
                if (!string.IsNullOrEmpty(value))
                {
                    value = " ( " + value + " )";
                }
                this._lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + value;
            }
        }

        /// <summary>
        /// Reads as the sub type given with the kind until ShowFilter or DelFilter replaces it with
        /// the built filter expression.
        /// </summary>
        string IGridFormWithBasicFilterViewModel.BasicFilter => _basicFilter;

        object IGridFormWithBasicFilterViewModel.Toolbar => _ultraTB;

        object IGridFormWithBasicFilterViewModel.Grid => _listGrid;

        void IGridFormViewModel.AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc)
        {
            // Only band 0 is touched. Existing sort columns are removed first, so the grid ends up
            // sorted by this one column alone.
            SortedColumnsCollection sortedColumns = _listGrid.DisplayLayout.Bands[0].SortedColumns;
            sortedColumns.Clear();
            sortedColumns.Add(selectedColumnKey, isSelectedColumnDesc);
        }

        void IGridFormExtended.SetIsSearching(bool isSearching)
        {
            // When the search box has not been created or is already disposed, the flag is forced
            // to false, whatever the caller passed.
            if (_txtSearch != null && !_txtSearch.IsDisposed)
            {
                this.isSearching = isSearching;
            }
            else
            {
                this.isSearching = false;
            }
        }

        bool IGridFormExtended.IsSearching => isSearching;
        void IGridFormExtended.RefreshSort()
        {
            // DataBind makes the grid read its data source again. The current sort is then applied
            // again, and this step is skipped when no column is sorted.
            this._listGrid.DataBind();
            if (_listGrid.DisplayLayout.Bands[0].SortedColumns.Count > 0)
            {
                _listGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(true);
            }
        }

        void IGridFormExtended.SuppressGridEvent(string eventName, bool suppress)
        {
            // Only the name "BEFORESORTCHANGE" is recognized, matched case-sensitively, and any
            // other name does nothing. Removing a handler that is not attached has no effect.
            // Adding it twice makes OnGridBeforeSortChange run twice per change, so calls should
            // alternate suppress and restore.
            if (eventName == "BEFORESORTCHANGE")
            {
                if (suppress)
                {
                    this._listGrid.BeforeSortChange -= this.OnGridBeforeSortChange;
                    return;
                }

                this._listGrid.BeforeSortChange += this.OnGridBeforeSortChange;
            }
        }

        Type IGridFormViewModel.GetColumnType(string columnKey)
        {
            // Looks only in band 0 and returns null when no column has that key.
            UltraGridColumn column = _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey);
            return column?.DataType;
        }

        string IGridFormViewModel.GetColumnCaption(string columnKey)
        {
            // Null when the key is unknown or the column has no header.
            UltraGridColumn column = _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey);
            return column?.Header?.Caption;
        }

        /// <summary>
        /// Entry point for the controller. The private overload is also used after a copy to
        /// reselect the new record.
        /// </summary>
        void IGridFormViewModel.SelectRecordWithID(object recordId)
        {
            SelectRecordWithID(recordId);
        }


        private void SelectRecordWithID(object recordId)
        {
            UltraGridRow currentRow = null;
            // Rows are scanned in order, and the first match ends the scan. If more than one row
            // carries the same ID, the first one is taken. Matching uses Equals on the boxed cell
            // value, so the ID's type must match the cell type: a string "12" does not equal an
            // int 12.
            foreach (UltraGridRow rw in _listGrid.Rows)
            {
                object currId = GetRowFieldValue(rw, _controller.RowIdKey);
                if (currId != null && currId.Equals(recordId))
                {
                    currentRow = rw;
                    break;
                }
                
            }
           
            // Nothing changes when no row matched. Otherwise the previous selection is dropped so
            // only the found row is selected, and that row becomes the active row and is scrolled
            // into view.
            if (currentRow != null)
            {
                _listGrid.Selected.Rows.Clear();
                _listGrid.Selected.Rows.Add(currentRow);
                _listGrid.ActiveRow = currentRow;
                _listGrid.ActiveRowScrollRegion.ScrollRowIntoView(currentRow);
                // Stored as text. The RecCopy path reads it back to reselect the copied record.
                activeCopyRow = recordId.ToString();
            }
          
        }
        /// <summary>
        /// Searches the row's cells one by one by column key. Null comes back both for a missing
        /// column and for a null cell value, which is why the caller checks for null before calling
        /// Equals.
        /// </summary>
        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            if (row.Cells == null) return null;
            return row.Cells.Cast<UltraGridCell>().FirstOrDefault(c=>c.Column.Key == fieldKey)?.Value;
        }

        /// <summary>
        /// Controller setup waits until the form is shown. Exceptions from either call are
        /// shown in a message and close the form, and OpenAsync is not awaited.
        /// </summary>
        async private Task OnFormShownAsync()
        {
            try
            {
                // The controller receives this object as its view model and uses it to set
                // GridDataSource and to read the search, status and store state.
                await _controller.InitializeAsync(this);
                _subViewManager.OpenAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                this._form.Close();
            }
        }

        /// <summary>
        /// Converts the grid's pending sort into key and descending-flag pairs. For example, a
        /// click that sorts Name descending yields one pair ("Name", true). The pairs reach the
        /// controller before the grid applies the new sort, and header clicks are set to
        /// ExternalSortSingle in OnListGridInitializeLayout.
        /// </summary>
        private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            var elements = e.SortedColumns.Cast<UltraGridColumn>().Select(sc => new KeyAndOrder(sc.Key, sc.SortIndicator == SortIndicator.Descending)).ToArray<KeyAndOrder>();
            _controller.OnBeforeSortChange(elements);
        }

        /// <summary>
        /// Applies the sort again after it changes. If the first sorted column is a group-by
        /// column, InitSortOrder applies the controller's default sort column again. Finally, the
        /// search box is enabled or disabled to match the new first sort column.
        /// </summary>
        private void _listGrid_AfterSortChange(object sender, BandEventArgs e)
        {
            e.Band.SortedColumns.RefreshSort(true);
            if (e.Band.SortedColumns.Count > 0 && e.Band.SortedColumns[0].IsGroupByColumn)
            {
                this.InitSortOrder();
            }

            this.UpdateFastSearch();
        }
        /// <summary>
        /// Fast search works only on a string column that comes first in the sort order, and only
        /// when GridHelper2.FindEnabled allows it. Sorting by a text Description column enables the
        /// box and formats the label with "Description". Sorting by a date or number column, or
        /// clearing the sort, disables the box and shows the generic search label.
        /// </summary>
        private void UpdateFastSearch()
        {
            UltraGridColumn sortedColumn = null;
            if (GridHelper2.FindEnabled(this._listGrid) && _listGrid.DisplayLayout.Bands[0].SortedColumns.Count > 0)
            {
                sortedColumn = _listGrid.DisplayLayout.Bands[0].SortedColumns[0];
            }

            if (sortedColumn != null && sortedColumn.DataType == typeof(string))
            {
                this._txtSearch.Enabled = true;
                // The lookup code caption is compared exactly, while the account number caption is
                // compared without regard to case. In both cases the label also names the alias.
                if (sortedColumn.Header.Caption == AppResource.LBL_LOOKUP_CODE)
                {
                    this._lblSearch.Text = string.Format(ResAppText.Text("FRM_LIST_SEARCH1"), "Item Lookup Code/Alias");
                }
                else if (sortedColumn.Header.Caption.ToUpper().Equals(AppResource.COL_ACCOUNT_NUMBER.ToUpper()))
                {
                    this._lblSearch.Text = string.Format(ResAppText.Text("FRM_LIST_SEARCH1"), sortedColumn.Header.Caption + "/" + AppResource.LBL_ALIAS);
                }
                else
                {
                    this._lblSearch.Text = string.Format(ResAppText.Text("FRM_LIST_SEARCH1"), sortedColumn.Header.Caption);
                }
            }
            else
            {
                this._txtSearch.Enabled = false;
                this._lblSearch.Text = ResAppText.Text("FRM_LIST_SEARCH2");
            }
        }

        /// <summary>
        /// The edit uses the active row from GetSelectedRow, not e.Cell.Row. Clicks on the filter
        /// row are ignored.
        /// </summary>
        private void OnClickCellButton(object sender, CellEventArgs e)
        {
            if (!e.Cell.Row.IsFilterRow)
            {
                _subViewManager.EditRecord(GetSelectedRow());
            }
        }


        private void OnGridRowDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (e.Row.IsFilterRow)
            {
                return;
            }
            // In a modal form, double-clicking a row sets the dialog result to OK instead of
            // opening an editor.
            if (this._form.Modal)
            {
                this._form.DialogResult = DialogResult.OK;
                return;
            }

            // GetSelectedRow returns null when no row is active, and in that case nothing is
            // edited.
            var row = GetSelectedRow();
            if (row != null)
                _subViewManager.EditRecord(row);
        }
        private void OnSearchValueChanged(object sender, EventArgs e)
        {
            // The controller reacts to the new text first. Only after that is the grid's first
            // row, if there is one, activated and selected, because the rows may have changed
            // during the call.
            _controller.OnSearchValueChanged();
            if (_listGrid.Rows.Count > 0)
            {
                _listGrid.ActiveRow = _listGrid.Rows[0];
                _listGrid.Rows[0].Selected = true;
            }
           
        }

        /// <summary>
        /// The status argument is not used here. Every path into this method simply asks the
        /// controller to refresh.
        /// </summary>
        async private Task OnActiveInactiveFilterChangedAsync(StatusInfo status)
        {
            await _controller.RefreshDataAsync();
        }

        async private Task CmbStoreList_ToolValueChanged()
        {
            await _controller.RefreshDataAsync();
        }

        /// <summary>
        /// This is async void, so callers cannot await it. For worksheets, the style filter, basic
        /// filter and filter description are cleared before the refresh, and InitializeFilters then
        /// runs a second refresh through the status combo. The window title is taken from the
        /// controller after the first refresh completes.
        /// </summary>
        async public void ReloadDataAsync()
        {
            if (_dataSourceKind == DataSourceKind.Worksheet)
            {
                ((WorksheetGridController)_controller).styleFilter = null;
                _controller.BaseBasicFilter = "";
                _FilterDisplayText = "";
            }
            await _controller.RefreshDataAsync();
            if (_dataSourceKind == DataSourceKind.Worksheet)
            {
                InitializeFilters();
            }
            _form.Text = _controller.Title;
        }

        /// <summary>
        /// Sets the default sort order on the grid based on the view table
        /// </summary>
        private void SetDefaultSort()
        {

            // Uses the sort column that the view got from the table schema.
            GridHelper.InitSort(_listGrid, _listView.SortColumn);
        }

        private void UpdateSearchText()
        {

        }

        /// <summary>
        /// Derived classes should implement this method to display savedsearch label if any.
        /// </summary>
        protected virtual void DisplayFindLabel()
        {
        }

        /// <summary>
        /// Fills the status and store combos and decides which kinds show them. It is async void,
        /// so the part after awaiting GetStoreList can run after InitializeComponents and
        /// Initialize have returned. The store combo may therefore still be empty when Initialize
        /// finishes.
        /// </summary>
        private async void InitializeToolbarComponents()
        {
            var cmbActiveInactive = (ComboBoxTool)_ultraTB.Tools["cmbFilter"];
            cmbActiveInactive.ValueList.ValueListItems.Add(StatusInfo.Active, AppResource.CHK_ACTIVE); //"Active");
            cmbActiveInactive.ValueList.ValueListItems.Add(StatusInfo.Inactive, AppResource.LBL_INACTIVE);  //"Inactive");
            cmbActiveInactive.ValueList.ValueListItems.Add(StatusInfo.All, AppResource.CMD_ALL);  //"All");
            // Index 0 is Active. The change handler below is attached after this assignment, so
            // the first selection does not trigger a refresh.
            cmbActiveInactive.SelectedIndex = 0;

            // The status combo is shown and wired only for category, department, PO and vendor
            // lists. For other kinds it stays hidden and has no change handler.
            if (_dataSourceKind == DataSourceKind.Category || _dataSourceKind == DataSourceKind.Department || _dataSourceKind == DataSourceKind.PO || _dataSourceKind == DataSourceKind.vendor)
            {      //--v3.4.45
                cmbActiveInactive.SharedProps.Visible = true;
                cmbActiveInactive.ToolValueChanged += async (o, e) => await OnActiveInactiveFilterChangedAsync((StatusInfo)cmbActiveInactive.SelectedItem.DataValue);
            }
            else
            {
                cmbActiveInactive.SharedProps.Visible = false;
            }

            ((ButtonTool)_ultraTB.Tools["RecDel"]).SharedPropsInternal.Enabled = true;

            var cmbStoreList = (ComboBoxTool)_ultraTB.Tools["cmbStoreList"];
            var storeList = (await _controller.GetStoreList()).ToArray();  //Get Store List
            // index stays -1 when no store ID equals DefaultStoreIndex. With stores 1, 2 and 5 and
            // a default of 2, index becomes 1 and the second store is selected. With a default of
            // 9, SelectedIndex is set to -1 and no store is selected, because the count check
            // holds for every value the loop can produce.
            int index = -1;
            for (int i = 0; i < storeList.Length; i++)
            {
                cmbStoreList.ValueList.ValueListItems.Add(storeList[i].ID, storeList[i].Name);
                if (storeList[i].ID == _controller.DefaultStoreIndex)
                {
                    index = i;
                }
            }
            if (cmbStoreList.ValueList.ValueListItems.Count > index)
            {
                cmbStoreList.SelectedIndex = index;
            }
            // Attached after the first selection, so only later changes reload the data.
            cmbStoreList.ToolValueChanged += async (o, e) => await CmbStoreList_ToolValueChanged();
            // The store combo is shown for item, ER and transfer lists only. Transfers also get a
            // Global entry with ID -1, inserted in second place after the first selection has
            // already been made.
            if (_dataSourceKind == DataSourceKind.Item || _dataSourceKind == DataSourceKind.ER || _dataSourceKind == DataSourceKind.Transfer) //--v4.66.11
            {
                if (_dataSourceKind == DataSourceKind.Transfer)
                {      //--v3.4.5
                    var g = new Infragistics.Win.ValueListItem(-1, "Global");
                    cmbStoreList.ValueList.ValueListItems.Insert(1, g); //Show global store only for store transfers //--v3.4.5 
                }
                cmbStoreList.SharedProps.Visible = true;
            }
            else
            {
                cmbStoreList.SharedProps.Visible = false;
            }
        }

        /// <summary>
        /// Applies the saved group-by setting again, then reloads through the same path as a status
        /// change.
        /// </summary>
        private async Task RefreshDataAsync()
        {
            this._gvm.ApplyListSettingGroupBy();
            var cmbActiveInactive = (ComboBoxTool)_ultraTB.Tools["cmbFilter"];
            await OnActiveInactiveFilterChangedAsync((StatusInfo)cmbActiveInactive.SelectedItem.DataValue);
        }

        /// <summary>
        /// Deletes the active row after the user confirms. The active row is marked selected first
        /// so the selected-row check sees it, and with no rows selected nothing happens. A false
        /// result shows a cannot-delete message but still refreshes. An exception shows its message
        /// and skips the refresh.
        /// </summary>
        async private void OnGridRowsDeleteAsync(object sender, ToolClickEventArgs e)
        {
            if (this._listGrid.ActiveRow != null) this._listGrid.ActiveRow.Selected = true;
            if (_listGrid.Selected.Rows.Count == 0)
            {
                return;
            }

            if (MessageBox.Show(AppResource.MSG_SHIPPING_DELETE,
                CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return;
            }

            try
            {
                bool successfullyDeleted = await _controller.DeleteDataAsync(GetSelectedRow());
                if (!successfullyDeleted)
                {
                    MessageBox.Show(CentralResource.MSG_CANNOTDELETERECORD,
                        CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                return;
            }
            await RefreshDataAsync();
        }

        /// <summary>
        /// Hook for derived classes to adjust the layout. It runs after the base grid settings and
        /// before the sub view manager's layout step and the saved settings, so those later steps
        /// can override it.
        /// </summary>
        protected virtual void LayOutGrid(InitializeLayoutEventArgs e)
        {

        }


        /// <summary>
        /// Runs when the grid builds its layout for a data source. These settings replace the ones
        /// made in InitializeComponents: header clicks sort externally on one column, rows are
        /// read-only, only one row can be selected, and a cell click selects the row. The derived
        /// class, the sub view manager, then the saved layout, list settings and view reset are
        /// applied in that order, so later steps win.
        /// </summary>
        async private void OnListGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try {
                e.Layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
                e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                e.Layout.Override.AllowUpdate = DefaultableBoolean.False;
                e.Layout.Override.SelectTypeRow = SelectType.Single;
                e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
                e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
                this.LayOutGrid(e);
                await _subViewManager.OnListGridInitializeLayoutAsync(e.Layout);
                _gvm.ApplyListLayout();
                _gvm.ApplyListSetting();
                _gvm.ResetView();
            }
            finally
            {
                // Whatever happens above, search keys stay blocked for one more second before
                // isSearching is cleared. The delay is awaited, so it does not hold the UI thread.
                await Task.Delay(1000);
                isSearching = false;
            }
        }


        /// <summary>
        /// Binds the grid to the DataSet table named by the view. Derived classes can bind
        /// differently.
        /// </summary>
        protected virtual void BindDataset()
        {
            _listGrid.SetDataBinding(_listData, _listView.Table.Name);
        }

        /// <summary>
        /// Call once, after the kind has been set. The controller and sub view manager are chosen
        /// first. The controls must exist before the sub view manager adds its buttons to them, and
        /// LoadSetting needs both _gvm and _listView. If no sub view manager type is found, the
        /// form has already been closed and setup stops here.
        /// </summary>
        public void Initialize(GridForm form, IContainer container)
        {
            _form = form;
            _controller = _controllerLocator.GetController(_dataSourceKind);

            _subViewManager = GetGridSubViewManager(_dataSourceKind);
            if (_subViewManager == null) return;

            CreateComponents(form, container);
            DefineFormParameters(form);
            InitializeComponents(form);


            _subViewManager.Initialize(form, _controller);

            // No row is active yet, so permissions are requested for an empty row and the OK
            // button starts disabled.
            this.ToolBarButtonEnableDisable();
            var tableSchemaCentral = new Table();
            // The table schema is looked up by the kind's name, for example "Item".
            // A kind the schema does not list (the worksheet lists ...) gets the blank table named after it
            // (its controller's title may need the view model, which it gets only when the list loads).
            this._listView = new rrTableView(tableSchemaCentral[_dataSourceKind.ToString()]
                ?? tableSchemaCentral.Blank(_dataSourceKind.ToString(), _dataSourceKind.ToString(), _controller.RowIdKey));

            // The list settings ask for full records, auto-fit the last column and allow group-by.
            // The grid view manager gets a handler that applies InitSortOrder, and it reads
            // layouts through GetGridLayout.
            this._formData = new FormLayoutSettings();
            var data = new rrListDataExt(this._formData);
            data.RecLimitType = rrListRecLimitType.Full;
            this._gvm = new GridViewManager(data, _listGrid, GetGridLayout,
                    new GridViewHandler(() => {
                        InitSortOrder();
                    }));
            this._gvm.Data.DefaultSettings.AutoFit = rrGridAutoFit.Last;
            this._gvm.Data.DefaultSettings.GroupBy = true;
            this._gvm.SearchBox = this._pnlSearch;
            // Settings and layout changes reported by the grid view manager call the virtual hooks
            // below, which do nothing in this class.
            this._gvm.OnSettingsChange = new GridViewHandler(this.SettingsChanged);
            this._gvm.OnLayoutChange = new GridViewHandler(this.RefreshLayout);
            // Builds the grid context menu on the toolbar manager and attaches it to the grid
            // under the name "GridMenu".
            GridMenuManager.CreateMenu(this._ultraTB);
            _ultraTB.SetContextMenuUltra(_listGrid, "GridMenu");
            this.LoadSetting();
            // Set last, after the settings have been loaded.
            this._listGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
        }

        protected virtual void RefreshLayout()
        {

        }

        protected virtual void SettingsChanged()
        {

        }


        /// <summary>
        /// Applies the controller's default sort column and direction again. The controller is cast
        /// to BaseGridController, so it must derive from that class. The controller's descending
        /// flag is inverted to form the ascending argument. Returns true when _listView is not set
        /// yet, and otherwise whether the column was found.
        /// </summary>
        protected virtual bool InitSortOrder()
        {
            string defaultSortColumn = ((BaseGridController)this._controller).getDefaultSelectedColumnKey;

            return (this._listView == null || InitSortOrder(defaultSortColumn, !((BaseGridController)this._controller).IsSelectedColumnSortDesc));
        }

        /// <summary>
        /// Sets one column's sort direction in band 0. For key "Name" with ascending false, Name's
        /// indicator becomes Descending unless it already is. An empty or unknown key clears every
        /// sort and returns false, and any exception also yields false.
        /// </summary>
        protected Boolean InitSortOrder(String key, Boolean ascending)
        {
            UltraGridBand band = _listGrid.DisplayLayout.Bands[0];
            try
            {
                UltraGridColumn column = !string.IsNullOrEmpty(key) && band.Columns.Exists(key) ? band.Columns[key] : null;
                if (column != null)
                {
                    SortIndicator sortIndicator = ascending ? SortIndicator.Ascending : SortIndicator.Descending;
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
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The type name comes from the kind. For example, DataSourceKind.Item resolves
        /// "MELDADEX.Central.Manager.WinUI.SubViewManagers.ItemGridSubViewManager" in the
        /// MELDADEX.CentralManager assembly. Renaming an enum member or a sub view manager class
        /// breaks this lookup. The instance comes from the service factory, so its dependencies are
        /// injected there.
        /// </summary>
        private IGridSubViewManger GetGridSubViewManager(DataSourceKind dsk)
        {
            string baseCodeName = "MELDADEX.Central.Manager.WinUI.SubViewManagers.";
            string subViewManagerName = dsk.ToString() + "GridSubViewManager";

            Type type = Type.GetType(baseCodeName+ subViewManagerName
                                              + ", MELDADEX.CentralManager", false);
            // Without a matching type, the user sees a message, the form is closed and null goes
            // back to Initialize, which then stops.
            if (type == null)
            {
                MessageBox.Show("Cannot find subview manager "+baseCodeName+ subViewManagerName);
                this._form.Close();
                return null;
            }

            return (IGridSubViewManger)_serviceFactory.Resolve(type);
        }

        /// <summary>
        /// Unknown until ForDataKind or IViewManagerV2.Initialize sets it. The kind then picks the
        /// controller, the sub view manager type, the table schema, the settings name and which
        /// toolbar combos are shown.
        /// </summary>
        private DataSourceKind _dataSourceKind = DataSourceKind.Unknown;
        /// <summary>
        /// Fluent setter, called before Initialize. The optional sub type becomes the starting
        /// basic filter. ShowFilter also calls this when its popup closes, which replaces
        /// _basicFilter with the form's sub type.
        /// </summary>
        public GridFormViewManager ForDataKind(DataSourceKind dsk, string dataSourceKindSubType = null)
        {
            _basicFilter = dataSourceKindSubType;
            this._dataSourceKind = dsk;

            return this;
        }


        /// <summary>
        /// Only creates the controls. DefineFormParameters places them on the form and
        /// InitializeComponents configures them. The toolbar manager is the only component created
        /// with the form's container.
        /// </summary>
        private void CreateComponents(GridForm form, IContainer container)
        {
            _pnlList1 = new System.Windows.Forms.Panel();
            this._listGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._ultraSB = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._pnlCommand = new System.Windows.Forms.Panel();
            this._cmdOK = new Infragistics.Win.Misc.UltraButton();
            this._cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this._frmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(container);
            this._frmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._pnlList2 = new System.Windows.Forms.Panel();
            this._pnlList0 = new System.Windows.Forms.Panel();
            _pnlSearch = new System.Windows.Forms.Panel();
            _lblSearch = new System.Windows.Forms.Label();
            _txtSearch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();           
        }
        //~v1.46
        private void DefineFormParameters(GridForm form)
        {
            // WinForms docks children starting from the last one added. The top dock area, status
            // bar and side areas therefore take the edges first, and _pnlList1, added first with
            // Fill, gets the space that remains.
            _form = form;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.ClientSize = new System.Drawing.Size(852, 523);
            form.Controls.Add(this._pnlList1);
            form.Controls.Add(this._pnlList2);
            form.Controls.Add(this._pnlCommand);
            form.Controls.Add(this._pnlSearch);
            form.Controls.Add(this._pnlList0);
            form.Controls.Add(this._frmBase_Toolbars_Dock_Area_Left);
            form.Controls.Add(this._frmBase_Toolbars_Dock_Area_Right);
            form.Controls.Add(this._frmBase_Toolbars_Dock_Area_Bottom);
            form.Controls.Add(this._ultraSB);
            form.Controls.Add(this._frmBase_Toolbars_Dock_Area_Top);
            form.MinimumSize = new System.Drawing.Size(400, 340);
            form.Name = "frmBaseList";
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            form.ShowInTaskbar = false;
            // The controller is initialized only once the form is visible. Exceptions from the
            // async handler are handled inside OnFormShownAsync.
            form.Shown += async (object sender, EventArgs args) => await this.OnFormShownAsync();
        }

        private void InitializeComponents(GridForm form)
        {
            // Each ribbon tool key is created twice. The copies placed in ribbon groups are
            // instances, and the copies added to _ultraTB.Tools carry the shared caption, image
            // and enabled state those instances show. Keys such as "RecDel" or "cmbFilter" must
            // match across both sets and the lookups elsewhere in this class.
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            Infragistics.Win.UltraWinToolbars.RibbonGroup dataOptionsRibbonGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT");
            Infragistics.Win.UltraWinToolbars.ButtonTool recAddButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecAdd");
            Infragistics.Win.UltraWinToolbars.ButtonTool recEditButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecEdit");
            Infragistics.Win.UltraWinToolbars.ButtonTool recCopyButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            Infragistics.Win.UltraWinToolbars.ButtonTool recDelButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
            Infragistics.Win.UltraWinToolbars.RibbonGroup refreshRibboonGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("REFRESH");
            Infragistics.Win.UltraWinToolbars.ButtonTool refreshButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool fltAdd2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltAdd");
            Infragistics.Win.UltraWinToolbars.ButtonTool fltDel2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltDel");

            Infragistics.Win.UltraWinToolbars.ComboBoxTool cmbFilterComboBoxRibbonTool = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");

            Infragistics.Win.UltraWinToolbars.ComboBoxTool cmbStoreListComboBoxRibbonTool = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbStoreList");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool fltSysPopupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FltSys");
            Infragistics.Win.UltraWinToolbars.RibbonGroup listOptionsRibbonGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("listOptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridPrint2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridPrint");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridExport11ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            Infragistics.Win.UltraWinToolbars.ButtonTool ribbonExport2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridOptionButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");

            Infragistics.Win.UltraWinToolbars.ButtonTool gridView2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridSave2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridFilt2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            Infragistics.Win.UltraWinToolbars.ButtonTool gridSort2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            Infragistics.Win.UltraWinToolbars.ButtonTool listFind2buttonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ListFind");
            Infragistics.Win.UltraWinToolbars.RibbonGroup navRibbonGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("NAV");
            Infragistics.Win.UltraWinToolbars.ButtonTool pageFirst2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageFirst");
            Infragistics.Win.UltraWinToolbars.ButtonTool pagePrev2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PagePrev");
            Infragistics.Win.UltraWinToolbars.ButtonTool pageNext2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageNext");
            Infragistics.Win.UltraWinToolbars.ButtonTool pageLast2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageLast");

            Infragistics.Win.UltraWinToolbars.RibbonGroup exitRibbonGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("EXIT");
            Infragistics.Win.UltraWinToolbars.ButtonTool fileExit2ButtonRibbonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            Infragistics.Win.Appearance fileExit2SharedPropsSmallAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool fileExitToolsSharedProps = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            fileExit2SharedPropsSmallAppearance.Image = ((object)(Properties.Resources.exit_10_48));
            ((Infragistics.Win.UltraWinToolbars.ToolPropsBase)(((Infragistics.Win.UltraWinToolbars.ToolBase)fileExitToolsSharedProps).SharedPropsInternal)).AppearancesLarge.Appearance = fileExit2SharedPropsSmallAppearance;

            Infragistics.Win.UltraWinToolbars.ButtonTool optionsButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");

            appearance1.Image = Resources.exit_10_24;
            ((Infragistics.Win.UltraWinToolbars.ToolPropsBase)(((Infragistics.Win.UltraWinToolbars.ToolBase)fileExitToolsSharedProps).SharedPropsInternal)).AppearancesSmall.Appearance = appearance1;
            ((Infragistics.Win.UltraWinToolbars.ToolPropsBase)(((Infragistics.Win.UltraWinToolbars.ToolBase)fileExitToolsSharedProps).SharedPropsInternal)).Caption = AppResource.CMD_CLOSE;
            ((Infragistics.Win.UltraWinToolbars.ToolPropsBase)(((Infragistics.Win.UltraWinToolbars.ToolBase)fileExitToolsSharedProps).SharedPropsInternal)).DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;

            ((Infragistics.Win.UltraWinToolbars.ToolPropsBase)(((Infragistics.Win.UltraWinToolbars.ToolBase)optionsButtonTool).SharedPropsInternal)).Caption = AppResource.GRPBOX_OPTIONS;
            ((Infragistics.Win.UltraWinToolbars.ToolPropsBase)(((Infragistics.Win.UltraWinToolbars.ToolBase)optionsButtonTool).SharedPropsInternal)).DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;


            Infragistics.Win.UltraWinToolbars.ButtonTool fltAddButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltAdd");
            Infragistics.Win.Appearance fltAddToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool fltDelButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltDel");
            Infragistics.Win.Appearance fltDelToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool refreshButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance refreshToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool recAddButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecAdd");
            Infragistics.Win.Appearance recAddToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance recAddToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool recEditButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecEdit");
            Infragistics.Win.Appearance recEditToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance recEditToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool recDelButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
            Infragistics.Win.Appearance recDelToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance recDelToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool recCopyButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            Infragistics.Win.Appearance recCopyToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance recCopyToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool gridOptionButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            Infragistics.Win.Appearance gridOptionToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool gridViewButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            Infragistics.Win.Appearance gridViewToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool gridSaveButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            Infragistics.Win.Appearance gridSaveToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool gridExport1ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            Infragistics.Win.Appearance gridExport1ToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance gridExport1ToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool gridExport2ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            Infragistics.Win.Appearance gridExport2ToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance gridExport2ToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool gridPrintButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridPrint");
            Infragistics.Win.Appearance gridPrintToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance gridPrintToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool gridSortButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            Infragistics.Win.Appearance gridSortToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool gridFiltButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            Infragistics.Win.Appearance gridFiltToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool fileButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool pO_PRINTButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PO_PRINT");

            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool listFindButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ListFind");
            Infragistics.Win.Appearance listFindToolsSharedAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool cmbFilterComboBoxTool = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");
            ((Infragistics.Win.UltraWinToolbars.ToolPropsBase)(cmbFilterComboBoxTool.SharedProps)).Caption = "Status";
            Infragistics.Win.ValueList fltSysValueList = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.ComboBoxTool cmbStoreListComboBoxTool = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbStoreList");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool fltSysPopupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FltSys");
            Infragistics.Win.UltraWinToolbars.ButtonTool pageFirstButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageFirst");
            Infragistics.Win.Appearance pageFirstToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool pagePrevButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PagePrev");
            Infragistics.Win.Appearance pagePrevToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool pageNextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageNext");
            Infragistics.Win.Appearance pageNextToolsSharedAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool pageLastButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageLast");
            Infragistics.Win.Appearance pageLastToolsSharedAppearance2 = new Infragistics.Win.Appearance();

            Infragistics.Win.UltraWinEditors.EditorButton PSEditorButton = new Infragistics.Win.UltraWinEditors.EditorButton("PS");

            // Layout and initialization are suspended while properties are set, and resumed in
            // matching pairs at the end of the method.
            this._pnlList1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._listGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraSB)).BeginInit();
            this._pnlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraTB)).BeginInit();
            _pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtSearch)).BeginInit();
            form.SuspendLayout();
            // 
            // pnlList1
            // 
            this._pnlList1.Controls.Add(this._listGrid);
            this._pnlList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlList1.Location = new System.Drawing.Point(8, 187);
            this._pnlList1.Name = "pnlList1";
            this._pnlList1.Size = new System.Drawing.Size(836, 272);
            this._pnlList1.TabIndex = 2;
            // 
            // listGrid
            // 
            this._listGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance42.BackColor = System.Drawing.SystemColors.Window;
            appearance42.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._listGrid.DisplayLayout.Appearance = appearance42;
            this._listGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._listGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance44.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance44.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance44.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance44.BorderColor = System.Drawing.SystemColors.Window;
            this._listGrid.DisplayLayout.GroupByBox.Appearance = appearance44;
            appearance45.ForeColor = System.Drawing.SystemColors.GrayText;
            this._listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance45;
            this._listGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance46.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance46.BackColor2 = System.Drawing.SystemColors.Control;
            appearance46.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance46.ForeColor = System.Drawing.SystemColors.GrayText;
            this._listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance46;
            this._listGrid.DisplayLayout.MaxColScrollRegions = 1;
            this._listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance47.BackColor = System.Drawing.SystemColors.Window;
            appearance47.ForeColor = System.Drawing.SystemColors.ControlText;
            this._listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance47;
            appearance48.BackColor = System.Drawing.SystemColors.Highlight;
            appearance48.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance48;
            this._listGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._listGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance49.BackColor = System.Drawing.SystemColors.Window;
            this._listGrid.DisplayLayout.Override.CardAreaAppearance = appearance49;
            appearance51.BorderColor = System.Drawing.Color.Silver;
            appearance51.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._listGrid.DisplayLayout.Override.CellAppearance = appearance51;
            // This click action and the SortMulti header action below are replaced once the grid
            // raises InitializeLayout.
            this._listGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this._listGrid.DisplayLayout.Override.CellPadding = 0;
            appearance52.BackColor = System.Drawing.SystemColors.Control;
            appearance52.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance52.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance52.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance52.BorderColor = System.Drawing.SystemColors.Window;
            this._listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance52;
            appearance53.TextHAlignAsString = "Left";
            this._listGrid.DisplayLayout.Override.HeaderAppearance = appearance53;
            this._listGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance54.BackColor = System.Drawing.SystemColors.Window;
            appearance54.BorderColor = System.Drawing.Color.Silver;
            this._listGrid.DisplayLayout.Override.RowAppearance = appearance54;
            this._listGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance55.BackColor = System.Drawing.SystemColors.ControlLight;
            this._listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance55;
            this._listGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._listGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._listGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._listGrid.Location = new System.Drawing.Point(3, 3);
            this._listGrid.Name = "listGrid";
            this._listGrid.Size = new System.Drawing.Size(833, 275);
            this._listGrid.TabIndex = 0;
            // Created here so that the later Count and Clear calls have an object to work on
            // before any filter is chosen.
            this._rrFilterConditionsEdit = new rrFilterConditionsEdit();
            // These grid events drive the window: layout setup, tool states on row change, editing
            // on double-click and cell button, sort handling, and per-row setup by the sub view
            // manager.
            this._listGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.OnListGridInitializeLayout);
            this._listGrid.AfterRowActivate += new System.EventHandler(this.OnGridAfterRowActivate);
            this._listGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.OnGridRowDoubleClickRow);
            this._listGrid.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.OnGridBeforeSortChange);
            this._listGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this._listGrid_AfterSortChange);
            this._listGrid.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnClickCellButton);
            this._listGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._listGrid_InitializeRow);
         
            // 
            // ultraSB
            // 
            this._ultraSB.Location = new System.Drawing.Point(0, 503);
            this._ultraSB.Name = "ultraSB";
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = strEntries;
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "PG";
            ultraStatusPanel2.Width = 90;
            ultraStatusPanel3.Key = "FL";
            ultraStatusPanel3.Text = "Filter";
            // The filter panel sizes itself to its text.
            ultraStatusPanel3.SizingMode = PanelSizingMode.Automatic;
            this._ultraSB.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
                ultraStatusPanel1,
                ultraStatusPanel2,
                ultraStatusPanel3});
            this._ultraSB.Size = new System.Drawing.Size(852, 20);
            this._ultraSB.TabIndex = 5;
            // 
            // pnlCommand
            // 
            this._pnlCommand.Controls.Add(this._cmdOK);
            this._pnlCommand.Controls.Add(this._cmdCancel);
            this._pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlCommand.Location = new System.Drawing.Point(8, 471);
            this._pnlCommand.Name = "pnlCommand";
            this._pnlCommand.Size = new System.Drawing.Size(836, 32);
            this._pnlCommand.TabIndex = 4;
            // Hidden by default. The OK and Cancel buttons inside carry dialog results, which
            // close the form with that result when it is shown modally.
            this._pnlCommand.Visible = false;
            // 
            // cmdOK
            // 
            this._cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013;
            this._cmdOK.Location = new System.Drawing.Point(676, 4);
            this._cmdOK.Name = "cmdOK";
            this._cmdOK.Size = new System.Drawing.Size(75, 23);
            this._cmdOK.TabIndex = 0;
            this._cmdOK.Text = "OK";
            this._cmdOK.DialogResult = DialogResult.OK;
            // 
            // cmdCancel
            // 
            this._cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013;
            this._cmdCancel.DialogResult = DialogResult.Cancel;
            this._cmdCancel.Location = new System.Drawing.Point(760, 4);
            this._cmdCancel.Name = "cmdCancel";
            this._cmdCancel.Size = new System.Drawing.Size(72, 23);
            this._cmdCancel.TabIndex = 1;
            this._cmdCancel.Text = "Cancel";
            this._cmdCancel.DialogResult = DialogResult.Cancel;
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
            this._frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 352);
            this._frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this._ultraTB;

            //~v1.46
            this._ultraTB.DesignerFlags = 1;
            // The ribbon docks inside the form itself.
            this._ultraTB.DockWithinContainer = form;
            this._ultraTB.DockWithinContainerBaseType = typeof(GridForm);
            this._ultraTB.Office2007UICompatibility = false;
            var fileExit2AppSmallAppearance = new Infragistics.Win.Appearance();
            var fileExit2AppHeaderAppearance = new Infragistics.Win.Appearance();
            fileExit2AppSmallAppearance.Image = "SelneRia_Large 32.ico";
            this._ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = fileExit2AppSmallAppearance;
            fileExit2AppHeaderAppearance.Image = "SelneRia_Large 32.ico";
            this._ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = fileExit2AppHeaderAppearance;
            ribbonTab1.Caption = "Home";
            dataOptionsRibbonGroup.Caption = AppResource.LBL_DATA_OPT;
            recAddButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            recEditButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            recCopyButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            recDelButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            dataOptionsRibbonGroup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                recAddButtonRibbonTool,
                recEditButtonRibbonTool,
                recCopyButtonRibbonTool,
                recDelButtonRibbonTool});
            refreshRibboonGroup.Caption = "";
            refreshButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            refreshRibboonGroup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                refreshButtonRibbonTool});
            ribbonGroup3.Caption = AppResource.LBL_FILTER;
            fltAdd2ButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            fltDel2ButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                fltAdd2ButtonRibbonTool,
                fltDel2ButtonRibbonTool,
                cmbFilterComboBoxRibbonTool,
                cmbStoreListComboBoxRibbonTool,
                fltSysPopupMenuTool});
            listOptionsRibbonGroup.Caption = "List Options";
            gridPrint2ButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            gridExport11ButtonTool.InstanceProps.IsFirstInGroup = true;
            gridExport11ButtonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonExport2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            gridOptionButtonRibbonTool.InstanceProps.IsFirstInGroup = true;
            gridOptionButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;

            listOptionsRibbonGroup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                gridPrint2ButtonRibbonTool,
                gridExport11ButtonTool,
                ribbonExport2,
                gridOptionButtonRibbonTool,
                gridView2ButtonRibbonTool,
                gridSave2ButtonRibbonTool,
                gridFilt2ButtonRibbonTool,
                gridSort2ButtonRibbonTool,
                listFind2buttonRibbonTool});
            navRibbonGroup.Caption = "";
            pageFirst2ButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            pagePrev2ButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            pageNext2ButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            pageLast2ButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            navRibbonGroup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                pageFirst2ButtonRibbonTool,
                pagePrev2ButtonRibbonTool,
                pageNext2ButtonRibbonTool,
                pageLast2ButtonRibbonTool});

            // The paging buttons exist, but their group is hidden.
            navRibbonGroup.Visible = false;


            exitRibbonGroup.Caption = "";
            fileExit2ButtonRibbonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            exitRibbonGroup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                fileExit2ButtonRibbonTool});
            // Groups appear on the Home tab in this order: data options, refresh, filter, list
            // options, navigation (hidden) and exit.
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
                dataOptionsRibbonGroup,
                refreshRibboonGroup,
                ribbonGroup3,
                listOptionsRibbonGroup,
                navRibbonGroup,
                exitRibbonGroup});
            Infragistics.Win.Appearance ribbonMenuCaptionAppearance = new Infragistics.Win.Appearance();
            ribbonMenuCaptionAppearance.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ribbonTab1.GroupSettings.CaptionAppearance = ribbonMenuCaptionAppearance;
            this._ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
                ribbonTab1});
            this._ultraTB.Ribbon.Visible = true;

            this._ultraTB.ShowFullMenusDelay = 500;
            this._ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2010;
            // Root tools that hold the shared properties for every key used by the ribbon
            // instances above and by the lookups in InitializeToolbarComponents,
            // SetFilterNotification and ToolBarButtonEnableDisable.
            this._ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            fileExitToolsSharedProps,
            optionsButtonTool,
            fltAddButtonTool,
            fltDelButtonTool,
            refreshButtonTool,
            recAddButtonTool,
            recEditButtonTool,
            recDelButtonTool,
            recCopyButtonTool,
            gridOptionButtonTool,
            gridViewButtonTool,
            gridSaveButtonTool,
            gridExport1ButtonTool,
            gridExport2ButtonTool,
            gridPrintButtonTool,
            gridSortButtonTool,
            gridFiltButtonTool,
            fileButtonTool,
            pO_PRINTButtonTool,
            listFindButtonTool,
            cmbFilterComboBoxTool,
            cmbStoreListComboBoxTool,
            fltSysPopupMenuTool2,
            pageFirstButtonTool,
            pagePrevButtonTool,
            pageNextButtonTool,
            pageLastButtonTool});

            // Every ribbon click goes to OnToolBarToolClick, which dispatches on the tool key.
            this._ultraTB.ToolClick += OnToolBarToolClick;

            // 
            // fltAddButtonTool
            // 
            fltAddToolsSharedAppearance.Image = Resources.appearance18_Image;
            fltAddButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = fltAddToolsSharedAppearance;
            fltAddButtonTool.SharedPropsInternal.Caption = AppResource.MNU_REC_ADD;
            fltAddButtonTool.SharedPropsInternal.Category = "Filter";
            // 
            // fltDelButtonTool
            // 
            fltDelToolsSharedAppearance.Image = Resources.appearance19_Image;
            fltDelButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = fltDelToolsSharedAppearance;
            fltDelButtonTool.SharedPropsInternal.Caption = AppResource.TXT_ACTION_REMOVE;
            // 
            // refreshButtonTool
            // 
            refreshToolsSharedAppearance.Image = Resources.appearance20_Image;
            refreshButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = refreshToolsSharedAppearance;
            refreshButtonTool.SharedPropsInternal.Caption = AppResource.LBL_REFRESH;
            // 
            // recAddButtonTool
            // 
            recAddToolsSharedAppearance2.Image = Resources.appearance21_Image;
            recAddButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = recAddToolsSharedAppearance2;
            recAddToolsSharedAppearance.Image = Resources.appearance22_Image;
            recAddButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = recAddToolsSharedAppearance;
            recAddButtonTool.SharedPropsInternal.Caption = AppResource.LBL_NEW;
            // 
            // recEditButtonTool
            // 
            recEditToolsSharedAppearance2.Image = Resources.appearance23_Image;
            recEditButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = recEditToolsSharedAppearance2;
            recEditToolsSharedAppearance.Image = Resources.appearance24_Image;
            recEditButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = recEditToolsSharedAppearance;
            recEditButtonTool.SharedPropsInternal.Caption = AppResource.ATN_Edit;
            recEditButtonTool.SharedPropsInternal.Enabled = true;
            // 
            // recDelButtonTool
            // 
            recDelToolsSharedAppearance2.Image = Resources.appearance25_Image;
            recDelButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = recDelToolsSharedAppearance2;
            recDelToolsSharedAppearance.Image = Resources.appearance26_Image;
            recDelButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = recDelToolsSharedAppearance;
            recDelButtonTool.SharedPropsInternal.Caption = AppResource.ATN_Delete;
            // Delete and Copy start disabled. InitializeToolbarComponents enables Delete, and
            // ToolBarButtonEnableDisable then sets all four record buttons from the controller's
            // permissions.
            recDelButtonTool.SharedPropsInternal.Enabled = false;
            // 
            // recCopyButtonTool
            // 
            recCopyToolsSharedAppearance2.Image = Resources.appearance27_Image;
            recCopyButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = recCopyToolsSharedAppearance2;
            recCopyToolsSharedAppearance.Image = Resources.appearance28_Image;
            recCopyButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = recCopyToolsSharedAppearance;
            recCopyButtonTool.SharedPropsInternal.Caption = AppResource.BTN_COPY;
            recCopyButtonTool.SharedPropsInternal.Enabled = false;
            // 
            // gridOptionButtonTool
            // 
            gridOptionToolsSharedAppearance.Image = Resources.appearance29_Image;
            gridOptionButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = gridOptionToolsSharedAppearance;
            gridOptionButtonTool.SharedPropsInternal.Caption = AppResource.FRM_LISTSET;
            // 
            // gridViewButtonTool
            // 
            gridViewToolsSharedAppearance.Image = Resources.appearance30_Image;
            gridViewButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = gridViewToolsSharedAppearance;
            gridViewButtonTool.SharedPropsInternal.Caption = "Layout";
            // 
            // gridSaveButtonTool
            // 
            gridSaveToolsSharedAppearance.Image = Resources.appearance31_Image;
            gridSaveButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = gridSaveToolsSharedAppearance;
            gridSaveButtonTool.SharedPropsInternal.Caption = AppResource.LBL_MEMORIZE;
            // 
            // gridExport1ButtonTool
            // 
            gridExport1ToolsSharedAppearance2.Image = Resources.appearance32_Image;
            gridExport1ButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = gridExport1ToolsSharedAppearance2;
            gridExport1ToolsSharedAppearance.Image = Resources.appearance33_Image;
            gridExport1ButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = gridExport1ToolsSharedAppearance;
            gridExport1ButtonTool.SharedPropsInternal.Caption = AppResource.LBL_EXPORT_TO_EXCEL;
            // 
            // gridExport2ButtonTool
            // 
            gridExport2ToolsSharedAppearance2.Image = Resources.appearance34_Image;
            gridExport2ButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = gridExport2ToolsSharedAppearance2;
            gridExport2ToolsSharedAppearance.Image = Resources.appearance35_Image;
            gridExport2ButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = gridExport2ToolsSharedAppearance;
            gridExport2ButtonTool.SharedPropsInternal.Caption = AppResource.LBL_EXPORT_TO_PDF;
            // 
            // gridPrintButtonTool
            // 
            gridPrintToolsSharedAppearance2.Image = Resources.appearance36_Image;
            gridPrintButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = gridPrintToolsSharedAppearance2;
            gridPrintToolsSharedAppearance.Image = Resources.appearance37_Image;
            gridPrintButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = gridPrintToolsSharedAppearance;
            gridPrintButtonTool.SharedPropsInternal.Caption = AppResource.ATN_Print;
            // 
            // gridSortButtonTool
            // 
            gridSortToolsSharedAppearance.Image = Resources.appearance38_Image;
            gridSortButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = gridSortToolsSharedAppearance;
            gridSortButtonTool.SharedPropsInternal.Caption = AppResource.LBL_RESET_VIEW;
            // 
            // gridFiltButtonTool
            // 
            gridFiltToolsSharedAppearance.Image = Resources.appearance39_Image;
            gridFiltButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = gridFiltToolsSharedAppearance;
            gridFiltButtonTool.SharedPropsInternal.Caption = AppResource.LBL_REFRESH + " " + AppResource.LBL_FILTERS; 
            // 
            // fileButtonTool
            // 
            fileButtonTool.SharedPropsInternal.Caption = "File";
            fileButtonTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            fileButtonTool.SharedPropsInternal.Visible = false;
            // 
            // pO_PRINTButtonTool
            // 
            appearance2.Image = Resources.appearance40_Image;
            pO_PRINTButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = appearance2;
            pO_PRINTButtonTool.SharedPropsInternal.Caption = AppResource.ATN_Print;
            // 
            // listFindButtonTool
            // 
            listFindToolsSharedAppearance.Image = Resources.appearance41_Image;
            listFindButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = listFindToolsSharedAppearance;
            listFindButtonTool.SharedPropsInternal.Caption = AppResource.FRM_LIST_SEARCH2;
            // 
            // cmbFilterComboBox
            // 
            cmbFilterComboBoxTool.SharedPropsInternal.Visible = false;
            cmbFilterComboBoxTool.ValueList = fltSysValueList;
            // 
            // fltSysPopupMenuTool
            // 
            fltSysPopupMenuTool2.SharedPropsInternal.Caption = "FltSys";
            fltSysPopupMenuTool2.SharedPropsInternal.Visible = false;
            // 
            // pageFirstButtonTool
            // 
            pageFirstToolsSharedAppearance2.Image = Resources.FIRST_2_24;
            pageFirstButtonTool.SharedPropsInternal.AppearancesLarge.Appearance = pageFirstToolsSharedAppearance2;
            pageFirstButtonTool.SharedPropsInternal.Caption = "First";
            // 
            // pagePrevButtonTool
            // 
            pagePrevToolsSharedAppearance2.Image = Resources.PREVIOUS_5_24;
            pagePrevButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = pagePrevToolsSharedAppearance2;
            pagePrevButtonTool.SharedPropsInternal.Caption = "Prev";
            // 
            // pageNextButtonTool
            // 
            pageNextToolsSharedAppearance2.Image = Resources.NEXT_2_24;
            pageNextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = pageNextToolsSharedAppearance2;
            pageNextButtonTool.SharedPropsInternal.Caption = "Next";
            // 
            // pageLastButtonTool
            // 
            pageLastToolsSharedAppearance2.Image = Resources.LAST_3_24;
            pageLastButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = pageLastToolsSharedAppearance2;
            pageLastButtonTool.SharedPropsInternal.Caption = "PageLast";
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            this._frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(844, 151);
            this._frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            this._frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 352);
            this._frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this._ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            this._frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            this._frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(852, 151);
            this._frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this._ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            this._frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 503);
            this._frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            this._frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(852, 0);
            this._frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._ultraTB;
            // 
            // pnlList2
            // 
            this._pnlList2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlList2.Location = new System.Drawing.Point(8, 459);
            this._pnlList2.Name = "pnlList2";
            this._pnlList2.Size = new System.Drawing.Size(836, 12);
            this._pnlList2.TabIndex = 3;
            this._pnlList2.Visible = false;
            // 
            // pnlList0
            // 
            this._pnlList0.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlList0.Location = new System.Drawing.Point(8, 151);
            this._pnlList0.Name = "pnlList0";
            this._pnlList0.Size = new System.Drawing.Size(836, 12);
            this._pnlList0.TabIndex = 0;
            this._pnlList0.Visible = false;
            // 
            // pnlSearch
            // 
            _pnlSearch.Controls.Add(this._lblSearch);
            _pnlSearch.Controls.Add(this._txtSearch);
            _pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            _pnlSearch.Location = new System.Drawing.Point(8, 163);
            _pnlSearch.Name = "pnlSearch";
            _pnlSearch.Size = new System.Drawing.Size(836, 24);
            _pnlSearch.TabIndex = 1;
            // 
            // lblSearch
            // 
            _lblSearch.Location = new System.Drawing.Point(4, 7);
            _lblSearch.Name = "lblSearch";
            _lblSearch.Size = new System.Drawing.Size(162, 13);
            _lblSearch.TabIndex = 0;
            _lblSearch.Text = CentralResource.LBL_FIND;
            // 
            // txtSearch
            // 
            _txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // A hidden editor button with key PS is attached to the search box.
            PSEditorButton.Key = "PS";
            PSEditorButton.Visible = false;
            this._txtSearch.ButtonsRight.Add(PSEditorButton);
            _txtSearch.Location = new System.Drawing.Point(172, 3);
            _txtSearch.Name = "txtSearch";
            _txtSearch.Size = new System.Drawing.Size(656, 21);
            _txtSearch.TabIndex = 1;
            // Typing runs the controller's value-changed search. KeyDown handles Enter, and both
            // KeyDown and KeyPress block input while isSearching is true.
            _txtSearch.ValueChanged += OnSearchValueChanged;
            _txtSearch.KeyDown += _txtSearch_KeyDown;
            _txtSearch.KeyPress += _txtSearch_KeyPress;
            // Called while the toolbar manager is still inside BeginInit. Only the part before its
            // first await is sure to run before EndInit.
            this.InitializeToolbarComponents();
            this._pnlList1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._listGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraSB)).EndInit();
            this._pnlCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraTB)).EndInit();
            _pnlSearch.ResumeLayout(false);
            _pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_txtSearch)).EndInit();
            form.ResumeLayout(false);
        }



        /// <summary>
        /// This is async void. It reloads through the status combo path, which is how the worksheet
        /// reload gets its second refresh.
        /// </summary>
        async private void InitializeFilters()
        {
            var cmbActiveInactive = (ComboBoxTool)_ultraTB.Tools["cmbFilter"];
            await OnActiveInactiveFilterChangedAsync((StatusInfo)cmbActiveInactive.SelectedItem.DataValue);
        }

        /// <summary>
        /// Drops typed characters while a search is running, together with the KeyDown handler.
        /// </summary>
        private void _txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.isSearching)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Enter with non-empty text starts an extended search keyed on the first sorted column,
        /// after the controller's value-changed searching is paused. Any other key, or Enter on an
        /// empty box, marks extended search as inactive.
        /// </summary>
        async private void _txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.isSearching)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                return;
            }
            if (!string.IsNullOrEmpty(this._txtSearch.Text) && e.KeyCode == Keys.Return)
            {
                _controller.PauseOnSearchValueChanged();
                if (_listGrid.DisplayLayout.Bands[0].SortedColumns.Count > 0)
                {
                    UltraGridColumn col = _listGrid.DisplayLayout.Bands[0].SortedColumns[0];
                    if (col != null)
                    {
                        // Column keys are compared in lower case, so "ItemLookupCode" and
                        // "ReorderNumber" match. For other columns, the plain search runs again
                        // with true when the standard search found no hits. Those columns get no
                        // extended search, but the active flag is still set.
                        if ((_controller.stdSearchHitCount == 0) && (!col.Key.ToLower().Equals("itemlookupcode")) && (!col.Key.ToLower().Equals("reordernumber")))
                        {
                            _controller.SearchText(true);
                        }
                        _controller.extendedSearchIsActive = true;
                        if (col.Key.ToLower().Equals("reordernumber"))
                        {
                            // A new, empty list is passed on each Enter.
                            List<string> performedReorderNumberSearch = new List<string>();
                            await _controller.PerformExtendedSearchByReorderNumberAsync(col.Key, this._txtSearch.Text, performedReorderNumberSearch);
                        }
                        else if (col.Key.ToLower().Equals("itemlookupcode"))
                            await _controller.PerformExtendedSearchAsync(col.Key, this._txtSearch.Text);
                    }
                }
            }
            else
            {
                _controller.extendedSearchIsActive = false;
            }

        }
        /// <summary>
        /// Per-row setup happens only when the sub view manager implements IGridSubViewManagerV2.
        /// Otherwise rows are left as they are.
        /// </summary>
        private void _listGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            (_subViewManager as IGridSubViewManagerV2)?.InitialzeRow(e.Row);
        }
        private void OnGridAfterRowActivate(object sender, EventArgs e)
        {
            ToolBarButtonEnableDisable();
        }

        /// <summary>
        /// Asks the controller for the permission flags of the active row, or of an empty
        /// dictionary when none is active, and enables each record button whose flag is set. With
        /// Add and Edit granted, New and Edit are enabled while Delete and Copy are disabled. OK is
        /// enabled only when a real row, not the filter row, is active.
        /// </summary>
        private void ToolBarButtonEnableDisable()
        {
            var selectedRow = GetSelectedRow() ?? new Dictionary<string,object>();
            OperationPermission ap = _controller.GetOperationPermissions(selectedRow);
            _ultraTB.Tools["RecDel"].SharedPropsInternal.Enabled = (ap & OperationPermission.Delete)>0; 
            _ultraTB.Tools["RecEdit"].SharedPropsInternal.Enabled = (ap & OperationPermission.Edit) >0; 
            _ultraTB.Tools["RecCopy"].SharedPropsInternal.Enabled = (ap & OperationPermission.CopyAdd) > 0;
            _ultraTB.Tools["RecAdd"].SharedPropsInternal.Enabled  = (ap & OperationPermission.Add) > 0;
            _cmdOK.Enabled = selectedRow.Count>0;
        }

        /// <summary>
        /// The active row's data is read once per click, and each record action checks its
        /// permission flag again before calling the sub view manager.
        /// </summary>
        async private void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            var data = GetSelectedRow()??new Dictionary<string,object>();
            switch (e.Tool.Key)
            {
                case "FileExit":
                    // Closes the top-most form found from this one, which may be a parent window
                    // rather than _form.
                    Form parent = FormExtensions.GetTopMostForm(_form);
                    if (parent != null)
                    {
                        parent.Close();
                        break;
                    }
                    break;
                case "RecAdd":
                    if ((_controller.GetOperationPermissions(data) & OperationPermission.Add) > 0)
                       _subViewManager.AddRecord();
                    break;
                case "RecEdit":
                    if ((_controller.GetOperationPermissions(data) & OperationPermission.Edit) >0)
                         _subViewManager.EditRecord(data);
                    break;
                case "RecDel":
                    // Deletion goes through the sub view manager, not through
                    // OnGridRowsDeleteAsync.
                    if ((_controller.GetOperationPermissions(data) & OperationPermission.Delete) > 0)
                        _subViewManager.DeleteRecord(GetSelectedRow());
                    break;
                case "RecCopy":
                    if ((_controller.GetOperationPermissions(data) & OperationPermission.CopyAdd) > 0)
                    {
                        // Cleared so that only an ID recorded during this copy or its refresh
                        // leads to reselection. The cast below requires the controller to
                        // implement IParentGridManipulatorextend.
                        activeCopyRow = null;
                        _subViewManager.CopyRecord(GetSelectedRow());
                        await ((IParentGridManipulatorextend)_controller).RefreshDataAsync(false);
                        if (!string.IsNullOrEmpty(activeCopyRow))
                        {
                            SelectRecordWithID(activeCopyRow);
                        }
                        ToolBarButtonEnableDisable();
                    }
                    break;
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    ToolBarButtonEnableDisable();
                    break;
                // Evaluates the grid's own row filters again without reloading the data.
                case "GridFilt":
                    _listGrid.DisplayLayout.RefreshFilters();
                    break;
                case "FltAdd":
                    this.SetFilter();
                    break;
                case "FltDel":
                    this.DelFilter();
                    break;
                case "ListFind":
                    this.GridSearch();
                    break;
                
                default:
                    // Every other key goes to GridMenuManager. After GridOpt, the data is reloaded
                    // only when the grid view manager reports that settings were applied.
                    GridMenuManager.ToolbarClicked(this._gvm, e);
                    if (this._gvm != null && e.Tool.Key == "GridOpt")
                    {
                        if (this._gvm.IsSettingApplied)
                        {
                            await _controller.RefreshDataAsync();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the active row's cells keyed by column key, or null when no row is active or the
        /// active row is the filter row.
        /// </summary>
        public IDictionary<string, object> GetSelectedRow()
        {
            return GetDataByRow(this._listGrid.ActiveRow);
        }

        /// <summary>
        /// For a row with columns ID and Name, the result is a dictionary such as {ID: 12, Name:
        /// "Bolt"}, with cell values kept as their boxed types.
        /// </summary>
        private static IDictionary<string,object> GetDataByRow(UltraGridRow row)
        {
            if (row == null)
                return null;
            if (!row.IsFilterRow)
            {
                var cells = row?.Cells;
                if (cells == null)
                    return null;
                return cells.Cast<UltraGridCell>().ToDictionary(c => c.Column.Key, c => c.Value);
            }

            return null;
        }

        /// <summary>
        /// Has the same effect as ForDataKind, without the fluent return.
        /// </summary>
        void IViewManagerV2.Initialize(DataSourceKind dsk, string datasourceKindSubType)
        {
            _dataSourceKind = dsk;
            _basicFilter = datasourceKindSubType;
        }

        /// <summary>
        /// Exceptions are shown in a message, including the one raised when the sub view manager
        /// does not implement IGridSubViewManagerV2.
        /// </summary>
        async Task IViewManagerV2.OpenByDrillDown(object field)
        {
            try
            {
                // Unlike the Shown path, OpenAsync is not called here. The drill-down field goes
                // to the sub view manager instead.
                await _controller.InitializeAsync(this);
                (this._subViewManager as IGridSubViewManagerV2).OpenByDrillDown(field);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Reloads and updates the tool states only when the filter dialog was closed with OK. It
        /// is virtual so derived windows can replace the filter step.
        /// </summary>
        public virtual async void SetFilter()
        {
            if (ShowFilter())
            {
                await _controller.RefreshDataAsync();
                    ToolBarButtonEnableDisable();
            }
        }


        /// <summary>
        /// RefreshFilters-through extension function for rowFilters property of grid
        /// </summary>
        public void RefreshFilters()
        {
            this._listGrid.DisplayLayout.RefreshFilters();
        }

        /// <summary>
        /// ShowFilter - display filter screens before actual filtering
        /// </summary>
        /// <remarks>
        /// Return - true if ok pressed
        /// </remarks>
        public bool ShowFilter()
        {
            // When the dialog's popup closes, the callback reads the form's sub type and passes it
            // to ForDataKind, which resets the basic filter to it. On OK, the edited conditions
            // replace the current ones, and the filter text built from them becomes the basic
            // filter for both this object and the controller. On Cancel, false is returned and
            // nothing else changes here.
            String Style = String.Empty;
            var detailCtx = new PopUpDetailContext();
            detailCtx.DataSource = _dataSourceKind;
            detailCtx.OnPopupDialogClosed = () =>
            {
                Style = Convert.ToString(_form.DataSourceKindSubType);
                ForDataKind(_dataSourceKind,Style);
            };
            using (ItemFilter filterForm = new ItemFilter(detailCtx))
            {
                // The dialog starts from the current conditions.
                filterForm._filters = _rrFilterConditionsEdit;

                if (filterForm.ShowDialog() == DialogResult.OK)
                {
                    this._rrFilterConditionsEdit = filterForm._filters;

                    _controller.BaseBasicFilter = _basicFilter = this.SelectedItemFilter;
                    this._FilterDisplayText = filterForm.FilterDispText;
                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// Builds the filter expression from the conditions in order. Each condition after the
        /// first is preceded by " AND " when its Name contains "AND", and by " OR " otherwise. With
        /// no conditions, or no condition set at all, the result is an empty string.
        /// </summary>
        public string SelectedItemFilter
        {
            get
            {
                int i = 0;
                StringBuilder txtFilter = new StringBuilder();
                if (_rrFilterConditionsEdit != null)
                {
                    foreach (rrFilterConditionEdit filter in _rrFilterConditionsEdit)
                    {
                        if (i > 0)
                        {
                            txtFilter.AppendFormat(" {0} ", (filter.Name.Contains("AND") ? "AND" : "OR")); //--v4.75.1
                        }

                        // For these type and operator pairs, FormatValue receives the whole
                        // condition, and its output is appended as the complete term, with no
                        // column name added here.
                        if ((filter.Column.Type == rrTableColumnType.Code && filter.Operator == rrFilterComparisionOperator.LikeAround) ||
                            (filter.Column.Type == rrTableColumnType.Code && filter.Operator == rrFilterComparisionOperator.NotLikeArround) ||
                            (filter.Column.Type == rrTableColumnType.Text && filter.Operator == rrFilterComparisionOperator.LikeAround) ||
                            (filter.Column.Type == rrTableColumnType.InGroup && filter.Operator == rrFilterComparisionOperator.LikeAround) ||
                            (filter.Column.Type == rrTableColumnType.Text && filter.Operator == rrFilterComparisionOperator.BlankString) ||
                            (filter.Column.Type == rrTableColumnType.Text && filter.Operator == rrFilterComparisionOperator.Blank) ||
                            (filter.Column.Type == rrTableColumnType.Text && filter.Operator == rrFilterComparisionOperator.NotLikeArround) ||
                            (filter.Column.Type == rrTableColumnType.Real && (filter.Operator == rrFilterComparisionOperator.NotLikeArround || filter.Operator == rrFilterComparisionOperator.LikeAround)) ||
                            (filter.Column.Type == rrTableColumnType.Integer && (filter.Operator == rrFilterComparisionOperator.NotLikeArround || filter.Operator == rrFilterComparisionOperator.LikeAround)))
                        {
                            txtFilter.AppendFormat("{0}", MELDADEX.Central.Models.rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true, filter));
                        }
                        else
                        {
                            // Text terms join name, operator and value with no spaces, while all
                            // other types put single spaces between the three parts. A condition
                            // on a numeric column named Qty gives "Qty", a space, the operator
                            // text, a space and the formatted value.
                            if (filter.Column.Type == rrTableColumnType.Text)
                            {
                                if (!filter.LogicalNot)
                                    txtFilter.AppendFormat("{0}{1}{2}",
                                                           filter.Column.Name,
                                                           rrFilterCommon.Operator(filter.Operator),
                                                           MELDADEX.Central.Models.rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true));
                                else
                                {
                                    // With LogicalNot, Equals becomes NotEquals and the reverse,
                                    // while LikeAfter and LikeBefore conditions are wrapped in NOT.
                                    // FormatValue still receives the original operator.
                                    switch (filter.Operator)
                                    {
                                        case rrFilterComparisionOperator.Equals:
                                            txtFilter.AppendFormat("{0}{1}{2}",
                                                filter.Column.Name,
                                                rrFilterCommon.Operator(rrFilterComparisionOperator.NotEquals),
                                                MELDADEX.Central.Models.rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true));
                                            break;
                                        case rrFilterComparisionOperator.LikeAfter:
                                            txtFilter.AppendFormat("NOT ({0}{1}{2})",
                                                                 filter.Column.Name,
                                                                 rrFilterCommon.Operator(filter.Operator),
                                                                 MELDADEX.Central.Models.rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true));
                                            break;
                                        case rrFilterComparisionOperator.LikeBefore:
                                            txtFilter.AppendFormat("NOT ({0}{1}{2})",
                                                filter.Column.Name,
                                                rrFilterCommon.Operator(filter.Operator),
                                                MELDADEX.Central.Models.rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true));
                                            break;
                                        case rrFilterComparisionOperator.NotEquals:
                                            txtFilter.AppendFormat("{0}{1}{2}",
                                                filter.Column.Name,
                                                rrFilterCommon.Operator(rrFilterComparisionOperator.Equals),
                                                MELDADEX.Central.Models.rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true));
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                txtFilter.AppendFormat("{0} {1} {2}",
                                                       filter.Column.Name,
                                                       rrFilterCommon.Operator(filter.Operator),
                                                       MELDADEX.Central.Models.rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true));
                            }
                        }
                        // Counts every condition processed, so a separator goes before each
                        // condition after the first.
                        i++;
                    }
                }
                return txtFilter.ToString();
            }
        }

        /// <summary>
        /// Clears all conditions, so the rebuilt filter is empty, clears the filter description,
        /// and starts a reload without awaiting it.
        /// </summary>
        private void DelFilter()
        {
            _rrFilterConditionsEdit.Clear();
            _controller.BaseBasicFilter = _basicFilter = this.SelectedItemFilter;
            _FilterDisplayText = "";
            _controller.RefreshDataAsync(); 
        }

        /// <summary>
        /// Runs each time the grid's data source is set. Filter, print, export and list option
        /// tools are enabled only when the grid has rows, and the Filter and listOptions groups are
        /// hidden when the grid is empty. The last assignment to FltDel then enables it only when
        /// filter conditions exist.
        /// </summary>
        protected virtual void SetFilterNotification()
        {
            this._ultraTB.Office2007UICompatibility = false;

            bool haveRows = this._listGrid.Rows.Count > 0;
            if (this._dataSourceKind == DataSourceKind.Itemprc)   //--v3.4.51  no filter for price maintenance //--v4.56.22
            {
                _ultraTB.Tools["FltAdd"].SharedProps.Enabled = false;
                _ultraTB.Tools["FltDel"].SharedProps.Enabled = false;
            }
            else
            {
                _ultraTB.Tools["FltAdd"].SharedProps.Enabled = haveRows;
                _ultraTB.Tools["FltDel"].SharedProps.Enabled = haveRows;
            }
            _ultraTB.Tools["GridPrint"].SharedProps.Enabled = haveRows;
            _ultraTB.Tools["GridExport1"].SharedProps.Enabled = haveRows;
            _ultraTB.Tools["GridExport2"].SharedProps.Enabled = haveRows;
            _ultraTB.Tools["GridOpt"].SharedProps.Enabled = haveRows;
            _ultraTB.Tools["GridView"].SharedProps.Enabled = haveRows;
            _ultraTB.Tools["GridSave"].SharedProps.Enabled = haveRows;
            _ultraTB.Tools["GridFilt"].SharedProps.Enabled = haveRows;
            _ultraTB.Tools["GridSort"].SharedProps.Enabled = haveRows;
            _ultraTB.Tools["ListFind"].SharedProps.Enabled = haveRows;
            // ribbonGroup3 and the group looked up as "Filter" are the same object, because the
            // group was created with that key and added to the Home tab.
            ribbonGroup3.Visible = haveRows;
            _ultraTB.Ribbon.Tabs["HOME"].Groups["Filter"].Visible = haveRows;
            _ultraTB.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = haveRows;
            this.ultraStatusPanel3.Text = _FilterDisplayText;
            _ultraTB.Tools["FltDel"].SharedProps.Enabled = _rrFilterConditionsEdit.Count > 0;//enabled only if there is filter
            // The permission-based record buttons are updated last, after the data change.
            ToolBarButtonEnableDisable();
        }

        //~v4.66.17
        private void GridSearch()
        {
            // The search window is bound to the grid once and kept. Later calls bring it forward
            // or show it again. If anything fails, the window is disposed and cleared so the next
            // call builds a new one, and the exception is rethrown.
            try
            {
                if (this._formSearch == null)
                {
                    this._formSearch = new frmSearch();
                    this._formSearch.InitGrid(this._listGrid);
                }
                if (this._formSearch.Visible)
                {
                    this._formSearch.Activate();
                }
                else
                {
                    this._formSearch.Show();
                }
            }
            catch (Exception)
            {
                if (this._formSearch != null)
                {
                    this._formSearch.Dispose();
                    this._formSearch = null;
                }
                throw;
            }
        }

        protected virtual void LoadSetting()
        {
            // Settings are loaded under the kind's name, for example "Item".
            String layout = this._dataSourceKind.ToString();
            this._gvm.Data.Load(layout);

            if (this._listView != null)
            {
                // Copied to the view so that its record limit follows the saved setting.
                this._listView.MaxRecords = this._gvm.Data.MaxRecords;
            }
        }

        /// <summary>
        /// Passes any exception from the PositionChanged hook to GlobalRMS.HandleError instead of
        /// letting it escape the event.
        /// </summary>
        protected void cm_PositionChanged(Object sender, EventArgs e)
        {
            try
            {
                this.PositionChanged();
            }
            catch (System.Exception ex)
            {
                GlobalRMS.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Hook for derived classes; it does nothing in this class.
        /// </summary>
        protected virtual void PositionChanged()
        {
        }
    }

}
