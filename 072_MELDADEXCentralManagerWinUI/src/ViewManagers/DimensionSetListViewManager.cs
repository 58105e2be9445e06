/*
 * Drives a dimension-set picker form. It builds the form's controls in code, lets the controller
 * fill, search and sort the grid through the view-model interfaces, and reports the active row
 * back as the selected ID and text. Initialize must run first, because it stores the form and
 * wires every handler, and SetContext supplies the context that OK, Cancel and double-click
 * consult before closing. When the form is shown, the controller initializes and the shared ribbon
 * from the card view manager is reshaped. Toolbar clicks open a modal DimensionSetForm for new or
 * edited rows and then refresh the grid.
 */
#region Code Usings
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.ViewModels.Grid;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
#endregion Code Usings
#region Designer Usings
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
#endregion Designer Usings

using MELDADEX.Central.Manager.UiControllers;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves as the view for the controller, which reads and writes grid, search and selection
    /// state only through the interface members below.
    /// </summary>
    public sealed class DimensionSetListViewManager 
        : IViewManager<DimensionSetListForm>
        , IDimensionSetListViewModel
        , IGridFormViewModel
    {
        private DimensionSetListForm _form;
        /// <summary>
        /// Null until SetContext is called; the OK, Cancel and double-click paths read it, so it
        /// must be set before the form is used.
        /// </summary>
        private DimensionDetailContext _context;

        /// <summary>
        /// Owns the ribbon toolbar that InitializeComponent docks into this form and that
        /// OnFormShown reshapes.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly DimensionSetListController _controller;

        public DimensionSetListViewManager(BaseCardViewManager cardViewManager, DimensionSetListController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region Designer Code

        private Panel _pnlSearch;
        private Label _lblSearch;
        private UltraGrid _ultraGrid;
        private UltraStatusBar _ultraSB;
        private UltraButton _cmdOK;
        private UltraButton _cmdCancel;
        private Panel _pnlGrid;
        private UltraTextEditor _txtSearch;
        private Panel _pnlCommand;
        #endregion

        #region Grid

        DataSourceKind IGridFormViewModel.DataSourceKind => DataSourceKind.DimensionSet;

        object IGridFormViewModel.GridDataSource
        {
            get => _ultraGrid.DataSource;
            set => _ultraGrid.DataSource = value;
        }

        StatusInfo IGridFormViewModel.GridStatus => StatusInfo.New;

        int IGridFormViewModel.StoreID => 0;

        string IGridFormViewModel.SearchText
        {
            get => _txtSearch.Text;
            set => _txtSearch.Text = value;
        }

        string IGridFormViewModel.SearchLabel
        {
            get => _lblSearch.Text;
            // A non-empty value is wrapped and appended to the resource prefix, so "Name" becomes
            // the prefix followed by " ( Name )". Null or empty leaves only the prefix. The getter
            // returns the whole label, prefix included.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = " ( " + value + " )";
                }
                _lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + value;
            }
        }

        void IGridFormViewModel.AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc)
        {
            // Only the first band is sorted. Clearing first makes the given column the single sort
            // key, replacing any multi-column sort.
            var sc = _ultraGrid.DisplayLayout.Bands[0].SortedColumns;
            sc.Clear();
            sc.Add(selectedColumnKey, isSelectedColumnDesc);
        }

        Type IGridFormViewModel.GetColumnType(string columnKey)
        {
            // Returns null when no first-band column has this key.
            return _ultraGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey)?.DataType;
        }

        string IGridFormViewModel.GetColumnCaption(string columnKey)
        {
            return _ultraGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey)?.Header?.Caption;
        }

        void IGridFormViewModel.SelectRecordWithID(object recordId)
        {
            foreach (var row in _ultraGrid.Rows)
            {
                // The converted value is a boxed int, so Equals matches only when recordId is also
                // a boxed int of the same value. A null cell converts to 0. The first matching row
                // wins.
                if (Convert.ToInt32(this.GetRowFieldValue(row, _controller.RowIdKey)).Equals(recordId))
                {
                    // The selection is reset so that only the matched row ends up selected, then
                    // that row is made active and scrolled into view.
                    _ultraGrid.ActiveRow = null;
                    _ultraGrid.Selected.Rows.Clear();
                    _ultraGrid.Selected.Rows.Add(row);
                    _ultraGrid.ActiveRow = row;
                    _ultraGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);
                    break;
                }
            }
        }

        #endregion Grid

        #region Selected Item
        /// <summary>
        /// Yields 0 when there is no active row or no "ID" column. A non-null cell value must be a
        /// boxed int for the cast to succeed.
        /// </summary>
        int IDimensionSetListViewModel.SelectedID => (int)(GetRowFieldValue(_ultraGrid.ActiveRow, "ID") ?? 0);

        /// <summary>
        /// A null result, from no active row or no such column, becomes an empty string.
        /// </summary>
        string IDimensionSetListViewModel.SelectedText => Convert.ToString(GetRowFieldValue(_ultraGrid.ActiveRow, "DimensionSet"));

        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            if (row == null)
            {
                return null;
            }
            var res = row.Cells.Cast<UltraGridCell>().FirstOrDefault(c => c.Column.Key == fieldKey)?.Value;
            return res;
        }

        private static IDictionary<string, object> GetDataByRow(UltraGridRow row)
        {
            if (row == null)
            {
                return null;
            }
            var cells = row.Cells;
            if (cells == null)
            {
                return null;
            }

            return cells.Cast<UltraGridCell>().ToDictionary(c => c.Column.Key, c => c.Value);
        }

        #endregion Selected Item

        #region Controls Event

        private async Task SaveSelectedAsync()
        {
            // With no dimensions controller the form simply closes. Otherwise it closes only when
            // the save reports success, so a false result keeps the picker open.
            if (_context.DimensionsController == null ||
                await _context.DimensionsController.TrySaveDimensionAsync(this, _context))
            {
                _form.Close();
            }
        }

        private async void OnOkButtonClick(object sender, EventArgs e)
        {
            await SaveSelectedAsync();
        }

        private async void OnCancelButtonClick(object sender, EventArgs e)
        {
            // Same gate as saving: a false result from the cancel attempt keeps the form open.
            if (_context.DimensionsController == null ||
                await _context.DimensionsController.TryCancelDimensionAsync(this, _context))
            {
                _form.Close();
            }
        }

        private void OnSearchValueChanged(object sender, EventArgs e)
        {
            _controller.OnSearchValueChanged();
        }

        private async void OnFormShown(object sender, EventArgs e)
        {
            // The controller is initialized before the ribbon is changed. The wait cursor is set
            // only afterwards, around the toolbar edits.
            await _controller.InitializeAsync(this);

            _cardViewManager.ToolBar.Cursor = Cursors.WaitCursor;
            _form.Cursor = Cursors.WaitCursor;

            // Removes whatever group sits at index 0 of the HOME tab each time this runs.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.RemoveAt(0);
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = true;
            _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Caption = "Properties";
            _cardViewManager.ToolBar.Tools["COPY"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = false;

            _cardViewManager.ToolBar.Cursor = Cursors.Default;
            _form.Cursor = Cursors.Default;
        }

        private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            // Each sorted column becomes a key plus a descending flag. For example, Name ascending
            // then ID descending gives [(Name, false), (ID, true)].
            _controller.OnBeforeSortChange(e.SortedColumns.Cast<UltraGridColumn>()
                .Select(sc => new KeyAndOrder(sc.Key, sc.SortIndicator == SortIndicator.Descending)).ToArray());
        }

        private async void OnGridRowDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            await SaveSelectedAsync();
        }

        private void OnListGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // These settings replace the designer's SortSingle and Extended selection. Header
            // clicks now raise BeforeSortChange for the controller, and only one row can be
            // selected.
            e.Layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortMulti;
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            e.Layout.Override.AllowUpdate = DefaultableBoolean.False;
            e.Layout.Override.SelectTypeRow = SelectType.Single;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            e.Layout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;

            // ID is hidden rather than removed, so its cells stay readable by GetRowFieldValue for
            // selection and editing.
            using (var enu = _ultraGrid.DisplayLayout.Bands[0].Columns.GetEnumerator())
            {
                while (enu.MoveNext())
                {
                    var col = enu.Current;
                    if (col.Key == "ID")
                    {
                        col.Hidden = true;
                    }
                    else if (col.Key == "DimensionSet")
                    {
                        col.Header.Caption = "Dimension Set";
                    }
                }
            }
        }
        #endregion Controls Event

        #region IViewManager<DimensionSetListForm> Members

        public void Initialize(DimensionSetListForm form, IContainer container)
        {

            // The form is stored before both calls below, because each of them configures _form.
            _form = form;

            _cardViewManager.Initialize(_form, container);
            InitializeComponent();
        }
        #endregion

        #region Designer Code Initialize Componets
        /// <summary>
        /// Creates the controls, styles them, and attaches every event handler. BeginInit/EndInit
        /// and SuspendLayout/ResumeLayout bracket the setup so layout runs once.
        /// </summary>
        private void InitializeComponent()
        {
            this._pnlGrid = new System.Windows.Forms.Panel();
            this._ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._pnlSearch = new System.Windows.Forms.Panel();
            this._lblSearch = new System.Windows.Forms.Label();
            this._txtSearch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._pnlCommand = new System.Windows.Forms.Panel();
            this._cmdOK = new Infragistics.Win.Misc.UltraButton();
            this._cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this._ultraSB = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();

            // Form
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton3 = new Infragistics.Win.UltraWinEditors.EditorButton("PS");

            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            this._pnlGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGrid)).BeginInit();
            this._pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtSearch)).BeginInit();
            this._pnlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraSB)).BeginInit();
            this._form.SuspendLayout();
            // 
            // _toolBar
            // 
            this._cardViewManager.ToolBar.DockWithinContainer = this._form;
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance16.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance16;
            appearance15.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance15;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolClick += this.OnToolBarToolClick;
            // 
            // _pnlGrid
            //             
            this._pnlGrid.Controls.Add(this._ultraGrid);
            this._pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlGrid.Location = new System.Drawing.Point(8, 181);
            this._pnlGrid.Name = "pnlGrid";
            this._pnlGrid.Size = new System.Drawing.Size(710, 286);
            this._pnlGrid.TabIndex = 0;
            // 
            // _pnlCommand
            // 
            this._pnlCommand.Controls.Add(this._cmdOK);
            this._pnlCommand.Controls.Add(this._cmdCancel);
            this._pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlCommand.Location = new System.Drawing.Point(8, 479);
            this._pnlCommand.Name = "pnlCommand";
            this._pnlCommand.Size = new System.Drawing.Size(715, 32);
            this._pnlCommand.TabIndex = 2;
            // 
            // _cmdOK
            // 
            this._cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this._cmdOK.Location = new System.Drawing.Point(540, 4);
            this._cmdOK.Name = "cmdOK";
            this._cmdOK.Size = new System.Drawing.Size(75, 23);
            this._cmdOK.TabIndex = 0;
            this._cmdOK.Text = "OK";
            this._cmdOK.Click += OnOkButtonClick;
            // 
            // _cmdCancel
            // 
            this._cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this._cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cmdCancel.Location = new System.Drawing.Point(620, 4);
            this._cmdCancel.Name = "cmdCancel";
            this._cmdCancel.Size = new System.Drawing.Size(72, 23);
            this._cmdCancel.TabIndex = 1;
            this._cmdCancel.Text = "Cancel";
            this._cmdCancel.Click += OnCancelButtonClick;

            // 
            // _pnlSearch
            // 
            this._pnlSearch.Controls.Add(this._lblSearch);
            this._pnlSearch.Controls.Add(this._txtSearch);
            this._pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlSearch.Location = new System.Drawing.Point(8, 151);
            this._pnlSearch.Name = "pnlSearch";
            this._pnlSearch.Size = new System.Drawing.Size(715, 30);
            this._pnlSearch.TabIndex = 1;
            // 
            // _lblSearch
            // 
            this._lblSearch.Location = new System.Drawing.Point(4, 3);
            this._lblSearch.Name = "lblSearch";
            this._lblSearch.Size = new System.Drawing.Size(150, 26);
            this._lblSearch.TabIndex = 0;
            this._lblSearch.Text = "&Find:";
            this._lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtSearch
            // 
            this._txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            editorButton3.Key = "PS";
            editorButton3.Visible = false;
            this._txtSearch.ButtonsRight.Add(editorButton3);
            this._txtSearch.Location = new System.Drawing.Point(160, 3);
            this._txtSearch.Name = "txtSearch";
            this._txtSearch.Size = new System.Drawing.Size(535, 21);
            this._txtSearch.TabIndex = 1;
            this._txtSearch.ValueChanged += this.OnSearchValueChanged;
            // 
            // _ultraGrid
            // 
            this._ultraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._ultraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this._ultraGrid.DisplayLayout.Appearance = appearance2;
            this._ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._ultraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this._ultraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this._ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ultraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.Highlight;
            appearance4.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._ultraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance4;
            this._ultraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._ultraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._ultraGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this._ultraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this._ultraGrid.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._ultraGrid.DisplayLayout.Override.CellAppearance = appearance6;
            this._ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this._ultraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this._ultraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance10.TextHAlignAsString = "Left";
            this._ultraGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this._ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this._ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this._ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this._ultraGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this._ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this._ultraGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this._ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this._ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this._ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this._ultraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this._ultraGrid.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            this._ultraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ultraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this._ultraGrid.DisplayLayout.UseFixedHeaders = true;
            this._ultraGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this._ultraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._ultraGrid.Location = new System.Drawing.Point(0, 0);
            this._ultraGrid.Size = new System.Drawing.Size(700, 182);
            this._ultraGrid.InitializeLayout += this.OnListGridInitializeLayout;
            this._ultraGrid.DoubleClickRow += this.OnGridRowDoubleClickRow;
            this._ultraGrid.BeforeSortChange += this.OnGridBeforeSortChange;
            // 
            // _ultraSB
            // 
            this._ultraSB.Location = new System.Drawing.Point(0, 406);
            this._ultraSB.Size = new System.Drawing.Size(715, 20);
            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(715, 426);
            this._form.MinimumSize = new System.Drawing.Size(715, 426);
            this._form.Controls.Add(this._pnlGrid);
            this._form.Controls.Add(this._pnlSearch);
            this._form.Controls.Add(this._pnlCommand);
            this._form.Controls.Add(this._ultraSB);
            this._form.Icon = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.ItemsIcon;
            this._form.Name = "frmDimensionSetList";
            this._form.Text = "Dimension Set List";
            this._form.Shown += this.OnFormShown;
            this._form.Load += this.frmDimensionSetList_Load;
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            this._pnlGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraSB)).EndInit();
            this._form.ResumeLayout(false);
        }

        private void frmDimensionSetList_Load(object sender , EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Returns this so that the call can be chained after construction.
        /// </summary>
        public DimensionSetListViewManager SetContext(DimensionDetailContext context)
        {
            _context = context;
            return this;
        }
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                // Closes the form directly, without going through the context's save check.
                case "SAVE1":
                    _form.Close();
                    break;

                case "SAVE2":
                    // Only resets the context ID; the form stays open.
                    this._context.ID = 0;
                    break;

                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;

                case "EDIT":
                    if (_ultraGrid.ActiveRow != null)
                    {
                        // The cast assumes the active row carries an int ID.
                        int activeID = (int)this.GetRowFieldValue(_ultraGrid.ActiveRow, "ID");
                        this.ShowForm(activeID);
                        // ShowDialog blocks until the dialog closes, so this refresh picks up any
                        // changes made in it.
                        await _controller.RefreshDataAsync();
                    }
                    break;

                case "NEW":
                    // ID 0 opens the dialog for a new dimension set.
                    this.ShowForm(0);
                    await _controller.RefreshDataAsync();
                    break;

            }
        }

        /// <summary>
        /// Opens a modal DimensionSetForm owned by this form, passing the given ID in a new
        /// DetailContext.
        /// </summary>
        private void ShowForm(int ID)
        {
            DimensionSetForm f = new DimensionSetForm(new DetailContext { ID = ID });
            f.Owner = _form;
            f.ShowDialog();
        }
    } // end class
} // end namespace   
