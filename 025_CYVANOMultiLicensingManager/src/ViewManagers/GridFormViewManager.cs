/*
 * Builds a list window in code and connects it to a grid controller. The window holds a grid, a
 * search box, a status bar and a ribbon toolbar on a GridForm, and the controller reaches these
 * controls through the IGridFormViewModel and IGridFormWithBasicFilterViewModel interfaces. The
 * data-source kind and basic filter are set first, through ForDataKind or
 * IViewManagerV2.Initialize. Initialize(form, container) then picks a controller and a sub-view
 * manager for that kind, builds and lays out the controls, and starts a refresh. The controller
 * reads search text, filter status and store position back from this object and returns rows
 * through GridDataSource, which also updates the entry count. Grid events and toolbar clicks are
 * passed on to the controller or to the sub-view manager.
 */
using MELDADEX.Central.Manager.ViewModels;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CYVANO.MultiLicensingManager.Extensions;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Properties;
using CYVANO.MultiLicensingManager.UiControllers;
using CYVANO.MultiLicensingManager.ViewModels;
using CYVANO.MultiLicensingManager.WinBase;
using L = System.Drawing;

namespace CYVANO.MultiLicensingManager.ViewManagers
{
    public class GridFormViewManager: IViewManager<GridForm>, IViewManagerV2, IGridFormWithBasicFilterViewModel, IGridFormViewModel
    {

        /// <summary>
        /// Used as the kind when neither ForDataKind nor IViewManagerV2.Initialize runs before
        /// Initialize. Initialize reads it to choose both the controller and the sub-view manager
        /// type.
        /// </summary>
        private DataSourceKind _dataSourceKind = DataSourceKind.Stocktake;
        /// <summary>
        /// Sub-type string stored with the kind and exposed read-only as BasicFilter. It is null
        /// when ForDataKind is called without its second argument.
        /// </summary>
        private string _basicFilter;

        /// <summary>
        /// Holds string keys only, and being abstract it cannot be created. The tool keys are
        /// looked up in _ultraTB.Tools, and the "RecAdd" and "RecEdit" ButtonTools built in
        /// InitializeComponents use the same literals.
        /// </summary>
        abstract private class Constants
        {
            /// <summary>
            /// Key given to the third status bar panel, the spring-sized one.
            /// </summary>
            public const string STATUS_COMPONENT_THREE = "FL";

            public const string FILE_EXIT = "FileExit";
            public const string RECEIPT_ADD = "RecAdd";
            public const string RECEIPT_EDIT = "RecEdit";
            public const string RECEIPT_COPY = "RecCopy";
            public const string RECEIPT_DELETE = "RecDel";
            public const string CMB_STORE_LIST = "cmbStoreList";
            public const string CMB_FILTER = "cmbFilter";
        }

        private readonly GridControllerLocator _controllerLocator;
        private readonly ICustomCaptionQueries _ccq;
        private readonly IServiceFactory _serviceFactory;
        /// <summary>
        /// Set only when Initialize gets past the HandHeld check and the type lookup. Otherwise it
        /// stays null, so the handlers that use it rely on a full Initialize.
        /// </summary>
        private IGridSubViewManger _subViewManager;
        /// <summary>
        /// Set at the start of Initialize, even for the HandHeld kind, which returns before any
        /// controls are built.
        /// </summary>
        private IGridController _controller;

        //  Declare controls
        private UltraToolbarsManager _ultraTB;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private UltraButton _cmdOK;
        private UltraButton _cmdCancel;
        private UltraGrid _listGrid;
        private Panel _pnlSearch;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtSearch;
        private Label _lblSearch;
        /// <summary>
        /// Created when the field is initialised, unlike the other controls, which wait for
        /// CreateComponents. The GridDataSource setter writes the row count here, and
        /// InitializeComponents adds it as the first status bar panel.
        /// </summary>
        private UltraStatusPanel ultraStatusPanel1 = new UltraStatusPanel();
        private GridForm _form;
        private Panel _pnlList0;
        private Panel _pnlList1;
        private Panel _pnlList2;
        private Panel _pnlCommand;
        private UltraStatusBar _ultraSB;

        /// <summary>
        /// Prefix for the count text. The first panel's starting text at design time is the same
        /// literal, set separately.
        /// </summary>
        private static string strEntries = "Entries: ";

