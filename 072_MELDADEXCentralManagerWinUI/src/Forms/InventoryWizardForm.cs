/*
 * Runs a four-page wizard on tabInventoryWizard: welcome, task choice, filter criteria and an
 * editable result grid. One page index drives which tab is selected, the header text and which
 * buttons show, and every move between pages is first approved by the view model resolved in the
 * constructor. That view model also supplies the tasks, the filter lists and the result entries,
 * and it performs the commit. On the result page the entries are bound to gridResult through a
 * per-task InitializeLayout handler that locks every column except the one holding the new value.
 * Before add, delete, copy-to-all and commit, the grid's data source is written back into the view
 * model's Entries, and the view model's EntriesUpdated event rebinds the grid.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.Central.Models.InventoryWizard;
using ItemActiveableModel = MELDADEX.Central.Models.InventoryWizard.ItemActiveableModel;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public partial class InventoryWizardForm : Form
    {
        #region Fields

        /// <summary>
        /// 1-based page number: page n shows tab n-1 (welcome, entityToSync, applyFilter,
        /// assignNewQuantityDiscount). The form does not clamp it itself; it changes only after
        /// IsValidPage accepts the new value.
        /// </summary>
        private int _currentPageIndex;
        /// <summary>
        /// Resolved once and shared by every page; it is also handed to each QuickScanForm opened
        /// from the result page.
        /// </summary>
        private readonly InventoryWizardViewModel _vm;
        
        #endregion

        #region Ctors...
        
        public InventoryWizardForm()
        {
            // Must run first so that all controls exist before handlers are attached and the tasks
            // are bound.
            InitializeComponent();

            _vm = ServiceFactory.Default.Resolve<InventoryWizardViewModel>();
            // Lets the view model push changed entries back into the result grid; see
            // EntriesUpdated.
            _vm.EntriesUpdated += EntriesUpdated;
            InitializeCommands();

            // Runs after InitializeCommands, so the SelectionChanged handler is already attached
            // when the first task is selected and SelectedTask gets set.
            InitializeTasks();

            // The welcome page is shown directly, without asking IsValidPage.
            _currentPageIndex = 1;
            LoadCurrentPage();
        }

        #endregion
        #region Properties...

        /// <summary>
        /// Turns the checked list items back into ids. SetFilterListBox stores each id as a string
        /// key, so key "7" becomes 7. The array is empty when nothing is checked or the list has
        /// been cleared.
        /// </summary>
        private int[] SelectedFilterIds => _listOfFiltersBoxPage3.CheckedItems.Select(si => System.Convert.ToInt32(si.Key)).ToArray();

        /// <summary>
        /// Returns the chosen filter option only when a task is selected and the view model accepts
        /// its code; otherwise None, e.g. before any task is picked.
        /// </summary>
        private WizardFilterType FilterType
        {
            get
            {
                if (_vm.SelectedTask != null && _vm.IsValidTask(_vm.SelectedTask.Code))
                {
                    return (WizardFilterType)System.Convert.ToInt16(_setFilterOptionsPage3.Value);
                }
                return WizardFilterType.None;
            }
        }
        #endregion
        #region Init methods
        /// <summary>
        /// Order matters: headers and buttons are set before the tab switch, and page-specific data
        /// is loaded afterwards. Pages 1 and 2 need no data.
        /// </summary>
        private void LoadCurrentPage()
        {
            UpdateHeaders();
            SetButtonVisibility();
            // Tabs are zero-based, so page 3 selects Tabs[2].
            tabInventoryWizard.Tabs[_currentPageIndex - 1].Selected = true;
            switch (_currentPageIndex)
            {
                case 3:
                    LoadFilters();
                    break;
                case 4:
                    LoadResultPage();
                    break;
            }
        }

        /// <summary>
        /// The page appears at once and the grid fills when the entries arrive. Each known task
        /// code picks a loader; any other code leaves the grid untouched. Codes 200 and 210 share
        /// one loader and differ only in the state stamped on every row: 0 or 1, which GetStates
        /// shows as Active or Inactive.
        /// </summary>
        private async void LoadResultPage()
        {
            var entries = await _vm.GetEntriesAsync();
            switch (_vm.SelectedTask.Code)
            {
                case "1010":
                    LoadTask1010Result(entries);
                    break;
                case "1230":
                    LoadTask1230Result(entries);
                    break;
                case "5020":
                    LoadTask5020Result<object>(entries);
                    break;
                case "200":
                    LoadTask200_210Result(entries, 0);
                    break;
                case "210":
                    LoadTask200_210Result(entries, 1);
                    break;
            }
        }

        /// <summary>
        /// The header panel belongs to the shared controls page, so it can appear on any tab. It is
        /// hidden on the welcome page and on the result page, which shows the read-only Task and
        /// Criteria boxes instead.
        /// </summary>
        private void UpdateHeaders()
        {
            switch (_currentPageIndex)
            {
                case 1:
                    pnlHeader.Visible = false;
                    break;
                case 2:
                    pnlHeader.Visible = true;
                    lblHeader1.Text = "Select Task";
                    lblHeader2.Text = "Select the task to perform from the menu below";
                    break;
                case 3:
                    pnlHeader.Visible = true;
                    lblHeader1.Text = "Specify filter criteria";
                    lblHeader2.Text = "Filter condition to get required result entity";
                    break;
                case 4:
                    pnlHeader.Visible = false;
                    UpdateTaskField();
                    UpdateCriteriaField();
                    break;
            }
        }

        private void UpdateTaskField()
        {
            // Shows the task's text by looking up the selected task code in the view model's
            // tasksDict.
            txtTask.Text = _vm.tasksDict[_vm.SelectedTask.Code];
        }

        /// <summary>
        /// Updates criteria field.
        /// </summary>
        private void UpdateCriteriaField()
        {
            // Any value without a case here, such as None, leaves txtCriteria holding its previous
            // text.
            switch ((WizardFilterType)_setFilterOptionsPage3.Value)
            {
                case WizardFilterType.ByDepartment:
                    txtCriteria.Text = "By Department";
                    break;
                case WizardFilterType.ByCategory:
                    txtCriteria.Text = "By Category";
                    break;
                case WizardFilterType.BySupplier:
                    txtCriteria.Text = "By Supplier";
                    break;
                case WizardFilterType.ByItem:
                    txtCriteria.Text = "By Item Filter";
                    break;
            }
        }
      
        /// <summary>
        /// Every button is reset to its default before the page-specific changes are applied. This
        /// is why going back from page 4 hides Add, Delete, Copy to All and Commit again. Commit
        /// sits at the same spot as Next, so only one of them shows at a time.
        /// </summary>
        private void SetButtonVisibility()
        {
            MaximizeBox = false;
            MinimizeBox = false;
            btnBack.Visible = true;
            btnNext.Visible = true;
            btnCancel.Visible = true;
            btnAddItem.Visible = false;
            btnDeleteItem.Visible = false;
            btnCopyToAll.Visible = false;
            btnCommit.Visible = false;
            switch (_currentPageIndex)
            {
                case 1:
                    btnBack.Visible = false;
                    break;
                case 2:
                        break;
                case 3:
                    // Page 4 allows maximizing and resizing, so coming back to page 3 returns the
                    // window to normal size and a fixed border.
                    WindowState = FormWindowState.Normal;
                    FormBorderStyle = FormBorderStyle.FixedSingle;
                    break;
                case 4:
                    // Enables resizing; the ClientSizeChanged handler then stretches the panel and
                    // the grid to fit.
                    MaximizeBox = true;
                    MinimizeBox = true;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    btnNext.Visible = false;
                    btnCommit.Visible = true;
                    btnAddItem.Visible = true;
                    btnDeleteItem.Visible = true;
                    btnCopyToAll.Visible = true;
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Shared by Cancel and by a successful commit.
        /// </summary>
        private void CloseWizard()
        {
            Close();
        }

        /// <summary>
        /// Prepares the page 3 (Filtering) master boxes (items for departments, categories, suppliers).
        /// </summary>
        private async void LoadFilters()
        {
            // Runs each time page 3 is entered, and SetFilterListBox clears the list first, so
            // items checked earlier are unchecked again after going back and forward.
            if (_vm.IsValidTask(_vm.SelectedTask.Code))
            {
                var filterType = (WizardFilterType)_setFilterOptionsPage3.Value;
                var names = await _vm.PrepareFilterListAsync(filterType);
                SetFilterListBox(names?.ToArray());
            }
        }

        #region Commands

        /// <summary>
        /// Copies the grid's current rows, with any edits and deletions, into the view model before
        /// opening the modal dialog that shares it. The last constructor argument is 0 for task
        /// 200, 1 for task 210 and -1 for every other task, matching the states used on the result
        /// page.
        /// </summary>
        private void ExecuteAddItemCommand(object sender, EventArgs e)
        {
            _vm.Entries = gridResult.DataSource as IEnumerable<object>;
            switch (_vm.SelectedTask.Code)
            {
                case "200":
                    new QuickScanForm(RelatedEntity.Item, null, null, _vm, 0) { Owner = this }.ShowDialog();
                    break;
                case "210":
                    new QuickScanForm(RelatedEntity.Item, null, null, _vm, 1) { Owner = this }.ShowDialog();
                    break;
                default:
                    new QuickScanForm(RelatedEntity.Item, null, null, _vm, -1) { Owner = this }.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Acts only when the active row holds an ItemInventoryWizardModel. If no rows are
        /// selected, the active row is selected so that it alone is deleted; otherwise every
        /// selected row is deleted, whether or not it is the active one. Passing false skips the
        /// grid's confirmation prompt.
        /// </summary>
        private void ExecuteDeleteItemCommand(object sender, EventArgs e)
        {
            if (!(gridResult.ActiveRow?.ListObject is ItemInventoryWizardModel)) return;
            if (gridResult.Selected.Rows.Count == 0) gridResult.Selected.Rows.Add(gridResult.ActiveRow);
            gridResult.DeleteSelectedRows(false);
            gridResult.Refresh();
            // Deleting removes rows from the grid's data source, so Entries and the count are read
            // back from it afterwards.
            _vm.Entries = gridResult.DataSource as IEnumerable<object>;
            txtEntriesNo.Text = _vm.Entries.Count().ToString();
        }

        private void ExecuteCopyToAllCommand(object sender, EventArgs e)
        {
            // The active row's model is the source whose new value CopyToAll spreads to the other
            // entries; with no active item row nothing happens.
            var selectedModel = gridResult.ActiveRow?.ListObject as ItemInventoryWizardModel;
            if (selectedModel == null) return;
            
            _vm.Entries = gridResult.DataSource as IEnumerable<object>;
            _vm.CopyToAll(selectedModel);

            // Rebinds to a new list so that the grid shows the values CopyToAll changed.
            gridResult.DataSource = _vm.Entries.ToList();
            gridResult.Refresh();
        }

        /// <summary>
        /// Moves forward only if the view model accepts the next page for the current filter type
        /// and checked ids; otherwise the wizard stays where it is. Next is hidden on page 4, which
        /// caps the page number at 4.
        /// </summary>
        private void ExecuteNextCommand(object sender, EventArgs e)
        {
            var newPageIndex = _currentPageIndex + 1;
            if (_vm.IsValidPage(newPageIndex, FilterType, SelectedFilterIds))
            {
                _currentPageIndex = newPageIndex;
                LoadCurrentPage();
            }
        }

        /// <summary>
        /// Uses the same check going backwards; Back is hidden on page 1.
        /// </summary>
        private void ExecuteBackCommand(object sender, EventArgs e)
        {
            var newPageIndex = _currentPageIndex - 1;
            if (_vm.IsValidPage(newPageIndex, FilterType, SelectedFilterIds))
            {
                _currentPageIndex = newPageIndex;
                LoadCurrentPage();
            }
        }

        private void ExecuteCancelCommand(object sender, EventArgs e)
        {
            CloseWizard();
        }

        /// <summary>
        /// Writes the grid rows back into Entries, then commits only after a Yes answer. The commit
        /// returns a string: null or empty does nothing, text that parses as an integer is a count
        /// of affected records, and any other text is shown to the user as a message while the
        /// wizard stays open. For example, "12" shows "12 record(s) affected in the database." and
        /// then closes the wizard.
        /// </summary>
        private async void ExecuteCommitCommand(object sender, EventArgs e)
        {
            int result = 0;
            _vm.Entries = gridResult.DataSource as IEnumerable<object>;
            var message = $"Do you want to commit these changes to the database?";

            var confirmCommit = MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER,MessageBoxButtons.YesNo);
            if (confirmCommit != DialogResult.Yes)
                return;

            var commitResult = await _vm.Commit();

            if (string.IsNullOrEmpty(commitResult))
            {
                return;
            }
            if (Int32.TryParse(commitResult, out result))
            {
                // An OK-only box, so answering it with OK closes the wizard.
                if (MessageBox.Show($"{commitResult} record(s) affected in the database.", CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK) == DialogResult.OK)
                {
                    CloseWizard();
                }
            }
            else
            {
                MessageBox.Show(commitResult, CentralResource.LBL_CENTRAL_OPR_MANAGER);
            }
        }

        #endregion

        #region Methods :: Page 4 : Result

        /// <summary>
        /// Setup shared by every task: captions, a gray background for the descriptive columns, and
        /// hiding of the internal columns. Only the grouping column that matches the filter type is
        /// shown: Department for ByDepartment or ByItem, Category for ByCategory, SupplierName for
        /// BySupplier, and none for None. The order dictionary maps a visible position to a column
        /// key: lookup code at 0, description at 1 and the one kept grouping column at 2.
        /// </summary>
        private void LoadTaskResultOnDefaultColumn(ColumnsCollection columns)
        {
            var defaultColor = Color.Gainsboro;
            var filterType = (WizardFilterType)_setFilterOptionsPage3.Value;
            var order = new Dictionary<int, string>();

            foreach (var column in columns)
            {
                switch (column.Key)
                {
                    case "ItemLookupCode":
                        column.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                        column.CellAppearance.BackColor = defaultColor;
                        order[0] = column.Key;
                        break;
                    case "Description":
                        column.Header.Caption = AppResource.FLD_ITEM_DESC;
                        column.CellAppearance.BackColor = defaultColor;
                        order[1] = column.Key;
                        break;
                    case "Department":
                        // ByItem filtering also shows Department, since it has no grouping column
                        // of its own.
                        if (filterType == WizardFilterType.ByDepartment || filterType == WizardFilterType.ByItem)
                        {
                            column.Hidden = false;
                            column.CellAppearance.BackColor = defaultColor;
                            order[2] = column.Key;
                        }
                        else
                        {
                            column.Hidden = true;
                        }
                        break;
                    case "Category":
                        if (filterType == WizardFilterType.ByCategory)
                        {
                            column.Hidden = false;
                            column.CellAppearance.BackColor = defaultColor;
                            order[2] = column.Key;
                        }
                        else
                        {
                            column.Hidden = true;
                        }
                        break;
                    case "SupplierName":
                        if (filterType == WizardFilterType.BySupplier)
                        {
                            column.Header.Caption = AppResource.LBL_SUPPLIER;
                            column.Hidden = false;
                            column.CellAppearance.BackColor = defaultColor;
                            order[2] = column.Key;
                        }
                        else
                        {
                            column.Hidden = true;
                        }
                        break;
                    case "ID":
                    case "IsDeleted":
                    case "SyncGuid":
                    case "MappedToGlobalCatalog":
                        column.Hidden = true;
                        break;
                }


            }
            // Positions are applied only after every column has been classified. Each filter type
            // keeps at most one of the three grouping columns, so position 2 is never claimed
            // twice.
            foreach (var keyValuePair in order)
            {
                columns[keyValuePair.Value].Header.VisiblePosition = keyValuePair.Key;
            }
        }

        /// <summary>
        /// The handler is removed and then added again, so repeated visits to page 4 leave it
        /// attached once. SetDataBinding raises InitializeLayout, and the count shown comes from
        /// the view model's Entries, not from the entries argument.
        /// </summary>
        private void LoadTask5020Result<T>(IEnumerable<T> entries)
        {
            gridResult.DataBindings.Clear();

            gridResult.InitializeLayout -= Task5020_InitializeLayout;
            gridResult.InitializeLayout += Task5020_InitializeLayout;

            gridResult.SetDataBinding(entries, "");
            txtEntriesNo.Text = _vm.Entries.Count().ToString();
        }

        /// <summary>
        /// Every column is locked first. The current discount is shown gray and read-only, and
        /// NewQuantityDiscountID becomes the only editable column, a drop-down filled by
        /// GetDiscounts. The common column setup runs after that, and row selectors are turned on.
        /// </summary>
        private void Task5020_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            var defaultColor = Color.Gainsboro;

            foreach (var column in e.Layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.NoEdit;
                switch (column.Key)
                {
                    case "QuantityDiscount":
                        column.Header.Caption = AppResource.FLD_QUANTITY_DIS;
                        column.CellAppearance.BackColor = defaultColor;
                        break;
                    case "NewQuantityDiscountID":
                        column.Header.Caption = AppResource.QUANTITYDIS_TEXT;
                        column.CellActivation = Activation.AllowEdit;
                        column.ValueList = GetDiscounts();
                        column.Style = ColumnStyle.DropDownList;
                        break;
                }


            }
            LoadTaskResultOnDefaultColumn(e.Layout.Bands[0].Columns);
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.ViewStyle = ViewStyle.SingleBand;
            e.Layout.GroupByBox.Hidden = true;
            e.Layout.Override.RowSelectors = DefaultableBoolean.True;
        }

        /// <summary>
        /// Same binding steps as task 5020, but with the do-not-order layout handler.
        /// </summary>
        private void LoadTask1010Result<T>(IEnumerable<T> entries)
        {
            gridResult.DataBindings.Clear();

            gridResult.InitializeLayout -= Task1010_InitializeLayout;
            gridResult.InitializeLayout += Task1010_InitializeLayout;

            gridResult.SetDataBinding(entries, "");
            txtEntriesNo.Text = _vm.Entries.Count().ToString();
        }

        /// <summary>
        /// Locks every column and leaves NewDoNotOrder as the only editable one, a No/Yes drop-down
        /// whose stored values are 0 and 1; the current DoNotOrder value stays gray and read-only.
        /// </summary>
        private void Task1010_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            var defaultColor = Color.Gainsboro;

            foreach (var column in e.Layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.NoEdit;
                switch (column.Key)
                {
                    case "DoNotOrder":
                        column.Header.Caption = AppResource.ITEMCARD_LBL_DONOTORDER;
                        column.CellAppearance.BackColor = defaultColor;
                        break;
                    case "NewDoNotOrder":
                        column.Header.Caption = AppResource.ITEMCARD_LBL_NEWDONOTORDER;
                        column.CellActivation = Activation.AllowEdit;
                        column.ValueList = GetBooleanValues();
                        column.Style = ColumnStyle.DropDownList;
                        break;
                }


            }
            LoadTaskResultOnDefaultColumn(e.Layout.Bands[0].Columns);
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.ViewStyle = ViewStyle.SingleBand;
            e.Layout.GroupByBox.Hidden = true;
            e.Layout.Override.RowSelectors = DefaultableBoolean.True;
        }

        /// <summary>
        /// Same binding steps as task 5020, but with the web item layout handler.
        /// </summary>
        private void LoadTask1230Result<T>(IEnumerable<T> entries)
        {
            gridResult.DataBindings.Clear();

            gridResult.InitializeLayout -= Task1230_InitializeLayout;
            gridResult.InitializeLayout += Task1230_InitializeLayout;

            gridResult.SetDataBinding(entries, "");
            txtEntriesNo.Text = _vm.Entries.Count().ToString();
        }

        /// <summary>
        /// Locks every column and leaves NewWebItem as the only editable one, a No/Yes drop-down
        /// with values 0 and 1; the current WebItem value stays gray and read-only.
        /// </summary>
        private void Task1230_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            var defaultColor = Color.Gainsboro;

            foreach (var column in e.Layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.NoEdit;
                switch (column.Key)
                {
                    case "WebItem":
                        column.Header.Caption = AppResource.COL_WEB_ITEM;
                        column.CellAppearance.BackColor = defaultColor;
                        break;
                    case "NewWebItem":
                        column.Header.Caption = AppResource.ITEMCARD_LBL_NEWWEBITEM;
                        column.CellActivation = Activation.AllowEdit;
                        column.ValueList = GetBooleanValues();
                        column.Style = ColumnStyle.DropDownList;
                        break;
                }


            }
            LoadTaskResultOnDefaultColumn(e.Layout.Bands[0].Columns);
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.ViewStyle = ViewStyle.SingleBand;
            e.Layout.GroupByBox.Hidden = true;
            e.Layout.Override.RowSelectors = DefaultableBoolean.True;
        }

        /// <summary>
        /// Every entry's State is set to the target state before binding, so the grid opens with
        /// the new state already filled in: 0 (Active) for task 200, 1 (Inactive) for task 210.
        /// Each entry is cast to ItemActiveableModel.
        /// </summary>
        private void LoadTask200_210Result<T>(IEnumerable<T> entries, int state)
        {
            foreach (var entry in entries)
            {
                (entry as ItemActiveableModel).State = state;
            }

            gridResult.DataBindings.Clear();

            gridResult.InitializeLayout -= Task200_210_InitializeLayout;
            gridResult.InitializeLayout += Task200_210_InitializeLayout;

            gridResult.SetDataBinding(entries, "");
            txtEntriesNo.Text = _vm.Entries.Count().ToString();
        }
        /// <summary>
        /// CurrentState is hidden and State is the only editable column, an Active/Inactive
        /// drop-down. No gray background is applied here other than the one from the common setup.
        /// </summary>
        private void Task200_210_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (var column in e.Layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.NoEdit;
                switch (column.Key)
                {
                    case "CurrentState":
                        column.Hidden = true;
                        break;
                    case "State":
                        column.Header.Caption = AppResource.COL_STATE;
                        column.CellActivation = Activation.AllowEdit;
                        column.ValueList = GetStates();
                        column.Style = ColumnStyle.DropDownList;
                        break;
                }
            }
            LoadTaskResultOnDefaultColumn(e.Layout.Bands[0].Columns);
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.ViewStyle = ViewStyle.SingleBand;
            e.Layout.GroupByBox.Hidden = true;
            e.Layout.Override.RowSelectors = DefaultableBoolean.True;
        }
        #endregion

        /// <summary>
        /// Rebuilds the list so that each item's key is the id as a string and its text is the
        /// name. For example, Id 7 named "Produce" becomes key "7", which SelectedFilterIds reads
        /// back as 7. All and None are enabled only when the list has items.
        /// </summary>
        private void SetFilterListBox(IdAndName[] idAndNames)
        {
            _listOfFiltersBoxPage3.Items.Clear();

            foreach (var idAndName in idAndNames)
            {
                _listOfFiltersBoxPage3.Items.Add((idAndName.Id).ToString(), idAndName.Name);
            }
            _buttonAllPage3.Enabled = _buttonNonePage3.Enabled = _listOfFiltersBoxPage3.Items.Count > 0;
        }

        /// <summary>
        /// The Filter button shows only in ByItem mode. It empties the checkbox list, so
        /// SelectedFilterIds is then empty, and loads the item filter conditions into the grid
        /// instead.
        /// </summary>
        private void _buttonFilterPage3_Click(object sender, EventArgs e)
        {
            _listOfFiltersBoxPage3.Items.Clear();
            _ugItemFilterBoxPage3.DataSource = _vm.GetItemFilterConditions();
        }

        /// <summary>
        /// Column headers are hidden, and only Name and Filter are shown, both read-only and gray.
        /// Group and any other column are hidden.
        /// </summary>
        private void _ugItemFilterBoxPage3_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Appearance.BackColor = Color.White;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.Bands[0].ColHeadersVisible = false;
            e.Layout.Override.HeaderClickAction = HeaderClickAction.Select;
            e.Layout.MaxRowScrollRegions = 1;

            foreach (var column in e.Layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Group":
                        column.Header.Caption = AppResource.COL_GROUP_ID;
                        column.CellActivation = Activation.NoEdit;
                        column.Hidden = true;
                        break;
                    case "Name":
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        column.CellAppearance.BackColor = Color.Gainsboro;
                        column.CellActivation = Activation.NoEdit;
                        break;
                    case "Filter":
                        column.Header.Caption = AppResource.LBL_FILTER;
                        column.CellAppearance.BackColor = Color.Gainsboro;
                        column.CellActivation = Activation.NoEdit;
                        break;
                    default:
                        column.Hidden = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills list box for filtering.
        /// Resets some UI according to filter option.
        /// </summary>
        private async void OnFilterOptionValueChanged(object sender, EventArgs e)
        {
            // Changing the option switches the visible controls: ByItem shows the condition grid
            // and the Filter button, while every other type shows the checkbox list with All and
            // None. The list is then reloaded for the new type in every case, which clears earlier
            // checks. The designer sets the first option before this handler is attached, so
            // setting up the form does not call it.
            var filterType = (WizardFilterType)_setFilterOptionsPage3.Value;

            _buttonFilterPage3.Visible = _ugItemFilterBoxPage3.Visible = filterType == WizardFilterType.ByItem;
            _buttonAllPage3.Visible = _buttonNonePage3.Visible = _listOfFiltersBoxPage3.Visible = !_buttonFilterPage3.Visible;

            var names = await _vm.PrepareFilterListAsync(filterType);
            SetFilterListBox(names?.ToArray());
        }

        /// <summary>
        /// Sets every item in the list to checked or unchecked; used by the All and None buttons.
        /// </summary>
        private static void CheckAllIn(UltraListView list, bool makeChecked)
        {
            foreach (var item in list.Items)
            {
                item.CheckState = makeChecked ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Rebinds the grid to a new list built from the view model's Entries and refreshes the
        /// count shown on the result page.
        /// </summary>
        private void EntriesUpdated(object sender, EntriesUpdatedEventArgs e)
        {
            gridResult.DataSource = _vm.Entries.ToList();
            txtEntriesNo.Text = _vm.Entries.Count().ToString();
        }

        /// <summary>
        /// All button and editor handlers are attached here once. The form's resize handler is
        /// attached in the designer, and the result grid's layout handlers are attached when page 4
        /// loads.
        /// </summary>
        private void InitializeCommands()
        {
            btnNext.Click += ExecuteNextCommand;
            btnBack.Click += ExecuteBackCommand;
            btnCancel.Click += ExecuteCancelCommand;
            btnAddItem.Click += ExecuteAddItemCommand;
            btnDeleteItem.Click += ExecuteDeleteItemCommand;
            btnCopyToAll.Click += ExecuteCopyToAllCommand;
            btnCommit.Click += ExecuteCommitCommand;
            cmbTasks.SelectionChanged += Tasks_SelectionChanged;
            _buttonFilterPage3.Click += _buttonFilterPage3_Click;
            _buttonAllPage3.Click += (s, e) => CheckAllIn(_listOfFiltersBoxPage3, true);
            _buttonNonePage3.Click += (s, e) => CheckAllIn(_listOfFiltersBoxPage3, false);

            _ugItemFilterBoxPage3.InitializeLayout += _ugItemFilterBoxPage3_InitializeLayout;
            _setFilterOptionsPage3.ValueChanged += OnFilterOptionValueChanged;
        }

        private void Tasks_SelectionChanged(object sender, EventArgs e)
        {
            // SelectedTask becomes null when nothing is selected or the selected row is not an
            // IdCodeName.
            _vm.SelectedTask = cmbTasks?.SelectedItem?.ListObject as IdCodeName;
        }

        /// <summary>
        /// Binds the view model's tasks and shows their Name, then selects the first task if there
        /// is one. Any exception from that selection is ignored and the constructor continues.
        /// </summary>
        private void InitializeTasks()
        {
            cmbTasks.Clear();
            cmbTasks.SetDataBinding(this._vm.Tasks, "");
            cmbTasks.DisplayMember = "Name";
            try
            {
                if (cmbTasks.Items.ValueList.ValueListItems.Count > 0) cmbTasks.SelectedIndex = 0;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        #region Task 5020

        /// <summary>
        /// Builds a new list on every call. Value 0 is shown first as "&lt;NoDiscount&gt;", then
        /// each discount follows with its id as the value and its name as the text.
        /// </summary>
        private ValueList GetDiscounts()
        {
            var valueList = new ValueList();
            var discounts = _vm.Discounts;
            valueList.ValueListItems.Add(0, "<NoDiscount>");
            foreach (var i in discounts)
            {
                valueList.ValueListItems.Add(i.Id, i.Name);
            }

            return valueList;
        }
        #endregion

        #region Task 1010, 1230

        /// <summary>
        /// Maps stored values 0 and 1 to No and Yes; a new list is built on every call.
        /// </summary>
        private ValueList GetBooleanValues()
        {
            var valueList = new ValueList();
            valueList.ValueListItems.Add(0, "No");
            valueList.ValueListItems.Add(1, "Yes");
            return valueList;
        }
        #endregion

        #region Task 200, 210

        /// <summary>
        /// Values 0 and 1 match the states that LoadResultPage passes for tasks 200 and 210.
        /// </summary>
        private ValueList GetStates()
        {
            var valueList = new ValueList();
            valueList.ValueListItems.Add(0, "Active");
            valueList.ValueListItems.Add(1, "Inactive");
            return valueList;
        }
        #endregion

        /// <summary>
        /// Sizes the panel 30 pixels narrower and 50 shorter than the window, and the grid 10
        /// narrower and 130 shorter than the panel. For example, a 1000×700 window gives a 970×650
        /// panel and a 960×520 grid.
        /// </summary>
        private void InventoryWizardForm_ClientSizeChanged(object sender, EventArgs e)
        {
            ultraPanel1.Width = this.Width - 30;
            ultraPanel1.Height = this.Height - 50;

            gridResult.Width = ultraPanel1.Width - 10;
            gridResult.Height = ultraPanel1.Height - 130;
        }
    }
}
