/*
 * Builds a modal picker dialog that lists payment terms in an Infragistics grid and returns the
 * one the user accepts. Initialize creates the controls on the supplied form and wires their
 * events. When the form is shown, the controller's InitializeAsync receives this object, and can
 * then set the grid data source, search label, sort and selection through the interface members
 * below. Header sort clicks and search text changes are passed to the controller rather than
 * handled by the grid. OK or a row double-click copies the active row's Code and Name into
 * PayTermSelected, sets DialogResult.OK and closes the form, so callers read PayTermSelected after
 * an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.ViewModels.Grid;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// One object both lays out the form and serves as the view model the controller talks to, so
    /// every interface member below reads or writes the controls created in Initialize.
    /// </summary>
    public sealed class ChoosePaymentTermsFormViewManager : IViewManager<ChoosePaymentTermsrForm>, IChoosePaymentTermsFormViewModel, IGridFormViewModel
    {

        #region Form Member Variables

        private Infragistics.Win.Misc.UltraButton _btnOK;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet _optItemFilter;
        private Infragistics.Win.Misc.UltraButton _btnCancel;
        private Panel _pnlSearch;
        private Label _lblSearch;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtSearch;
        private Panel _pnlGrid;
        private UltraGrid _listGrid;
        private Panel _pnlCommand;
        private Panel _pnlEditCard;
        private UltraStatusBar _ultraSB;
        /// <summary>
        /// Checked when the form is shown: while empty, the controller's Title becomes the window
        /// caption instead.
        /// </summary>
        private string _strFormTitle = string.Empty;
        private RelatedEntity _related;
        private IEntityPickerViewModel _entityPicker;
        /// <summary>
        /// Created up front, so PayTermSelected is never null; OK overwrites Code and Name on this
        /// same instance rather than replacing it.
        /// </summary>
        private PayTermModel payTermSelected = new PayTermModel();
        

        #endregion

        #region Constructor

        private ChoosePaymentTermsrForm _form;
        public PayTermModel PayTermSelected { get { return payTermSelected; } }

        /// <summary>
        /// Supplies Title and RowIdKey, loads the data, and receives the sort and search events
        /// forwarded from the grid and text editor.
        /// </summary>
        private readonly ChoosePurchaserController _manipulator;
        /// <summary>
        /// Finishes the grid layout after this class has applied its own overrides in
        /// OnListGridInitializeLayout.
        /// </summary>
        private readonly IGridSubViewManger _paymentTermsGridView;
        /// <summary>
        /// Created with the object rather than in Initialize; Initialize adds both to the status
        /// bar, and the GridDataSource setter writes the row count into the first one.
        /// </summary>
        private UltraStatusPanel ultraStatusPanel1 = new UltraStatusPanel();
        private UltraStatusPanel ultraStatusPanel2 = new UltraStatusPanel();
        
        /// <summary>
        /// Only stores its dependencies. Initialize must run with the form before it is shown,
        /// because every handler and view-model member uses controls that are created there.
        /// </summary>
        public ChoosePaymentTermsFormViewManager(ChoosePurchaserController manipulator, PaymentTermsGridSubViewManager paymentTermsGridView)
        {
            _manipulator = manipulator;
            _paymentTermsGridView = paymentTermsGridView;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Wired to Form.Shown rather than Load, so all controls already exist and the caption set
        /// in Initialize is replaced before the controller starts loading. The controller gets this
        /// object through InitializeAsync.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_strFormTitle))
            {
                _form.Text = _manipulator.Title;
            }
            else
            {
                _form.Text = _strFormTitle;
            }
            await _manipulator.InitializeAsync(this);
        }

       

        #endregion

        #region ViewModel Methods

        /// <summary>
        /// Fixed answer that tells the controller which list this grid shows.
        /// </summary>
        DataSourceKind IGridFormViewModel.DataSourceKind
        {
            get { return DataSourceKind.PaymentTermsListFromInventory; }
        }

        /// <summary>
        /// Reads and writes the grid's binding directly. The getter returns whatever was last
        /// bound, or null before the first assignment.
        /// </summary>
        object IGridFormViewModel.GridDataSource
        {
            get
            {
                return _listGrid.DataSource;
            }
            set
            {
                _listGrid.DataSource = value;
                // A null assignment unbinds the grid but leaves the status panel showing the
                // previous count.
                if (value != null)
                {
                    // Counts only the grid's top-level rows; for 12 rows the panel reads the
                    // LBL_ENTRIES text followed by " : 12".
                    ultraStatusPanel1.Text = AppResource.LBL_ENTRIES + " : " + _listGrid.Rows.Count.ToString();
                    
                }
            }
        }

        /// <summary>
        /// Constant status, and the store id below is a constant 0; neither depends on the grid
        /// contents.
        /// </summary>
        StatusInfo IGridFormViewModel.GridStatus
        {
            get { return StatusInfo.InternalSuccessMessage; }
        }

        int IGridFormViewModel.StoreID
        {
            get { return 0; }
        }

        string IGridFormViewModel.SearchText
        {
            get { return _txtSearch.Text; }
            set { _txtSearch.Text = value; }
        }

        /// <summary>
        /// The getter returns the whole label text, so reading it back does not return the value
        /// that was set.
        /// </summary>
        string IGridFormViewModel.SearchLabel
        {
            get { return _lblSearch.Text; }
            set
            {
                // For "Code" the label becomes the FRM_LIST_SEARCH2 text plus " ( Code )"; a null
                // or empty value leaves only the resource text.
                if (!string.IsNullOrEmpty(value))
                {
                    value = " ( " + value + " )";
                }
                _lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + value;
            }
        }

        /// <summary>
        /// Replaces any existing sort on the first band with a single column, matching the
        /// single-column sort the grid reports through BeforeSortChange.
        /// </summary>
        void IGridFormViewModel.AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc)
        {
            var sortedColumns = _listGrid.DisplayLayout.Bands[0].SortedColumns;
            sortedColumns.Clear();
            sortedColumns.Add(selectedColumnKey, isSelectedColumnDesc);
        }

        /// <summary>
        /// Linear search over the first band's columns; returns null when no column has the key.
        /// </summary>
        Type IGridFormViewModel.GetColumnType(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey)?.DataType;
        }

        /// <summary>
        /// Null when the column is missing or has no header.
        /// </summary>
        string IGridFormViewModel.GetColumnCaption(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey)?.Header?.Caption;
        }

        /// <summary>
        /// Scans every top-level row and does not stop at the first match, so if several rows carry
        /// the id, the last one ends up selected and active.
        /// </summary>
        void IGridFormViewModel.SelectRecordWithID(object recordId)
        {
            foreach (UltraGridRow row in _listGrid.Rows)
            {
                // A missing id column gives a null value, and Convert.ToInt32 turns null into 0.
                int rowId = Convert.ToInt32(GetRowFieldValue(row, _manipulator.RowIdKey));
                // int.Equals(object) is true only for a boxed int of the same value: recordId
                // boxed as int 5 matches a row id of 5, but a boxed long 5 or the string "5" does
                // not.
                if (rowId.Equals(recordId))
                {
                    // Clearing ActiveRow and the selection first leaves exactly one selected row,
                    // which is then made active and scrolled into view.
                    _listGrid.ActiveRow = null;
                    _listGrid.Selected.Rows.Clear();
                    _listGrid.Selected.Rows.Add(row);
                    _listGrid.ActiveRow = row;
                    _listGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);
                }
            }
        }

        #endregion

        #region Grid Access Members

        /// <summary>
        /// Looks the cell up by column key, not by position, so it still works after columns are
        /// reordered; it returns null when the key is absent.
        /// </summary>
        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            return row.Cells.Cast<UltraGridCell>().FirstOrDefault(c => c.Column.Key == fieldKey)?.Value;
        }

        /// <summary>
        /// Builds a column-key to cell-value map for one row, or null when the row has no cell
        /// collection.
        /// </summary>
        private static IDictionary<string, object> GetDataByRow(UltraGridRow row)
        {
            var gridRowCells = row.Cells;

            return gridRowCells?.Cast<UltraGridCell>().ToDictionary(c => c.Column.Key, c => c.Value);
        }

        #endregion

        #region Button Handlers

        /// <summary>
        /// Runs when the grid's layout is initialized after binding. These settings replace the
        /// header-click, cell-click and view-style values set in Initialize: single-row, read-only
        /// selection with externally handled single-column sorting. The sub-view manager then adds
        /// its own layout.
        /// </summary>
        private async void OnListGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            e.Layout.Override.AllowUpdate = DefaultableBoolean.False;
            e.Layout.Override.SelectTypeRow = SelectType.Single;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            e.Layout.Scrollbars = Scrollbars.Both;
            e.Layout.ScrollStyle = ScrollStyle.Immediate;
            await _paymentTermsGridView.OnListGridInitializeLayoutAsync(e.Layout);
        }
        
        /// <summary>
        /// Reuses the OK path, which acts on the grid's ActiveRow rather than on e.Row.
        /// </summary>
        private async void OnGridRowDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            OnButtonOKClick(sender, e);
            await Task.FromResult(0);
        }

       
        private async void OnButtonCancelClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Does nothing when no row is active, so the dialog stays open and PayTermSelected is
        /// unchanged.
        /// </summary>
        private async void OnButtonOKClick(object sender, EventArgs e)
        {
            if (_listGrid.ActiveRow == null)
            {
                return;
            }
            
            // The rows must be bound to DataRowView objects, as from a DataTable or DataView. Any
            // other list object makes this direct cast throw, and a null list object just returns.
            var dataBindedObject = ((DataRowView)_listGrid.ActiveRow.ListObject);
            if (dataBindedObject == null) { return; }

            // Reads the "Code" and "Name" columns by name; a DBNull value becomes an empty string
            // through ToString.
            payTermSelected.Code = dataBindedObject["Code"].ToString();
            payTermSelected.Name = dataBindedObject["Name"].ToString();
            
            // DialogResult is set before Close so a ShowDialog caller sees OK and can then read
            // PayTermSelected.
            _form.DialogResult = DialogResult.OK;
            _form.Close();
            await Task.FromResult(0);
        }

        /// <summary>
        /// With ExternalSortSingle the grid only shows the sort indicator and does not reorder rows
        /// itself. It passes the new sort to the controller as key and descending-flag pairs, for
        /// example ("Name", true) for a descending Name header.
        /// </summary>
        private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            _manipulator.OnBeforeSortChange(e.SortedColumns.Cast<UltraGridColumn>().Select(sc => new KeyAndOrder(sc.Key, sc.SortIndicator == SortIndicator.Descending)).ToArray());
        }

        /// <summary>
        /// Passes no text; the controller reads the current value back through SearchText.
        /// </summary>
        private void OnSearchValueChanged(object sender, EventArgs e)
        {
            _manipulator.OnSearchValueChanged();
        }

        #endregion

        #region Form Initialization (Public)

        /// <summary>
        /// BeginInit and SuspendLayout calls below are paired with EndInit and ResumeLayout at the
        /// end, so the controls are configured without intermediate layout passes.
        /// </summary>
        public void Initialize(ChoosePaymentTermsrForm form, IContainer container)
        {
            _form = form;

            _pnlGrid = new Panel();
            _listGrid = new UltraGrid();
            _ultraSB = new UltraStatusBar();
            _pnlCommand = new Panel();
            _btnOK = new UltraButton();
            _btnCancel = new UltraButton();
            _pnlEditCard = new Panel();
            _pnlSearch = new Panel();
            _txtSearch = new UltraTextEditor();
            _lblSearch = new System.Windows.Forms.Label();
            _optItemFilter = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();

            _pnlGrid.SuspendLayout();
            _pnlCommand.SuspendLayout();
            _pnlSearch.SuspendLayout();
            ((ISupportInitialize)(_listGrid)).BeginInit();
            ((ISupportInitialize)(_ultraSB)).BeginInit();
            ((ISupportInitialize)(_txtSearch)).BeginInit();
            _form.SuspendLayout();
            // 
            // pnlGrid
            // 
            this._pnlGrid.Controls.Add(this._listGrid);
            // Anchored on all four sides, so the grid panel grows and shrinks with the form while
            // keeping its margins.
            this._pnlGrid.Location = new System.Drawing.Point(10, 35);
            this._pnlGrid.Name = "pnlGrid";
            this._pnlGrid.TabIndex = 0;
            this._pnlGrid.BorderStyle = BorderStyle.Fixed3D;
            this._pnlGrid.Size = new System.Drawing.Size(762, 360);
            this._pnlGrid.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            // 
            // btnOK
            // 
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                System.Windows.Forms.AnchorStyles.Right;
            this._btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this._btnOK.Location = new System.Drawing.Point(600, 4);
            this._btnOK.Name = "cmdOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = AppResource.CMD_OK;
            this._btnOK.Click += OnButtonOKClick;

            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            // This DialogResult closes a modally shown form with Cancel on its own, without any
            // code in OnButtonCancelClick.
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(680, 4);
            this._btnCancel.Name = "cmdCancel";
            this._btnCancel.Size = new System.Drawing.Size(72, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = AppResource.CMD_CANCEL;
            this._btnCancel.Click += OnButtonCancelClick;
            // 
            // pnlCommand
            // 
            this._pnlCommand.Controls.Add(this._btnOK);
            this._pnlCommand.Controls.Add(this._btnCancel);
            this._pnlCommand.Controls.Add(this._optItemFilter);
            // Docked to the bottom, so the OK and Cancel buttons, anchored right, follow the
            // form's bottom-right corner.
            this._pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlCommand.Location = new System.Drawing.Point(8, 398);
            this._pnlCommand.Name = "pnlCommand";
            this._pnlCommand.Size = new System.Drawing.Size(762, 32);
            this._pnlCommand.TabIndex = 2;
            // 
            // pnlEditCard
            // 
            this._pnlEditCard.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlEditCard.Location = new System.Drawing.Point(8, 386);
            this._pnlEditCard.Name = "pnlEditCard";
            this._pnlEditCard.Size = new System.Drawing.Size(762, 12);
            this._pnlEditCard.TabIndex = 1;
            // Hidden, so although it is docked to the bottom it takes up no space.
            this._pnlEditCard.Visible = false;

            // 
            // lblSearch
            // 
            this._lblSearch.Location = new System.Drawing.Point(4, 3);
            this._lblSearch.Name = "lblSearch";
            this._lblSearch.Size = new System.Drawing.Size(166, 26);
            this._lblSearch.TabIndex = 0;
            this._lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + ":";
            this._lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSearch
            // 
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("PS");
            this._txtSearch.Anchor = (AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            editorButton1.Key = "PS";
            editorButton1.Visible = false;
            this._txtSearch.ButtonsRight.Add(editorButton1);
            this._txtSearch.Location = new System.Drawing.Point(176, 3);
            this._txtSearch.Name = "txtSearch";
            this._txtSearch.Size = new System.Drawing.Size(662, 21);
            this._txtSearch.TabIndex = 1;
            // Each change to the search text is passed straight to the controller through
            // OnSearchValueChanged.
            this._txtSearch.ValueChanged += OnSearchValueChanged;
            // 
            // pnlSearch
            // 
            this._pnlSearch.Controls.Add(this._lblSearch);
            this._pnlSearch.Controls.Add(this._txtSearch);
            // Docked to the top above the grid, and the text editor is anchored left and right so
            // it stretches with the form.
            this._pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlSearch.Location = new System.Drawing.Point(8, 151);
            this._pnlSearch.Name = "pnlSearch";
            this._pnlSearch.TabIndex = 1;
            this._pnlSearch.Size = new System.Drawing.Size(762, 30);
            // 
            // listGrid
            // 
            this._listGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
                                    |System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._listGrid.DisplayLayout.Appearance = appearance3;
            this._listGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._listGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this._listGrid.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this._listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this._listGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this._listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this._listGrid.DisplayLayout.MaxColScrollRegions = 1;
            this._listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this._listGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._listGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this._listGrid.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._listGrid.DisplayLayout.Override.CellAppearance = appearance11;
            // Replaced with RowSelect in OnListGridInitializeLayout, so a cell click selects the
            // whole row.
            this._listGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this._listGrid.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this._listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this._listGrid.DisplayLayout.Override.HeaderAppearance = appearance13;
            // Replaced with ExternalSortSingle in OnListGridInitializeLayout once the grid is
            // bound.
            this._listGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this._listGrid.DisplayLayout.Override.RowAppearance = appearance14;
            this._listGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this._listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            this._listGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._listGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._listGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._listGrid.Location = new System.Drawing.Point(3, 3);
            this._listGrid.Name = "listGrid";
            this._listGrid.Size = new System.Drawing.Size(752, 352);
            this._listGrid.TabIndex = 0;
            // These three handlers connect the grid to the layout overrides, OK by double-click,
            // and sort forwarding.
            this._listGrid.InitializeLayout += OnListGridInitializeLayout;
            this._listGrid.DoubleClickRow += OnGridRowDoubleClickRow;
            this._listGrid.BeforeSortChange += OnGridBeforeSortChange;
            // 
            // ultraSB
            // 
            this._ultraSB.Name = "ultraSB";
            // The "RW" panel has a fixed 120-pixel width and shows the entry count; the
            // spring-sized "FL" panel takes the rest of the bar's width.
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = AppResource.LBL_ENTRIES + ":";
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "FL";
            ultraStatusPanel2.SizingMode = PanelSizingMode.Spring;
            this._ultraSB.Panels.AddRange(new UltraStatusPanel[] {
            this.ultraStatusPanel1, this.ultraStatusPanel2});
            this._ultraSB.TabIndex = 7;
            this._ultraSB.Location = new System.Drawing.Point(0, 430);
            this._ultraSB.Size = new System.Drawing.Size(778, 20);

            // WinForms docks controls in z-order, which follows this order of Controls.Add, so
            // reordering these calls changes which panel claims its edge first.
            _form.Controls.Add(this._pnlGrid);
            _form.Controls.Add(this._pnlEditCard);
            _form.Controls.Add(this._pnlSearch);
            _form.Controls.Add(this._pnlCommand);
            _form.Controls.Add(this._ultraSB);

            // 
            // frmCreateItemList
            // 
            this._form.ShowInTaskbar = false;
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(778, 450);
            this._form.Icon = Resources.ItemsIcon;
            this._form.Name = "frmCreateItemList";
            // Only a first caption: OnFormLoadAsync replaces it when the form is shown.
            this._form.Text = MELDADEX.APP.Resources.AppResource.MERCH_ITEM;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // Using Shown means data loading starts after the dialog is visible rather than while
            // it is being created.
            this._form.Shown += OnFormLoadAsync;

            // Layout is resumed without an immediate pass on the panels; the search panel gets one
            // explicit PerformLayout, and the form lays out as a whole once it is shown.
            _pnlGrid.ResumeLayout(false);
            _pnlCommand.ResumeLayout(false);
            _pnlSearch.ResumeLayout(false);
            _pnlSearch.PerformLayout();
            ((ISupportInitialize)(_txtSearch)).EndInit();
            ((ISupportInitialize)(_listGrid)).EndInit();
            ((ISupportInitialize)(_ultraSB)).EndInit();

            _form.ResumeLayout(false);
        }

        #endregion
    }
}