        /// <summary>
        /// Only stores dependencies. No controls or controller exist until Initialize(form,
        /// container) runs.
        /// </summary>
        public GridFormViewManager(GridControllerLocator controllerLocator
            , ICustomCaptionQueries ccq
            , IServiceFactory serviceFactory
        )
        {
            _controllerLocator = controllerLocator;
            _ccq = ccq;
            _serviceFactory = serviceFactory;
        }

        DataSourceKind IGridFormViewModel.DataSourceKind => _dataSourceKind;

        object IGridFormViewModel.GridDataSource
        {
            get => _listGrid.DataSource;
            // Assigning rebinds the grid, and the status text is then built from the grid's row
            // count after the binding. For example, binding 42 rows shows "Entries: 42".
            set
            {
                _listGrid.DataSource = value;
                ultraStatusPanel1.Text =
                    $"{strEntries}{_listGrid.Rows.Count}";
            }
        }

        StatusInfo IGridFormViewModel.GridStatus
        {
            // Reads the filter combo tool's selected item and casts its DataValue to StatusInfo. A
            // combo tool with key cmbFilter must exist and have a selected item, because a null
            // SelectedItem fails on .DataValue.
            get => (StatusInfo) ((ValueListItem) ((ComboBoxTool) _ultraTB.Tools[Constants.CMB_FILTER]).SelectedItem)
                .DataValue;
        }

        int IGridFormViewModel.StoreID
        {
            // Returns the combo's selected position, not a value stored in the item. A caller that
            // needs a store key has to map it from the list order.
            get => ((ComboBoxTool) _ultraTB.Tools[Constants.CMB_STORE_LIST]).SelectedIndex;
        }

        string IGridFormViewModel.SearchText
        {
            get => _txtSearch.Text;
            set => _txtSearch.Text = value;
        }

        string IGridFormViewModel.SearchLabel
        {
            get => _lblSearch.Text;
            set {
                // A non-empty value is wrapped in parentheses, so "Name" gives "Find ( Name )".
                // Null or empty gives plain "Find", since concatenating null adds nothing. The
                // getter returns the whole label text, not the value that was set.
                string v = !string.IsNullOrEmpty(value) ? " ( " + value +" )" : value;
                _lblSearch.Text = "Find" + v;
            }
        }

        string IGridFormWithBasicFilterViewModel.BasicFilter => _basicFilter;

        /// <summary>
        /// Toolbar and Grid hand out the raw controls as object, so consumers cast them to
        /// UltraToolbarsManager and UltraGrid.
        /// </summary>
        object IGridFormWithBasicFilterViewModel.Toolbar => _ultraTB;

        object IGridFormWithBasicFilterViewModel.Grid => _listGrid;

        /// <summary>
        /// Replaces the band 0 sort with a single column; clearing first drops any earlier sort
        /// keys. For example, ("Date", true) leaves the band sorted only by Date, descending.
        /// </summary>
        void IGridFormViewModel.AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc)
        {
            var sortedColumns = _listGrid.DisplayLayout.Bands[0].SortedColumns;
            sortedColumns.Clear();
            sortedColumns.Add(selectedColumnKey, isSelectedColumnDesc);
        }

        /// <summary>
        /// Searches the band 0 columns by key and returns null when no column has that key.
        /// </summary>
        Type IGridFormViewModel.GetColumnType(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
                .FirstOrDefault(c => c.Key == columnKey)?.DataType;
        }

        /// <summary>
        /// Same lookup as GetColumnType. Returns null when the column is absent or has no header.
        /// </summary>
        string IGridFormViewModel.GetColumnCaption(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
                .FirstOrDefault(c => c.Key == columnKey)?.Header?.Caption; 
        }

