/*
 * Drives a four-page wizard that assigns entities to store groups, implementing the controller's
 * view interface over WinForms and Infragistics controls built in code. InitializeComponent must
 * run first: it creates every control on the given form and hooks Load, which hands this view to
 * the controller's InitializeAsync. The controller then moves between pages through PageIndex and
 * reads the chosen store groups, entity, filter condition and the per-group row selections from
 * the result grid. The store group list bound on page one is shared state: its Code values name
 * the result grid's "SG_" check-box columns, and its Status flags mark which groups are chosen.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Threading.Tasks;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win;

using Central.Manager.WinUI.Forms;

using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Models.Enums;

using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.APP.DB;
using _CentralResource = MELDADEX.APP.Resources.CentralResource;
using AppResource = MELDADEX.APP.Resources.AppResource;
using MELDADEX.Central.Manager.WinBase;
using ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Interface members are implemented explicitly, so code inside the class reaches them by
    /// casting this to IStoreGroupAssignWizardViewModel.
    /// </summary>
    public sealed class StoreGroupAssignWizardViewManager : IStoreGroupAssignWizardViewModel
    {
        //Properties
        #region Properties

        private Form _parentForm;

        #endregion Properties

        //Fields
        #region Fields

        private readonly StoreGroupAssignWizardController _controller;

        /// <summary>
        /// Cache for TargetStoreGroups, filled on its first read. It is assigned in only one place,
        /// so later check-box changes in the grid are not reflected in TargetStoreGroups or
        /// ResultSet after that read.
        /// </summary>
        private IEnumerable<EntityStoreGroupModel> _selectedSG;

        /// <summary>
        /// The bounds 0 to 3 match the four tabs added to tabSGWizard: destination store group,
        /// entity, filter and assignment.
        /// </summary>
        private const int minPageIndex = 0;

        /// <summary>
        /// Stays -1 until the controller first sets PageIndex, whose setter clamps it into the
        /// valid range.
        /// </summary>
        private int _pageIndex = -1;

        private const int maxPageIndex = 3;

        /// <summary>
        /// Conditions returned by the item filter dialog. FilterCondition reads them when the
        /// entity is "Item" and the Apply Filter option is chosen.
        /// </summary>
        private rrFilterConditionsEdit _rrFilterConditionsEdit = new rrFilterConditionsEdit();

        #endregion Fields

        //Constructor
        #region Constructor

        public StoreGroupAssignWizardViewManager(StoreGroupAssignWizardController controller)
        {
            // The controller owns the wizard's logic; this class only shows data and forwards user
            // actions to it.
            _controller = controller;
        }

        #endregion Constructor

        //Methods (IStoreGroupAssignWizardViewModel)
        #region Methods (IStoreGroupAssignWizardViewModel)

        public StoreGroupAssignWizardViewManager SetContext(Form parentForm)
        {
            // Returns this so the call can be chained; the form must be set before InitProcess or
            // FinishWizard use it.
            _parentForm = parentForm;
            return this;
        }

        void IStoreGroupAssignWizardViewModel.HideShowHeaderPanel(bool hide)
        {
            // The flag is inverted because the panel's property means shown, not hidden.
            pnlHeader.Visible = !hide;
        }

        string IStoreGroupAssignWizardViewModel.PageHeader
        {
            get { return lblHeader1.Text; }
            set { lblHeader1.Text = value; }
        }

        string IStoreGroupAssignWizardViewModel.PageSubHeader
        {
            get { return lblHeader2.Text; }
            set { lblHeader2.Text = value; }
        }

        void IStoreGroupAssignWizardViewModel.InitializeDestinationStoreGroup(IEnumerable<EntityStoreGroupModel> storeGroups)
        {
            // The same collection later gives the result grid its "SG_{Code}" columns and holds
            // the Status flags that SelectedStoreGroups filters on.
            _storeGroupControl.StoreGroups.SetDataBinding(storeGroups, string.Empty);
        }

        void IStoreGroupAssignWizardViewModel.InitialiseStoreGroupEntities(IEnumerable<Tuple<string, Type>> supportedEntities)
        {
            cmbEntityName.Clear();
            // Each tuple pairs a display name (Item1, shown in the combo) with an entity type
            // (Item2); SelectedEntity reads the tuple back.
            cmbEntityName.SetDataBinding(supportedEntities, string.Empty);
            cmbEntityName.DisplayMember = "Item1";
        }

        void IStoreGroupAssignWizardViewModel.InitProcess()
        {
            // Navigation and the page tabs are locked while processing runs; nothing in this class
            // unlocks tabSGWizard again.
            btnBack.Enabled = btnNext.Enabled = false;
            tabSGWizard.Enabled = false;

            // Each call makes a new progress panel and label at a fixed spot on the parent form
            // and stores them in the fields, so ShowProgress and CloseProgress act on the most
            // recent one and need InitProcess to have run first.
            panelProgress = new UltraPanel
            {
                Location = new System.Drawing.Point(150, 150),
                Size = new System.Drawing.Size(500, 100)
            };

            lblProgress = new UltraLabel() { Name = nameof(lblProgress) };
            panelProgress.ClientArea.Controls.Add(lblProgress);

            lblProgress.Text = _CentralResource.LBL_PROCESSING;
            lblProgress.Size = new System.Drawing.Size(panelProgress.Width, panelProgress.Height);

            lblProgress.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            lblProgress.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;

            _parentForm.Controls.Add(panelProgress);

            panelProgress.Visible = true;
            panelProgress.BringToFront();
        }

        void IStoreGroupAssignWizardViewModel.CloseProgress()
        {
            panelProgress.Visible = false;
        }

        void IStoreGroupAssignWizardViewModel.ShowProgress(string progress)
        {
            // The progress text is placed into the resource's "processing completed" message.
            lblProgress.Text = string.Format(string.Format(_CentralResource.LBL_PROCESSINGCOMPLETED, progress));
        }

        void IStoreGroupAssignWizardViewModel.InitializeFilter(IModuleContext context, rrTable table)
        {
            // The advanced filter is initialised with the module context and then opened on the
            // given table before the page is shown.
            _advFilter.Init(context);
            _advFilter.Open(table, string.Empty);

            // Set default filter tab....
            if (((IStoreGroupAssignWizardViewModel)this).SelectedEntity.Item1 == "Item")
            {
                ultraTabFilterControl1.SelectedTab = ultraTabFilterControl1.Tabs["ITEM"];
            }
            else
            {
                ultraTabFilterControl1.SelectedTab = ultraTabFilterControl1.Tabs["OTHER"];
            }
        }

        IEnumerable<EntityStoreGroupModel> IStoreGroupAssignWizardViewModel.SelectedStoreGroups
        {
            get
            {
                var dataSource = (IEnumerable<EntityStoreGroupModel>)_storeGroupControl.StoreGroups.DataSource;
                // A nonzero Status marks a group as chosen on the first page.
                return dataSource.Where(esg => esg.Status != 0);
            }
        }

        IEnumerable<EntityStoreGroupModel> IStoreGroupAssignWizardViewModel.TargetStoreGroups
        {
            get
            {
                if (_selectedSG == null)
                {
                    var dataSource = (IEnumerable<EntityStoreGroupModel>)_storeGroupControl.StoreGroups.DataSource;

                    var result = new List<EntityStoreGroupModel>();
                    foreach (var sg in dataSource)
                    {
                        // A group counts as a target when at least one row has a nonzero value in
                        // its "SG_{Code}" column. With groups A and B where one row has SG_A = 1
                        // and every SG_B cell is 0, only A is returned, and its Status becomes 1.
                        if (grdResult.Rows.Any(rw => Convert.ToInt16(rw.Cells[$"SG_{sg.Code}"].Value) != 0))
                        {
                            sg.Status = 1;//Only mark modified....
                            result.Add(sg);
                        }
                    }

                    _selectedSG = result;
                }

                return _selectedSG;
            }
        }

        Tuple<string, Type> IStoreGroupAssignWizardViewModel.SelectedEntity
        {
            get
            {
                // Null-conditional access returns null when no entry is selected or the list
                // object is not such a tuple.
                return cmbEntityName?.SelectedItem?.ListObject as Tuple<string, Type>;
            }
        }

        bool IStoreGroupAssignWizardViewModel.IncludeDependancies
        {
            get
            {
                return chkIncludeDependancies.Checked;
            }
        }

        Dictionary<EntityStoreGroupModel, IEnumerable<Guid>> IStoreGroupAssignWizardViewModel.ResultSet
        {
            get
            {

                var resultSet = new Dictionary<EntityStoreGroupModel, IEnumerable<Guid>>();
                // Reading TargetStoreGroups here also fills its cache and sets Status on the
                // groups it returns.
                foreach (var esg in ((IStoreGroupAssignWizardViewModel)this).TargetStoreGroups)
                {
                    // The query is deferred: Where and Select run when the caller enumerates the
                    // value, reading grid cells at that time. Guid.Parse throws if a row's
                    // SyncGuid cell holds no valid GUID.
                    resultSet[esg] = grdResult.Rows.All
                        .Cast<UltraGridRow>()
                        .Where(rw => Convert.ToInt16(rw.Cells[$"SG_{esg.Code}"].Value) != 0)
                        .Select(rw => Guid.Parse(rw.Cells["SyncGuid"].Value.ToString()));
                }

                return resultSet;
            }
        }

        int[] IStoreGroupAssignWizardViewModel.SelectedFilterIds
        {
            get
            {
                // The keys were written as Id.ToString() in SetFilterListBox, so converting them
                // back gives the original ids.
                return _listOfFiltersBoxPage3.CheckedItems.Select(si => Convert.ToInt32(si.Key)).ToArray();
            }
        }

        /// <summary>
        /// Builds the text of a SQL-style condition from the chosen filter type. AllItems gives an
        /// empty string, ApplyFilter turns filter conditions into clauses, and the department,
        /// category or supplier options give an "In" list of checked ids.
        /// </summary>
        string IStoreGroupAssignWizardViewModel.FilterCondition
        {
            get
            {
                int conditionCount = 0;
                string filterFieldName = string.Empty;

                var condition = new System.Text.StringBuilder();
                rrFilterConditionsEdit filters = new rrFilterConditionsEdit();

                WizardFilterType filterType = ((IStoreGroupAssignWizardViewModel)this).FilterType;

                if (filterType == WizardFilterType.AllItems)
                {
                    return string.Empty;
                }
                else if (filterType == WizardFilterType.ApplyFilter)
                {
                    // Set Filter from Generic Popup......
                    if (((IStoreGroupAssignWizardViewModel)this).SelectedEntity.Item1 == "Item")
                    {
                        // For items the conditions from the filter dialog are used directly; for
                        // other entities the advanced filter's conditions are copied into a new
                        // collection.
                        filters = _rrFilterConditionsEdit;
                    }
                    else
                    {
                        filters.Copy(_advFilter.GetFilters());
                    }

                    foreach (var filter in filters)
                    {
                        // From the second condition on, each clause is joined with AND when the
                        // filter's Name contains "AND", and with OR otherwise.
                        if (conditionCount > 0)
                        {
                            condition.AppendFormat(" {0} ", filter.Name.Contains("AND") ? "AND" : "OR");
                        }

                        if (filter.Column.Type == rrTableColumnType.DateTime)
                        {
                            //From Date
                            DateTime FromDate = Convert.ToDateTime(filter.Value);
                            // Dates are written as day/month/year without padding and wrapped in
                            // CONVERT with style 103, which SQL Server reads as dd/mm/yyyy, so the
                            // result does not depend on the server's date format.
                            string StrFromDate = (FromDate.Day).ToString() + "/" + (FromDate.Month).ToString() + "/" + (FromDate.Year).ToString();
                            StrFromDate = "CONVERT(Datetime, '" + StrFromDate + "', 103)";

                            //To Date
                            DateTime ToDate = Convert.ToDateTime(filter.Value2);
                            string StrToDate = (ToDate.Day).ToString() + "/" + (ToDate.Month).ToString() + "/" + (ToDate.Year).ToString();
                            StrToDate = "CONVERT(Datetime, '" + StrToDate + "', 103)";

                            if (filter.Operator == rrFilterComparisionOperator.InBetween)
                            {
                                // InBetween compares only the date part of the column, using both
                                // Value and Value2 as bounds.
                                condition.AppendFormat("Convert(Date, {0},103) BETWEEN {1} AND {2} ", filter.Column.Name, StrFromDate, StrToDate);
                            }
                            else if (filter.Operator == rrFilterComparisionOperator.IsNull)
                            {
                                condition.AppendFormat("{0}{1}", filter.Column.Name, " IS NULL");
                            }
                            else
                            {
                                condition.AppendFormat("Convert(Date, {0},103) {1} {2} ", filter.Column.Name, rrFilterCommon.Operator(filter.Operator), StrFromDate);
                            }
                        }
                        else if (filter.Operator == rrFilterComparisionOperator.IsNull || filter.Operator == rrFilterComparisionOperator.InBetween)
                        {
                            // For IsNull and InBetween on other column types the whole clause
                            // comes from FormatValue, with no column name added here.
                            condition.AppendFormat(" {0} ", rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true, null));
                        }
                        else
                        {
                            // Other operators produce "column operator value", with the value
                            // formatted by FormatValue.
                            condition.AppendFormat(
                               "{0} {1} {2}",
                               filter.Column.Name,
                               rrFilterCommon.Operator(filter.Operator),
                               rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true, null));
                        }

                        conditionCount++;
                    }

                    return condition.ToString();
                }
                else
                {
                    // Any type not listed here leaves filterFieldName empty.
                    switch (filterType)
                    {
                        case WizardFilterType.DepartmentWise:
                            filterFieldName = "DepartmentID";
                            break;
                        case WizardFilterType.CategoryWise:
                            filterFieldName = "CategoryID";
                            break;
                        case WizardFilterType.SupplierWise:
                            filterFieldName = "SupplierID";
                            break;
                    }

                    // With ids 3 and 7 checked under DepartmentWise this yields "DepartmentID In
                    // (3,7)"; with no ids checked the list inside the parentheses is empty.
                    condition.AppendFormat("{0} In ({1})", filterFieldName, string.Join(",", ((IStoreGroupAssignWizardViewModel)this).SelectedFilterIds))
                        .ToString();
                    return condition.ToString();

                }
            }
        }

        int IStoreGroupAssignWizardViewModel.MaxPageIndex
        {
            get { return maxPageIndex; }
        }
        int IStoreGroupAssignWizardViewModel.MinPageIndex
        {
            get { return minPageIndex; }
        }

        int IStoreGroupAssignWizardViewModel.PageIndex
        {
            get
            {
                return _pageIndex;
            }
            set
            {
                // Out-of-range values are clamped: 5 becomes 3 and -2 becomes 0, so the tab lookup
                // on the next line always finds a page.
                _pageIndex = Math.Max(Math.Min(value, maxPageIndex), minPageIndex);
                tabSGWizard.Tabs[_pageIndex].Selected = true;
                // Back is off on the first page, and on the last page Next becomes Finish; after
                // that the controller refreshes the header texts for the new page.
                btnBack.Enabled = _pageIndex == minPageIndex ? false : true;
                btnNext.Text = _pageIndex == maxPageIndex ? AppResource.CMD_FINISH : AppResource.CMD_NEXT;
                _controller.RefreshPageHeader();
            }
        }

        WizardFilterType IStoreGroupAssignWizardViewModel.FilterType
        {
            get
            {
                // Only the "Item" entity uses the option set. Its value is one of the
                // WizardFilterType values given to the option items, with DepartmentWise checked
                // at start. Every other entity always uses ApplyFilter.
                if (((IStoreGroupAssignWizardViewModel)this).SelectedEntity.Item1 == "Item")
                {
                    return (WizardFilterType)Convert.ToInt16(_setFilterOptionsPage3.Value);
                }
                else
                {
                    return WizardFilterType.ApplyFilter;
                }
            }
        }

        void IStoreGroupAssignWizardViewModel.SetFilterListBox(IdAndName[] idAndNames)
        {
            // To Set Option Set & Filter pannel ... 
            if (((IStoreGroupAssignWizardViewModel)this).SelectedEntity.Item1 == "Item")
            {
                // The filter tab is chosen by entity in the same way as in InitializeFilter.
                ultraTabFilterControl1.SelectedTab = ultraTabFilterControl1.Tabs["ITEM"];
            }
            else
            {
                ultraTabFilterControl1.SelectedTab = ultraTabFilterControl1.Tabs["OTHER"];
            }

            _listOfFiltersBoxPage3.Items.Clear();
            foreach (var idandName in idAndNames)
            {
                // Each id is stored as the item key in text form; SelectedFilterIds converts it
                // back.
                _listOfFiltersBoxPage3.Items.Add(idandName.Id.ToString(), idandName.Name);
            }

            // All and None are enabled only when the list has at least one entry.
            _buttonAllPage3.Enabled = _buttonNonePage3.Enabled = _listOfFiltersBoxPage3.Items.Count > 0;
        }

        void IStoreGroupAssignWizardViewModel.FinishWizard()
        {
            // Finishing the wizard closes the parent form.
            _parentForm.Close();
        }

        void IStoreGroupAssignWizardViewModel.LoadResult<T>(IEnumerable<T> entries)
        {
            // Existing data bindings are cleared before the grid is bound to the new entries.
            grdResult.DataBindings.Clear();

            grdResult.BeforeCellUpdate += (s, e) =>
            {
            };

            grdResult.InitializeLayout += (s, e) =>
            {
                foreach (var col in e.Layout.Bands[0].Columns)
                {
                    // Every bound column is read-only. The store group columns are added after
                    // binding with AllowEdit, so only their check boxes can change.
                    col.CellActivation = Activation.Disabled;
                    switch (col.Key)
                    {
                        case "ItemLookupCode":
                            col.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                            break;
                        case "Description":
                            col.Header.Caption = AppResource.FLD_ITEM_DESC;
                            break;
                        case "ItemType":
                            // This column gets a caption but is hidden all the same.
                            col.Header.Caption = "Item Type";
                            col.Hidden = true;
                            break;
                        case "SupplierName":
                            col.Header.Caption = "Name";
                            break;
                        case "Address1":
                            col.Header.Caption = "Address";
                            break;
                        case "SyncGuid":
                        case "MappedToGlobalCatalog":
                            col.Hidden = true;
                            break;
                    }
                }

                e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                e.Layout.ViewStyle = ViewStyle.SingleBand;
                e.Layout.GroupByBox.Hidden = true;
                e.Layout.Override.RowSelectors = DefaultableBoolean.True;
            };

            // Binding raises InitializeLayout, so the handler above runs before the store group
            // columns are added.
            grdResult.SetDataBinding(entries, string.Empty);

            var dataSource = _storeGroupControl.StoreGroups.DataSource as IEnumerable<EntityStoreGroupModel>;
            foreach (var esg in dataSource)
            {
                // The existence check stops a second call from adding a duplicate column for the
                // same group.
                if (!grdResult.DisplayLayout.Bands[0].Columns.Exists($"SG_{esg.Code}"))
                {
                    // Each store group gets an unbound short column keyed "SG_{Code}" and
                    // captioned with the Code; TargetStoreGroups and ResultSet read these keys.
                    var column = grdResult.DisplayLayout.Bands[0].Columns.Add($"SG_{esg.Code}", esg.Code);
                    column.CellActivation = Activation.AllowEdit;
                    column.DataType = typeof(short);
                    column.Header.CheckBoxVisibility = HeaderCheckBoxVisibility.Always;
                    column.Header.Fixed = true;
                    column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;

                    // New columns start unchecked in every row.
                    column.SetHeaderCheckedState(grdResult.Rows, false);
                }
            }

            foreach (var esg in dataSource.Where(esg => esg.Status != 0))
            {
                // Groups already chosen on the first page (nonzero Status) are checked in every
                // row by default.
                grdResult.DisplayLayout.Bands[0].Columns[$"SG_{esg.Code}"].SetHeaderCheckedState(grdResult.Rows, true);
            }

            // Next is enabled only when the grid has at least one row to assign.
            btnNext.Enabled = grdResult.Rows.Count > 0;
        }

        #endregion Methods (IStoreGroupAssignWizardViewModel)

        //Event Handlers
        #region Event Handlers

        private async void _parentForm_Load(object sender, EventArgs e)
        {
            // Back is off before the controller starts; the await lets the form stay responsive
            // while the controller loads.
            btnBack.Enabled = false;
            await _controller.InitializeAsync(this);
        }

        /// <summary>
        /// Shared by the All and None buttons to check or clear every entry in the filter list.
        /// </summary>
        private static void CheckAllIn(UltraListView list, bool makeChecked)
        {
            foreach (var item in list.Items)
            {
                item.CheckState = makeChecked ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        #endregion Event Handlers

        //Methods (Initialization) //Initialization
        #region Methods (Initialization)

        UltraLabel lblHeader2;
        /// <summary>
        /// These controls exist only after InitializeComponent has run; every interface member that
        /// touches them depends on it.
        /// </summary>
        UltraLabel lblHeader1;
        UltraLabel ultraLabel1;
        UltraPanel pnlHeader;
        UltraTabControl tabSGWizard;
        UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        UltraTabPageControl ultraTabPageControl1;
        UltraButton btnCancel;
        UltraButton btnBack;
        UltraButton btnNext;
        UltraTabPageControl ultraTabPageControl2;
        UltraTabPageControl ultraTabPageControl3;
        UltraTabPageControl ultraTabPageControl4;
        UltraGrid grdResult;
        UltraPanel ultraPanel1;
        UltraCheckEditor chkIncludeDependancies;
        UltraComboEditor cmbEntityName;
        EntityStoreGroupsUserControl _storeGroupControl;
        RrAdvFilter _advFilter;
        UltraLabel lblProgress;
        UltraPanel panelProgress;
        UltraTabControl ultraTabFilterControl1;
        UltraTabSharedControlsPage ultraTabFilterSharedControlsPage1;
        UltraTabPageControl ultraTabPageFilterControl1;
        UltraTabPageControl ultraTabFilterPageControl2;
        UltraPanel _filterPanel;
        UltraButton _buttonAllPage3;
        UltraButton _buttonNonePage3;
        UltraButton _buttonFilterPage3;
        UltraOptionSet _setFilterOptionsPage3;
        UltraListView _listOfFiltersBoxPage3;
        UltraGrid _ugItemFilterBoxPage3;

        /// <summary>
        /// Builds the whole wizard on the given form and records it as the parent. It nests the
        /// four page tabs (keys destinationStoreGroup, entityToSync, applyFilter, assignSG) and a
        /// two-tab filter control keyed "ITEM" and "OTHER", which InitializeFilter and
        /// SetFilterListBox select by key. It wires the buttons and the filter option events, then
        /// subscribes to the form's Load at the very end. Layout is suspended while controls are
        /// added and resumed afterwards. It must be called once, before the form is shown.
        /// </summary>
        public void InitializeComponent(StoreGroupAssignWizardForm form)
        {
            _parentForm = form;

            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();

            ultraTabPageControl1 = new UltraTabPageControl();

            _storeGroupControl = new EntityStoreGroupsUserControl();
            ultraTabPageControl2 = new UltraTabPageControl();
            cmbEntityName = new UltraComboEditor();
            chkIncludeDependancies = new UltraCheckEditor();
            ultraTabPageControl3 = new UltraTabPageControl();
            _advFilter = new RrAdvFilter();
            lblHeader2 = new UltraLabel();
            lblHeader1 = new UltraLabel();
            ultraLabel1 = new UltraLabel();
            ultraTabPageControl4 = new UltraTabPageControl();
            grdResult = new UltraGrid();
            tabSGWizard = new UltraTabControl();
            ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            btnNext = new UltraButton();
            btnBack = new UltraButton();
            btnCancel = new UltraButton();
            ultraPanel1 = new UltraPanel();
            pnlHeader = new UltraPanel();
            ultraTabPageFilterControl1 = new UltraTabPageControl();
            _filterPanel = new UltraPanel();
            _setFilterOptionsPage3 = new UltraOptionSet();
            _listOfFiltersBoxPage3 = new UltraListView();
            _ugItemFilterBoxPage3 = new UltraGrid();
            _buttonNonePage3 = new UltraButton();
            _buttonAllPage3 = new UltraButton();
            _buttonFilterPage3 = new UltraButton();
            ultraTabFilterPageControl2 = new UltraTabPageControl();
            ultraTabFilterControl1 = new UltraTabControl();
            ultraTabFilterSharedControlsPage1 = new UltraTabSharedControlsPage();
            ultraTabPageFilterControl1.SuspendLayout();
            _filterPanel.ClientArea.SuspendLayout();
            _filterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._setFilterOptionsPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._listOfFiltersBoxPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ugItemFilterBoxPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabFilterControl1)).BeginInit();
            ultraTabFilterControl1.SuspendLayout();
            ultraTabPageControl1.SuspendLayout();
            ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbEntityName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkIncludeDependancies)).BeginInit();
            ultraTabPageControl3.SuspendLayout();
            ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabSGWizard)).BeginInit();
            tabSGWizard.SuspendLayout();
            ultraTabSharedControlsPage1.SuspendLayout();
            ultraPanel1.ClientArea.SuspendLayout();
            ultraPanel1.SuspendLayout();
            pnlHeader.ClientArea.SuspendLayout();
            pnlHeader.SuspendLayout();
            _parentForm.SuspendLayout();
            //
            // ultraTabPageFilterControl1
            // 
            this.ultraTabPageFilterControl1.Controls.Add(this._filterPanel);
            this.ultraTabPageFilterControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageFilterControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageFilterControl1.Size = new System.Drawing.Size(380, 347);
            // 
            // _filterPanel
            // 
            this._filterPanel.ClientArea.Controls.Add(this._setFilterOptionsPage3);
            this._filterPanel.ClientArea.Controls.Add(this._buttonNonePage3);
            this._filterPanel.ClientArea.Controls.Add(this._buttonAllPage3);
            this._filterPanel.ClientArea.Controls.Add(this._buttonFilterPage3);
            this._filterPanel.ClientArea.Controls.Add(this._listOfFiltersBoxPage3);
            this._filterPanel.ClientArea.Controls.Add(this._ugItemFilterBoxPage3);
            this._filterPanel.Location = new System.Drawing.Point(12, 17);
            this._filterPanel.Margin = new Padding(0);
            this._filterPanel.Name = "_page3";
            this._filterPanel.Dock = DockStyle.Fill;
            this._filterPanel.TabIndex = 4;
            // 
            // _setFilterOptionsPage3
            // 
            this._setFilterOptionsPage3.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._setFilterOptionsPage3.CheckedIndex = 0;
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem
            {
                CheckState = System.Windows.Forms.CheckState.Checked,
                DataValue = WizardFilterType.DepartmentWise,
                DisplayText = _CentralResource.LBL_DEPARTMENTWISE_ITEMS,
            };
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem
            {
                DataValue = WizardFilterType.CategoryWise,
                DisplayText = _CentralResource.LBL_CATEGORYWISE_ITEMS,
            };
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem
            {
                DataValue = WizardFilterType.SupplierWise,
                DisplayText = _CentralResource.LBL_SUPPLIERWISE_ITEMS,
            };

            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem
            {
                DataValue = WizardFilterType.ApplyFilter,
                DisplayText = _CentralResource.LBL_ITEMFILTER,
            };
            this._setFilterOptionsPage3.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8});
            this._setFilterOptionsPage3.ItemSpacingVertical = 8;
            this._setFilterOptionsPage3.Location = new System.Drawing.Point(30, 19);
            this._setFilterOptionsPage3.Name = "_setFilterOptionsPage3";
            this._setFilterOptionsPage3.Size = new System.Drawing.Size(200, 110);
            this._setFilterOptionsPage3.TabIndex = 0;
            this._setFilterOptionsPage3.Text = _CentralResource.LBL_DEPARTMENTWISE_ITEMS;
            this._setFilterOptionsPage3.ValueChanged += new System.EventHandler(this.OnFilterOptionValueChanged);
            // 
            // _listOfFiltersBoxPage3
            // 
            this._listOfFiltersBoxPage3.Location = new System.Drawing.Point(30, 153);
            this._listOfFiltersBoxPage3.Name = "_listOfFiltersBoxPage3";
            this._listOfFiltersBoxPage3.Size = new System.Drawing.Size(300, 111);
            this._listOfFiltersBoxPage3.TabIndex = 1;
            this._listOfFiltersBoxPage3.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this._listOfFiltersBoxPage3.ViewSettingsList.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this._listOfFiltersBoxPage3.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // _ugItemFilterBoxPage3
            //
            appearance8.TextHAlignAsString = "Left";
            this._ugItemFilterBoxPage3.DisplayLayout.Override.HeaderAppearance = appearance8;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance5.BorderColor = System.Drawing.Color.Silver;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.RowAppearance = appearance5;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLight;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.TemplateAddRowAppearance = appearance7;
            this._ugItemFilterBoxPage3.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this._ugItemFilterBoxPage3.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this._ugItemFilterBoxPage3.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this._ugItemFilterBoxPage3.DisplayLayout.GroupByBox.Hidden = true;
            this._ugItemFilterBoxPage3.DisplayLayout.Bands[0].HeaderVisible = false;
            this._ugItemFilterBoxPage3.Location = new System.Drawing.Point(30, 153);
            this._ugItemFilterBoxPage3.Name = "_ugItemFilterBoxPage3";
            this._ugItemFilterBoxPage3.Size = new System.Drawing.Size(300, 111);
            this._ugItemFilterBoxPage3.TabIndex = 0;
            this._ugItemFilterBoxPage3.Visible = false;
            this._ugItemFilterBoxPage3.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._ugItemFilterBoxPage3_InitializeLayout);
            // 
            // _buttonNonePage3
            // 
            this._buttonNonePage3.Location = new System.Drawing.Point(106, 270);
            this._buttonNonePage3.Name = "_buttonNonePage3";
            this._buttonNonePage3.Size = new System.Drawing.Size(70, 23);
            this._buttonNonePage3.TabIndex = 2;
            this._buttonNonePage3.Text = "None";
            this._buttonNonePage3.Click += new System.EventHandler((s, e) => CheckAllIn(_listOfFiltersBoxPage3, false));
            // 
            // _buttonAllPage3
            // 
            this._buttonAllPage3.Location = new System.Drawing.Point(30, 270);
            this._buttonAllPage3.Name = "_buttonAllPage3";
            this._buttonAllPage3.Size = new System.Drawing.Size(70, 23);
            this._buttonAllPage3.TabIndex = 3;
            this._buttonAllPage3.Text = "All";
            this._buttonAllPage3.Click += new System.EventHandler((s, e) => CheckAllIn(_listOfFiltersBoxPage3, true));
            // 
            // _buttonFilterPage3
            // 
            this._buttonFilterPage3.Location = new System.Drawing.Point(260, 270);
            this._buttonFilterPage3.Name = "_buttonFilterPage3";
            this._buttonFilterPage3.Size = new System.Drawing.Size(70, 23);
            this._buttonFilterPage3.TabIndex = 4;
            this._buttonFilterPage3.Text = "Filter";
            this._buttonFilterPage3.Visible = false;
            this._buttonFilterPage3.Click += new System.EventHandler(this._buttonFilterPage3_Click);



            // 
            // ultraTabFilterPageControl2
            // 
            this.ultraTabFilterPageControl2.Controls.Add(this._advFilter);
            this.ultraTabFilterPageControl2.Location = new System.Drawing.Point(0, 0);
            this.ultraTabFilterPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabFilterPageControl2.Size = new System.Drawing.Size(384, 347);
            // 
            // ultraTabFilterControl1
            // 
            this.ultraTabFilterControl1.Controls.Add(this.ultraTabFilterSharedControlsPage1);
            this.ultraTabFilterControl1.Controls.Add(this.ultraTabPageFilterControl1);
            this.ultraTabFilterControl1.Controls.Add(this.ultraTabFilterPageControl2);
            this.ultraTabFilterControl1.Location = new System.Drawing.Point(240, 60);
            this.ultraTabFilterControl1.Name = "ultraTabControl1";
            this.ultraTabFilterControl1.SharedControlsPage = this.ultraTabFilterSharedControlsPage1;
            this.ultraTabFilterControl1.Size = new System.Drawing.Size(380,340);
            this.ultraTabFilterControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
            this.ultraTabFilterControl1.TabIndex = 0;
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab
            {
                TabPage = this.ultraTabPageFilterControl1,
                Text = "tab1",
                Key = "ITEM",
            };
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab
            {
                TabPage = this.ultraTabFilterPageControl2,
                Key = "OTHER",
                Text = "tab2",
            };

            this.ultraTabFilterControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabFilterSharedControlsPage1
            // 
            this.ultraTabFilterSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabFilterSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabFilterSharedControlsPage1.Size = new System.Drawing.Size(380, 347);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this._storeGroupControl);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(780, 367);
            // 
            // _storeGroupControl
            // 
            this._storeGroupControl.Location = new System.Drawing.Point(181, 72);
            this._storeGroupControl.Name = nameof(_storeGroupControl);
            this._storeGroupControl.Size = new System.Drawing.Size(480, 271);
            this._storeGroupControl.TabIndex = 0;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.cmbEntityName);
            this.ultraTabPageControl2.Controls.Add(this.chkIncludeDependancies);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(780, 367);
            // 
            // cmbEntityName
            // 
            this.cmbEntityName.Location = new System.Drawing.Point(125, 92);
            this.cmbEntityName.Name = "cmbEntityName";
            this.cmbEntityName.Size = new System.Drawing.Size(364, 21);
            this.cmbEntityName.TabIndex = 2;
            // 
            // chkIncludeDependancies
            // 
            this.chkIncludeDependancies.AutoSize = true;
            this.chkIncludeDependancies.Checked = true;
            this.chkIncludeDependancies.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeDependancies.Location = new System.Drawing.Point(125, 132);
            this.chkIncludeDependancies.Name = "chkIncludeDependancies";
            this.chkIncludeDependancies.Size = new System.Drawing.Size(131, 17);
            this.chkIncludeDependancies.TabIndex = 3;
            this.chkIncludeDependancies.Text = _CentralResource.LBL_INCLUDE_DEPENDANCIES;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraTabFilterControl1);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(780, 367);
            // 
            // _advFilter
            // 
            this._advFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left));
            this._advFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._advFilter.Location = new System.Drawing.Point(0, 0);
            this._advFilter.Name = "_advFilter";
            this._advFilter.Size = new System.Drawing.Size(373, 270);
            this._advFilter.Dock = DockStyle.Fill;
            this._advFilter.TabIndex = 4;
            // 
            // lblHeader2
            // 
            this.lblHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblHeader2.Location = new System.Drawing.Point(22, 24);
            this.lblHeader2.Name = nameof(lblHeader2);
            this.lblHeader2.Size = new System.Drawing.Size(747, 29);
            this.lblHeader2.TabIndex = 1;
            this.lblHeader2.Text = _CentralResource.LBL_HEADER2;
            // 
            // lblHeader1
            // 
            this.lblHeader1.AutoSize = true;
            this.lblHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblHeader1.Location = new System.Drawing.Point(22, 3);
            this.lblHeader1.Name = nameof(lblHeader1);
            this.lblHeader1.Size = new System.Drawing.Size(49, 14);
            this.lblHeader1.TabIndex = 1;
            this.lblHeader1.Text = _CentralResource.LBL_HEADER1;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraLabel1.Location = new System.Drawing.Point(2, 59);
            this.ultraLabel1.Name = nameof(ultraLabel1);
            this.ultraLabel1.Size = new System.Drawing.Size(776, 1);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "ultraLabel1";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.grdResult);
            this.ultraTabPageControl4.Controls.Add(this.pnlHeader);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(780, 367);
            // 
            // grdResult
            // 
            this.grdResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdResult.DisplayLayout.Appearance = appearance1;
            this.grdResult.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdResult.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdResult.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdResult.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdResult.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdResult.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdResult.DisplayLayout.MaxColScrollRegions = 1;
            this.grdResult.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdResult.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance9.BackColor = System.Drawing.SystemColors.Highlight;
            appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdResult.DisplayLayout.Override.ActiveRowAppearance = appearance9;
            this.grdResult.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdResult.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this.grdResult.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdResult.DisplayLayout.Override.CellAppearance = appearance11;
            this.grdResult.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            this.grdResult.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.grdResult.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this.grdResult.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.grdResult.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.grdResult.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance25.BackColor = System.Drawing.SystemColors.Window;
            appearance25.BorderColor = System.Drawing.Color.Silver;
            this.grdResult.DisplayLayout.Override.RowAppearance = appearance25;
            this.grdResult.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdResult.DisplayLayout.Override.TemplateAddRowAppearance = appearance27;
            this.grdResult.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.grdResult.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.grdResult.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this.grdResult.Location = new System.Drawing.Point(3, 20);
            this.grdResult.Name = nameof(grdResult);
            this.grdResult.Size = new System.Drawing.Size(774, 334);
            this.grdResult.TabIndex = 1;
            this.grdResult.Text = "ultraGrid1";
            // 
            // tabSGWizard
            // 
            this.tabSGWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSGWizard.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabSGWizard.Controls.Add(this.ultraTabPageControl1);
            this.tabSGWizard.Controls.Add(this.ultraTabPageControl2);
            this.tabSGWizard.Controls.Add(this.ultraTabPageControl3);
            this.tabSGWizard.Controls.Add(this.ultraTabPageControl4);
            this.tabSGWizard.Location = new System.Drawing.Point(6, 3);
            this.tabSGWizard.Name = nameof(tabSGWizard);
            this.tabSGWizard.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlHeader});
            this.tabSGWizard.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabSGWizard.Size = new System.Drawing.Size(780, 367);
            this.tabSGWizard.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
            this.tabSGWizard.TabIndex = 0;
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab
            {
                Key = "destinationStoreGroup",
                TabPage = this.ultraTabPageControl1,
                Text = _CentralResource.LBL_DESTINATIONSTOREGROUP,
            };
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab
            {
                Key = "entityToSync",
                TabPage = this.ultraTabPageControl2,
                Text = _CentralResource.LBL_ENTITY_TOSYNC,
            };
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab
            {
                Key = "applyFilter",
                TabPage = this.ultraTabPageControl3,
                Text = _CentralResource.LBL_APPLYFILTER,
            };
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab
            {
                Key = "assignSG",
                TabPage = this.ultraTabPageControl4,
                Text = _CentralResource.LBL_ASSIGN_SG,
            };
            
            this.tabSGWizard.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab4,
            ultraTab7,
            ultraTab8,
            ultraTab9});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.pnlHeader);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(780, 367);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(587, 376);
            this.btnNext.Name = nameof(btnNext);
            this.btnNext.Size = new System.Drawing.Size(94, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = AppResource.BTN_NEXT;
            this.btnNext.Click += new System.EventHandler(this.onNextPageClickAsync);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Location = new System.Drawing.Point(487, 376);
            this.btnBack.Name = nameof(btnBack);
            this.btnBack.Size = new System.Drawing.Size(94, 23);
            this.btnBack.TabIndex = 1;
            this.btnBack.Text = AppResource.BTN_BACK;
            this.btnBack.Click += new System.EventHandler(this.onBackButtonClickAsync);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(687, 376);
            this.btnCancel.Name = nameof(btnCancel);
            this.btnCancel.Size = new System.Drawing.Size(94, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = AppResource.BTN_CANCEL;
            this.btnCancel.Click += new System.EventHandler(this.onCancelClickAsync);
            // 
            // ultraPanel1
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.btnCancel);
            this.ultraPanel1.ClientArea.Controls.Add(this.tabSGWizard);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnBack);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnNext);
            this.ultraPanel1.Location = new System.Drawing.Point(6, 3);
            this.ultraPanel1.Name = nameof(ultraPanel1);
            this.ultraPanel1.Size = new System.Drawing.Size(790, 404);
            this.ultraPanel1.TabIndex = 3;
            // 
            // pnlHeader
            // 
            // 
            // pnlHeader.ClientArea
            // 
            this.pnlHeader.ClientArea.Controls.Add(this.lblHeader2);
            this.pnlHeader.ClientArea.Controls.Add(this.ultraLabel1);
            this.pnlHeader.ClientArea.Controls.Add(this.lblHeader1);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = nameof(pnlHeader);
            this.pnlHeader.Size = new System.Drawing.Size(780, 63);
            this.pnlHeader.TabIndex = 2;
            // 
            // StoreGroupAssignWizardForm
            // 
            this._parentForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._parentForm.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._parentForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._parentForm.ClientSize = new System.Drawing.Size(800, 411);
            this._parentForm.Controls.Add(this.ultraPanel1);
            this._parentForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._parentForm.MaximizeBox = false;
            this._parentForm.MinimizeBox = false;
            this._parentForm.Name = "StoreGroupAssignWizardForm";
            this._parentForm.Text = _CentralResource.LBL_STORE_GROUP_WIZARD;

            ultraTabPageControl1.ResumeLayout(false);
            ultraTabPageControl2.ResumeLayout(false);
            ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbEntityName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkIncludeDependancies)).EndInit();
            ultraTabPageControl3.ResumeLayout(false);
            ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grdResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabSGWizard)).EndInit();
            tabSGWizard.ResumeLayout(false);
            ultraTabSharedControlsPage1.ResumeLayout(false);
            ultraPanel1.ClientArea.ResumeLayout(false);
            ultraPanel1.ResumeLayout(false);
            pnlHeader.ClientArea.ResumeLayout(false);
            pnlHeader.ClientArea.PerformLayout();
            pnlHeader.ResumeLayout(false);
            ultraTabPageFilterControl1.ResumeLayout(false);
            _filterPanel.ClientArea.ResumeLayout(false);
            _filterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._setFilterOptionsPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._listOfFiltersBoxPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ugItemFilterBoxPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabFilterControl1)).EndInit();
            ultraTabFilterControl1.ResumeLayout(false);
            this._parentForm.ResumeLayout(false);
            this._parentForm.ResumeLayout(false);
            _parentForm.Load += _parentForm_Load;
        }

        #endregion Methods (Initialization)




        /// <summary>
        /// Opens the item filter dialog on the item table schema that the controller supplies. The
        /// Filter button that raises this is visible only while the Apply Filter option is chosen.
        /// </summary>
        private void _buttonFilterPage3_Click(object sender, EventArgs e)
        {
            var popupDetail = new PopUpDetailContext { DataSource = DataSourceKind.RrtableCommon };
            popupDetail.rrtable = _controller.GetItemTableFilterSchema();
            using (var form = new Central.Manager.WinUI.Forms.ItemFilter(popupDetail))
            {
                // Conditions are normalised before being handed to the dialog, so Value2 is zero
                // for every condition that does not use a second operand.
                PrepareFilterConditions();
                form._filters = _rrFilterConditionsEdit;

                // On OK the returned conditions replace the stored ones and are shown in the
                // condition grid, which FilterCondition later reads; on Cancel nothing changes.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    _listOfFiltersBoxPage3.Items.Clear();
                    _rrFilterConditionsEdit = form._filters;
                    _ugItemFilterBoxPage3.DataSource = _rrFilterConditionsEdit;
                }
            }
        }

        /// <summary>
        /// Shows only the Name and Filter columns, both read-only and shaded; Group and every other
        /// column are hidden.
        /// </summary>
        private void _ugItemFilterBoxPage3_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Appearance.BackColor = System.Drawing.Color.White;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.Bands[0].ColHeadersVisible = false;
            e.Layout.Override.HeaderClickAction = HeaderClickAction.Select;
            e.Layout.MaxRowScrollRegions = 1;

            foreach (var col in e.Layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "Group":
                        col.Header.Caption = AppResource.COL_GROUP_ID;
                        col.CellActivation = Activation.Disabled;
                        col.Hidden = true;
                        break;
                    case "Name":
                        col.Header.Caption = AppResource.FRM_SELECT_NAME;
                        col.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                        col.CellActivation = Activation.Disabled;
                        break;
                    case "Filter":
                        col.Header.Caption = AppResource.LBL_FILTER;
                        col.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                        col.CellActivation = Activation.Disabled;
                        break;
                    default:
                        col.Hidden = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Does nothing when there are no stored conditions. Otherwise it edits the conditions and
        /// writes the result back through Copy.
        /// </summary>
        private void PrepareFilterConditions()
        {
            if (_rrFilterConditionsEdit != null && _rrFilterConditionsEdit.Count > 0)
            {
                var filters = _rrFilterConditionsEdit.GetFilters();
                foreach (var filter in filters)
                {
                    // A second operand is only kept for Date and DateTime columns and InBetween.
                    // Every other condition has Value2 reset to 0.
                    if (filter.Column.Type != rrTableColumnType.Date && filter.Column.Type != rrTableColumnType.DateTime && filter.Operator != rrFilterComparisionOperator.InBetween)
                    {
                        filter.Value2 = 0;
                    }
                }

                _rrFilterConditionsEdit.Copy(filters);
            }
        }

        private async void OnFilterOptionValueChanged(object sender, EventArgs e)
        {
            // Switching to Apply Filter shows the Filter button and the condition grid and hides
            // the id list with its All and None buttons; any other option does the reverse.
            var selValue = (WizardFilterType)_setFilterOptionsPage3.Value;

            _buttonFilterPage3.Visible = _ugItemFilterBoxPage3.Visible = selValue == WizardFilterType.ApplyFilter;
            _buttonAllPage3.Visible = _buttonNonePage3.Visible = _listOfFiltersBoxPage3.Visible = !_buttonFilterPage3.Visible;

            // The controller then prepares the filter list for the newly chosen type.
            await _controller.PrepareFilterListAsync(selValue);
        }
        private async void GrdResult_AfterRowRegionScroll(object sender, RowScrollRegionEventArgs e)
        {
        }

        /// <summary>
        /// The controller either moves to the next page or returns an error text. The wait cursor
        /// covers only the awaited call, and the message box appears after the cursor is restored.
        /// </summary>
        private async void onNextPageClickAsync(object sender, EventArgs e)
        {
            var message = string.Empty;
            using (new WaitCursor(_parentForm))
            {
                message = await _controller.NextPageOrGetErrorMessageAsync();
            }

            if (!string.IsNullOrEmpty(message))
            {
                MessageBox.Show(message, _CentralResource.LBL_STOREGROUP_ASSIGNWIZARD);
            }
        }

        /// <summary>
        /// Cancel closes the parent form and resets its cursor.
        /// </summary>
        private async void onCancelClickAsync(object sender, EventArgs e)
        {
            _parentForm.Close();
            _parentForm.Cursor = Cursors.Default;
            await Task.FromResult(0);
        }

        private async void onBackButtonClickAsync(object sender, EventArgs e)
        {
            _parentForm.Cursor = Cursors.Default;
            await _controller.OnPreviousPageAsync();
            // Next is re-enabled after going back because InitProcess and LoadResult may have
            // disabled it.
            btnNext.Enabled = true;
        }
    }
}