        /// <summary>
        /// Scans the top-level rows in order and stops at the first row that passes two tests: its
        /// RowIdKey value converts to recordId, and the controller accepts the row's data as
        /// selectable. Convert.ToInt32(null) yields 0, so a row without the id column matches
        /// recordId 0. If nothing matches, the selection stays unchanged.
        /// </summary>
        void IGridFormViewModel.SelectRecordWithID(int recordId)
        {
            foreach (var row in _listGrid.Rows)
            {
                if (Convert.ToInt32(GetRowFieldValue(row, _controller.RowIdKey)) == recordId && _controller.IsRowSelectable(GetDataByRow(row)))
                {
                    // Deactivates the current row before the selection is reset. The match then
                    // ends up as both the only selected row and the active row, and it is scrolled
                    // into view.
                    _listGrid.ActiveRow = null;

                    _listGrid.Selected.Rows.Clear();
                    _listGrid.Selected.Rows.Add(row);
                    _listGrid.ActiveRow = row;
                    _listGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);

                    // Returns after the first match, so at most one row is selected, in line with
                    // the single-row selection set in the layout handler.
                    return;
                }

            }
        }

        /// <summary>
        /// Linear search over the row's cells by column key. Returns null when the row has no such
        /// column.
        /// </summary>
        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            var cell = row.Cells.Cast<UltraGridCell>().FirstOrDefault(c => c.Column.Key == fieldKey);

            return cell?.Value;
        }


        /// <summary>
        /// Runs on the form's Shown event. The controller is initialised with this object as its
        /// view model, and only then is its Title copied into the caption.
        /// </summary>
        private async Task OnFormShownAsync()
        {
            await _controller.InitializeAsync(this);
            _form.Text = _controller.Title;
        }

        /// <summary>
        /// Turns the grid's pending sort columns into KeyAndOrder pairs, each holding the key and a
        /// descending flag. With HeaderClickAction.ExternalSortSingle set in the layout handler,
        /// the grid only changes the indicators, and ordering the rows is left to the controller.
        /// </summary>
        private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            _controller.OnBeforeSortChange(e.SortedColumns.Cast<UltraGridColumn>().Select(sc => new KeyAndOrder(sc.Key, sc.SortIndicator == SortIndicator.Descending)).ToArray());
        }

        private void OnGridRowDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // Passes the active row's data as a column-to-value dictionary. This is null when no
            // row is active.
            _subViewManager.EditRecord(GetSelectedRow());
        }


        private void OnSearchValueChanged(object sender, EventArgs e)
        {
            // Runs on every change to the search text. The controller reads the new text back
            // through SearchText.
            _controller.OnSearchValueChanged();
        }

        private async Task OnActiveInactiveFilterChangedAsync(StatusInfo status)
        {
            await _controller.RefreshDataAsync();
        }

        private async Task CmbStoreList_ToolValueChanged()
        {
            await _controller.RefreshDataAsync();
        }

        /// <summary>
        /// Public entry point that refreshes through the controller and then re-reads Title, since
        /// the caption may depend on the data. Because the method is async void, callers cannot
        /// await it, and exceptions surface on the UI synchronization context.
        /// </summary>
        public async void ReloadDataAsync()
        {
                await _controller.RefreshDataAsync();

                _form.Text = _controller.Title;
        }

        private async void InitializeToolbarComponents()
        {
        }

        private Task RefreshDataAsync()
        {
            // Reads the filter status the same way GridStatus does, so it has the same
            // precondition on the cmbFilter tool.
            var cmbFilter = (ComboBoxTool) _ultraTB.Tools[Constants.CMB_FILTER];
            return OnActiveInactiveFilterChangedAsync((StatusInfo) ((ValueListItem) cmbFilter.SelectedItem).DataValue);
        }

        /// <summary>
        /// Deletes the active row after confirmation and refreshes the list. A false result from
        /// the controller shows an error but still refreshes. An exception shows its message and
        /// skips the refresh.
        /// </summary>
        private async void OnGridRowsDeleteAsync(object sender, ToolClickEventArgs e)
        {
            // Promotes the active row to selected, so a row that has focus but is not highlighted
            // still counts for the emptiness check below.
            if (_listGrid.ActiveRow != null)
                _listGrid.ActiveRow.Selected = true;
            if (_listGrid.Selected.Rows.Count == 0)
            {
                return;
            }

            // Yes is the default button, so pressing Enter confirms the delete.
            if (MessageBox.Show(Resource1.MSG_SHIPPING_DELETE, Application.ProductName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.No)
                return;

            try
            {
                // Passes the active row's data, not the Selected collection. This matches because
                // the layout handler allows only one selected row.
                if (!await _controller.DeleteDataAsync(GetSelectedRow()))
                {
                    MessageBox.Show(Resource1.CannotDeleteRecord, Resource1.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resource1.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            await RefreshDataAsync();
        }

        /// <summary>
        /// Runs whenever the grid raises InitializeLayout, which includes rebinding. It overrides
        /// some settings from InitializeComponents: header clicks become external single sort
        /// instead of SortMulti, and cell clicks select the row instead of editing. AllowUpdate is
        /// false, so the grid is read-only. The sub-view manager then gets the layout for
        /// kind-specific changes.
        /// </summary>
        private async void OnListGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            e.Layout.Override.AllowUpdate = DefaultableBoolean.False;
            e.Layout.Override.SelectTypeRow = SelectType.Single;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;

            await _subViewManager.OnListGridInitializeLayoutAsync(e.Layout);
        }


        /// <summary>
        /// Must follow ForDataKind or IViewManagerV2.Initialize, because it reads the kind set
        /// there. The order matters: _form is assigned before GetGridSubViewManager, which may
        /// close it. Controls are created, then placed on the form, then configured. The sub-view
        /// manager is initialised only after the controls exist.
        /// </summary>
        public void Initialize(GridForm form, IContainer container)
        {
            _form = form;
            _controller = _controllerLocator.GetController(_dataSourceKind);

            // Compares the enum's name as text. For the HandHeld kind the controller is set, but
            // no sub-view manager or controls are created.
            if (_dataSourceKind.ToString() == "HandHeld")
                return;
            
            _subViewManager = GetGridSubViewManager(_dataSourceKind);
            // A failed lookup has already shown a message and closed the form, so setup stops
            // here.
            if (_subViewManager == null)
                return;

            CreateComponents(form, container);
            DefineFormParameters(form);
            InitializeComponents(form);

            _subViewManager.Initialize(form, _controller);
            // The refresh task is not awaited, so Initialize returns before data arrives.
            // OnFormShownAsync later runs the controller's InitializeAsync as well.
            _controller.RefreshDataAsync();
        }



        /// <summary>
        /// When band 0 has a column with the given key, sets its sort indicator and returns true.
        /// Other sorted columns are left as they are. A null, empty or unknown key clears every
        /// sort on the band and returns false. For example, ("Name", false) makes Name descending
        /// and returns true.
        /// </summary>
        protected bool InitSortOrder(string key, bool ascending)
        {
            var band = _listGrid.DisplayLayout.Bands[0];
            var column = (!string.IsNullOrEmpty(key) && band.Columns.Exists(key))
                ? band.Columns[key]
                : null;
            if (column != null)
            {
                var sortIndicator = ascending ? SortIndicator.Ascending : SortIndicator.Descending;
                // Writes the indicator only when it differs, so a column already sorted that way
                // is left untouched.
                if (column.SortIndicator != sortIndicator)
                    column.SortIndicator = sortIndicator;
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
        /// The type is found by name from the kind. For Stocktake it looks for
        /// CYVANO.MultiLicensingManager.SubViewManagers.StocktakeGridSubViewManager in the
        /// RRMultiLicensingManager assembly. Renaming a kind or a subview class breaks this lookup
        /// without any compile error.
        /// </summary>
        private IGridSubViewManger GetGridSubViewManager(DataSourceKind dsk)
        {
            var vType = Type.GetType($@"CYVANO.MultiLicensingManager.SubViewManagers.{dsk}GridSubViewManager, RRMultiLicensingManager");
            if (vType == null)
            {
                MessageBox.Show($@"Cannot find subview manager CYVANO.MultiLicensingManager.SubViewManagers.{dsk}GridSubViewManager");

                // Relies on _form being set; Initialize assigns it before this lookup. Returning
                // null makes Initialize stop before any controls are built.
                _form.Close();
                return null;
            }

            // Resolved through the service factory so the sub-view manager's own dependencies are
            // supplied. The cast throws InvalidCastException if the resolved object does not
            // implement IGridSubViewManger.
            return (IGridSubViewManger) _serviceFactory.Resolve(vType);
        }

        /// <summary>
        /// Fluent setup to call before Initialize. It records the kind and the optional sub-type
        /// and returns the same instance so calls can be chained.
        /// </summary>
        public GridFormViewManager ForDataKind(DataSourceKind dsk, string dataSourceKindSubType = null)
        {
            _basicFilter = dataSourceKindSubType;
            _dataSourceKind = dsk;
            return this;
        }

        /// <summary>
        /// Only constructs the controls; settings and event wiring come in InitializeComponents.
        /// The toolbar manager takes the container, so it is registered with the form's component
        /// container.
        /// </summary>
        private void CreateComponents(GridForm form, IContainer container)
        {
            _pnlList1 = new Panel();
            _listGrid = new UltraGrid();
            _ultraSB = new UltraStatusBar();
            _pnlCommand = new Panel();
            _cmdOK = new UltraButton();
            _cmdCancel = new UltraButton();
            _frmBase_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            _ultraTB = new UltraToolbarsManager(container);
            _frmBase_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            _pnlList2 = new Panel();
            _pnlList0 = new Panel();
            _pnlSearch = new Panel();
            _lblSearch = new Label();
            _txtSearch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        }

        /// <summary>
        /// Control order matters for docking. WinForms docks children from the last added to the
        /// first, so the top toolbar area is placed first and the Fill panel, added first, takes
        /// whatever space is left.
        /// </summary>
        private void DefineFormParameters(GridForm form)
        {
            _form = form;

            form.AutoScaleDimensions = new SizeF(6F, 13F);
            form.ClientSize = new Size(852, 523);
            form.Controls.Add(_pnlList1);
            form.Controls.Add(_pnlList2);
            form.Controls.Add(_pnlCommand);
            form.Controls.Add(_pnlSearch);
            form.Controls.Add(_pnlList0);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Left);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Right);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Bottom);
            form.Controls.Add(_ultraSB);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Top);
            // Lower bound on the form size, so the toolbar, search row and status bar still fit.
            form.MinimumSize = new Size(400, 340);
            form.Name = "frmBaseList";
            form.ShowInTaskbar = false;

            // The async lambda runs controller initialisation after the form becomes visible. By
            // then the refresh started in Initialize is already running.
            form.Shown += async (sender, args) =>
            {
                await OnFormShownAsync();
            };
        }

        /// <summary>
        /// Must run after CreateComponents and DefineFormParameters, because it configures those
        /// same fields. Layout is suspended and BeginInit is called first, so the many property
        /// changes are applied together at the end.
        /// </summary>
        private void InitializeComponents(GridForm form)
        {
            _pnlList1.SuspendLayout();
            ((ISupportInitialize)(_listGrid)).BeginInit();
            ((ISupportInitialize)(_ultraSB)).BeginInit();
            _pnlCommand.SuspendLayout();
            ((ISupportInitialize)(_ultraTB)).BeginInit();
            form.SuspendLayout();
            //
            // pnlList1
            //
            _pnlList1.Controls.Add(_listGrid);
            // Fill docking sizes this panel to the space left over, so the Location and Size below
            // only matter until layout runs.
            _pnlList1.Dock = DockStyle.Fill;
            _pnlList1.Location = new System.Drawing.Point(8, 187);
            _pnlList1.Name = "pnlList1";
            _pnlList1.Size = new System.Drawing.Size(836, 272);
            _pnlList1.TabIndex = 2;
            //
            // listGrid
            //
            _listGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            _listGrid.DisplayLayout.Appearance = appearance1;
            _listGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            _listGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = SystemColors.Window;
            _listGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            appearance3.ForeColor = SystemColors.GrayText;
            _listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            _listGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            appearance4.BackColor = SystemColors.ControlLightLight;
            appearance4.BackColor2 = SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = SystemColors.GrayText;
            _listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            _listGrid.DisplayLayout.MaxColScrollRegions = 1;
            _listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            appearance5.BackColor = SystemColors.Window;
            appearance5.ForeColor = SystemColors.ControlText;
            _listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            appearance6.BackColor = SystemColors.Highlight;
            appearance6.ForeColor = SystemColors.HighlightText;
            _listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            _listGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            _listGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            appearance7.BackColor = SystemColors.Window;
            _listGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            appearance8.BorderColor = L.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            _listGrid.DisplayLayout.Override.CellAppearance = appearance8;
            // Replaced with RowSelect by OnListGridInitializeLayout once the grid raises
            // InitializeLayout.
            _listGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            _listGrid.DisplayLayout.Override.CellPadding = 0;
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            appearance9.BackColor = SystemColors.Control;
            appearance9.BackColor2 = SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = SystemColors.Window;
            _listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            appearance10.TextHAlignAsString = "Left";
            _listGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            // Replaced with ExternalSortSingle by OnListGridInitializeLayout once the grid raises
            // InitializeLayout.
            _listGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            _listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            appearance11.BackColor = SystemColors.Window;
            appearance11.BorderColor = L.Color.Silver;
            _listGrid.DisplayLayout.Override.RowAppearance = appearance11;
            _listGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            appearance12.BackColor = SystemColors.ControlLight;
            _listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            _listGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            _listGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            _listGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            _listGrid.Location = new System.Drawing.Point(3, 3);
            _listGrid.Name = "listGrid";
            _listGrid.Size = new System.Drawing.Size(833, 275);
            _listGrid.TabIndex = 0;
            // InitializeLayout fires on binding, so the overrides and the sub-view manager
            // customisation run again each time data is bound.
            _listGrid.InitializeLayout += OnListGridInitializeLayout;
            _listGrid.AfterRowActivate += OnGridAfterRowActivate;
            _listGrid.DoubleClickRow += OnGridRowDoubleClickRow;
            _listGrid.BeforeSortChange += OnGridBeforeSortChange;
            //
            // _ultraSB
            // 
            _ultraSB.Location = new L.Point(0, 503);
            _ultraSB.Name = "ultraSB";
            // This panel is the shared field that GridDataSource updates. Its starting text
            // matches strEntries before any data arrives.
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = "Entries: ";
            ultraStatusPanel1.Width = 120;
            UltraStatusPanel ultraStatusPanel2 = new UltraStatusPanel();
            ultraStatusPanel2.Key = "PG";
            ultraStatusPanel2.Width = 90;
            UltraStatusPanel ultraStatusPanel3 = new UltraStatusPanel();
            ultraStatusPanel3.Key = Constants.STATUS_COMPONENT_THREE;
            // Spring sizing lets this panel take the status bar width not used by the 120- and
            // 90-pixel panels.
            ultraStatusPanel3.SizingMode = PanelSizingMode.Spring;
            _ultraSB.Panels.AddRange(new UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3});
            _ultraSB.Size = new L.Size(852, 20);
            _ultraSB.TabIndex = 5;
            //
            // _pnlCommand
            //
            _pnlCommand.Controls.Add(_cmdOK);
            _pnlCommand.Controls.Add(_cmdCancel);
            _pnlCommand.Dock = DockStyle.Bottom;
            _pnlCommand.Location = new System.Drawing.Point(8, 471);
            _pnlCommand.Name = "pnlCommand";
            _pnlCommand.Size = new System.Drawing.Size(836, 32);
            _pnlCommand.TabIndex = 4;
            // The command panel starts hidden, so the OK and Cancel buttons are not shown.
            _pnlCommand.Visible = false;
            //
            // cmdOK
            //
            _cmdOK.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            _cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            _cmdOK.Location = new System.Drawing.Point(676, 4);
            _cmdOK.Name = "cmdOK";
            _cmdOK.Size = new System.Drawing.Size(75, 23);
            _cmdOK.TabIndex = 0;
            _cmdOK.Text = "OK";
            //
            // cmdCancel
            //
            _cmdCancel.Anchor = (AnchorStyles.Top) | (AnchorStyles.Right);
            _cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            // On a form shown modally, clicking this button closes it with DialogResult.Cancel.
            _cmdCancel.DialogResult = DialogResult.Cancel;
            _cmdCancel.Location = new System.Drawing.Point(760, 4);
            _cmdCancel.Name = "cmdCancel";
            _cmdCancel.Size = new System.Drawing.Size(72, 23);
            _cmdCancel.TabIndex = 1;
            _cmdCancel.Text = "Cancel";
            //
            // _frmBase_Toolbars_Dock_Area_Left
            // 
            _frmBase_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Left.BackColor = L.Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _frmBase_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Left.Location = new L.Point(0, 151);
            _frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            _frmBase_Toolbars_Dock_Area_Left.Size = new L.Size(8, 352);
            _frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = _ultraTB;
            //
            // ultraToolbarsManager1
            //
            _ultraTB.DesignerFlags = 1;
            // Docks the toolbars inside the form, which is also the parent of the four dock areas
            // configured here.
            _ultraTB.DockWithinContainer = form;
            _ultraTB.DockWithinContainerBaseType = typeof(GridForm);
            _ultraTB.Office2007UICompatibility = false;
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            appearance13.Image = "SelneRia_Large 32.ico";
            _ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance13;
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            appearance14.Image = "SelneRia_Large 32.ico";
            _ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance14;
            // Home tab
            RibbonTab tabHome = new RibbonTab("HOME");
            tabHome.Caption = Resource1.LBL_HOME;
            RibbonGroup rgrpHome_1 = new RibbonGroup("BATCHOPERATION");
            rgrpHome_1.Caption = "";
            ButtonTool btnRecAdd = new ButtonTool("RecAdd");
            ButtonTool btnRecEdit = new ButtonTool("RecEdit");
            RibbonGroup rgrpHome_2 = new RibbonGroup("StoreDetails");
            rgrpHome_2.Caption = "";
            tabHome.Groups.AddRange(new RibbonGroup[] {
            rgrpHome_1,
            rgrpHome_2});
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            appearance15.BackColor = SystemColors.GradientActiveCaption;
            tabHome.GroupSettings.CaptionAppearance = appearance15;
            _ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] {
            tabHome});
            _ultraTB.Ribbon.Visible = true;
            _ultraTB.ShowFullMenusDelay = 500;
            _ultraTB.Style = ToolbarStyle.Office2007;
            // Every tool click goes to one handler, which dispatches on the tool key.
            _ultraTB.ToolClick += this.OnToolBarToolClick;
            //
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            _frmBase_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Right.BackColor = L.Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _frmBase_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Right.Location = new L.Point(844, 151);
            _frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            _frmBase_Toolbars_Dock_Area_Right.Size = new L.Size(8, 352);
            _frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = _ultraTB;
            //
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            _frmBase_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Top.BackColor = L.Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _frmBase_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Top.Location = new L.Point(0, 0);
            _frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            // The top dock area is 151 pixels high, and the hidden pnlList0 below it starts at y
            // 151.
            _frmBase_Toolbars_Dock_Area_Top.Size = new L.Size(852, 151);
            _frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = _ultraTB;
            //
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            _frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Bottom.BackColor = L.Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _frmBase_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Bottom.Location = new L.Point(0, 503);
            _frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            // Zero height keeps the bottom dock area invisible until a toolbar is docked there.
            _frmBase_Toolbars_Dock_Area_Bottom.Size = new L.Size(852, 0);
            _frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = _ultraTB;
            //
            // _pnlList2
            //
            _pnlList2.Dock = DockStyle.Bottom;
            _pnlList2.Location = new System.Drawing.Point(8, 459);
            _pnlList2.Name = "pnlList2";
            _pnlList2.Size = new System.Drawing.Size(836, 12);
            _pnlList2.TabIndex = 3;
            _pnlList2.Visible = false;
            //
            // _pnlList0
            //
            _pnlList0.Dock = DockStyle.Top;
            _pnlList0.Location = new System.Drawing.Point(8, 151);
            _pnlList0.Name = "pnlList0";
            _pnlList0.Size = new System.Drawing.Size(836, 12);
            _pnlList0.TabIndex = 0;
            _pnlList0.Visible = false;
            //
            // pnlSearch
            //
            _pnlSearch.Controls.Add(_lblSearch);
            _pnlSearch.Controls.Add(_txtSearch);
            _pnlSearch.Dock = DockStyle.Top;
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
            _lblSearch.Text = "&Find:";
            //
            // txtSearch
            // 
            _txtSearch.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("PS");
            editorButton1.Visible = false;
            _txtSearch.ButtonsRight.Add(editorButton1);
            _txtSearch.Location = new System.Drawing.Point(172, 3);
            _txtSearch.Name = "txtSearch";
            _txtSearch.Size = new System.Drawing.Size(656, 21);
            _txtSearch.TabIndex = 1;
            // Each edit raises ValueChanged and reaches the controller through
            // OnSearchValueChanged. MaxLength caps the search text at 100 characters.
            _txtSearch.ValueChanged += new EventHandler(OnSearchValueChanged);
            _txtSearch.MaxLength = 100;

            InitializeToolbarComponents();

            // Ends each BeginInit and resumes layout after all settings are in place, so the grid,
            // status bar and toolbar apply them at once.
            _pnlList1.ResumeLayout(false);
            ((ISupportInitialize)(_listGrid)).EndInit();
            ((ISupportInitialize)(_ultraSB)).EndInit();
            _pnlCommand.ResumeLayout(false);
            ((ISupportInitialize)(_ultraTB)).EndInit();
            _pnlSearch.ResumeLayout(false);
            _pnlSearch.PerformLayout();
            ((ISupportInitialize)(_txtSearch)).EndInit();
            form.ResumeLayout(false);
        }


        private void OnGridAfterRowActivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Substitutes an empty dictionary for a missing active row, so the controller always
        /// receives a row map. Permission flags are tested bitwise: EDIT|ADD enables Edit and Add
        /// but leaves Copy disabled. Delete is disabled whatever the permissions.
        /// </summary>
        private void ToolBarButtonEnableDisable() 
        {
            var row = GetSelectedRow();

            if (row == null)
                row = new Dictionary<string, object>();

            OperationPermission permission = (row == null) ? 
                OperationPermission.NONE 
                : _controller.GetOperationPermissions(row); 

            //Delete
            _ultraTB.Tools[Constants.RECEIPT_DELETE].SharedPropsInternal.Enabled = false;

            //Edit
            _ultraTB.Tools[Constants.RECEIPT_EDIT].SharedPropsInternal.Enabled = ((permission & OperationPermission.EDIT) > 0);

            //Copy
            _ultraTB.Tools[Constants.RECEIPT_COPY].SharedPropsInternal.Enabled = ((permission & OperationPermission.COPY) > 0);

            //Add
            _ultraTB.Tools[Constants.RECEIPT_ADD].SharedPropsInternal.Enabled = ((permission & OperationPermission.ADD) > 0);
        }

        /// <summary>
        /// Turns off all four record tools. The controller's permissions are queried but do not
        /// affect the result.
        /// </summary>
        private void ToolBarButtonDisable()
        {
            var row = GetSelectedRow();

            if (row == null)
                row = new Dictionary<string, object>();

            if (row != null)
                _controller.GetOperationPermissions(row);
            //Delete
            _ultraTB.Tools[Constants.RECEIPT_DELETE].SharedPropsInternal.Enabled = false;

            //Edit
            _ultraTB.Tools[Constants.RECEIPT_EDIT].SharedPropsInternal.Enabled = false;

            //Copy
            _ultraTB.Tools[Constants.RECEIPT_COPY].SharedPropsInternal.Enabled = false;

            //Add
            _ultraTB.Tools[Constants.RECEIPT_ADD].SharedPropsInternal.Enabled = false;
        }

        /// <summary>
        /// Only the FileExit key is handled; it closes the top-most form, and the null-conditional
        /// call does nothing if there is none. Every other key falls through to default.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            var row = GetSelectedRow();

            if (row == null)
                row = new Dictionary<string, object>();

            switch (e.Tool.Key)
            {
                case Constants.FILE_EXIT:
                {
                    _form.GetTopMostForm()?.Close();
                    break;
                }

                default: break;
            }
        }

        /// <summary>
        /// Uses the grid's active row, not the Selected collection. Returns null when no row is
        /// active.
        /// </summary>
        private IDictionary<string, object> GetSelectedRow()
        {
            return GetDataByRow(_listGrid.ActiveRow);
        }

        /// <summary>
        /// Builds a column key to cell value map for one row. A null row or cell collection gives
        /// null instead of an empty map.
        /// </summary>
        private static IDictionary<string, object> GetDataByRow(UltraGridRow row)
        {
            if (row == null)
                return null;

            var cellCollection = row.Cells;
            if (cellCollection == null)
                return null;

            return cellCollection.Cast<UltraGridCell>().ToDictionary(c => c.Column.Key, c => c.Value);
        }

        #region IViewManagerV2 imp.
        /// <summary>
        /// Records the kind and sub-type like ForDataKind but returns nothing and builds nothing.
        /// Initialize(form, container) must still run afterwards.
        /// </summary>
        void IViewManagerV2.Initialize(DataSourceKind dsk, string datasourceKindSubType)
        {
            _dataSourceKind = dsk;
            _basicFilter = datasourceKindSubType;
        }
        #endregion
    }
}
