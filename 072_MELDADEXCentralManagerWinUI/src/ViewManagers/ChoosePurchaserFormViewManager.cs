/*
 * Builds and runs a modal dialog for picking one purchaser from a grid. Initialize creates every
 * control on the given form and wires its events. When the form is first shown, the title is set
 * and the controller receives this object through InitializeAsync. Through the grid view model
 * interface the controller then sets the data source, search label, sort and selection. Search
 * edits and header sort clicks go back to the controller, and OK or a row double-click copies Code
 * and Name from the active row into PurchaserSelected before closing with DialogResult.OK.
 */
using System;
using System.Threading.Tasks;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.ViewModels.Grid;
using MELDADEX.Central.Manager.WinUI.Forms;
using Infragistics.Win.UltraWinStatusBar;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System.ComponentModel;
using MELDADEX.Central.Manager.UiControllers;


namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The controller only sees this class through its view model interfaces, so every grid
    /// operation it needs is mapped here onto the one UltraGrid built in Initialize.
    /// </summary>
    public sealed class ChoosePurchaserFormViewManager : IViewManager<ChoosePurchaserForm>, IChoosePurchaserFormViewModel, IGridFormViewModel
    {
        /// <summary>
        /// Returns the one instance created with the field, which OK fills in place; it is never
        /// null, and on cancel this class assigns neither Code nor Name.
        /// </summary>
        public PurchaserModel PurchaserSelected { get { return purchaserSelected; } }

        private UltraButton _btnOK;
        private UltraOptionSet _optItemFilter;
        private UltraButton _btnCancel;
        private Panel _pnlSearch;
        private Label _lblSearch;
        private UltraTextEditor _txtSearch;
        private Panel _pnlGrid;
        private UltraGrid _listGrid;
        private Panel _pnlCommand;
        private Panel _pnlEditCard;
        private UltraStatusBar _ultraSB;
        /// <summary>
        /// When this is empty, OnFormLoadAsync takes the form title from the controller instead.
        /// </summary>
        string _strFormTitle = string.Empty;

        RelatedEntity _related;
        IEntityPickerViewModel _entityPicker;
        ChoosePurchaserForm _form;
        /// <summary>
        /// Filled by OnButtonOKClick and read by callers through PurchaserSelected after the dialog
        /// closes.
        /// </summary>
        PurchaserModel purchaserSelected = new PurchaserModel();
        /// <summary>
        /// Controller that loads data and receives the search and sort callbacks raised by this
        /// view.
        /// </summary>
        readonly ChoosePurchaserController _manipulator;
        /// <summary>
        /// Receives the grid layout after this class applies its own overrides, so it gets the last
        /// word on column setup.
        /// </summary>
        readonly IGridSubViewManger _purchaserGridView;
        /// <summary>
        /// Created with the object so the GridDataSource setter can write the entry count;
        /// Initialize adds both panels to the status bar.
        /// </summary>
        UltraStatusPanel ultraStatusPanel1=new UltraStatusPanel();
        UltraStatusPanel ultraStatusPanel2=new UltraStatusPanel();

        /// <summary>
        /// Only stores dependencies; no control exists until Initialize runs, so no interface
        /// member may be used before then.
        /// </summary>
        public ChoosePurchaserFormViewManager(ChoosePurchaserController manipulator, PurchasersGridSubViewManager itemsGridView)
        {
            _manipulator = manipulator;
            _purchaserGridView = itemsGridView;
        }

        /// <summary>
        /// Hooked to Shown, so it runs once when the dialog first appears. The title is set before
        /// awaiting so it shows at once; being async void, exceptions from InitializeAsync are not
        /// returned to a caller.
        /// </summary>
        async void OnFormLoadAsync(object sender, EventArgs e)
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

        /// <summary>
        /// Always reports an item list, whatever the grid holds.
        /// </summary>
        DataSourceKind IGridFormViewModel.DataSourceKind
        {
            get { return DataSourceKind.Items; }
        }

        /// <summary>
        /// The setter binds first and then counts, so the status text matches the new rows, e.g. 12
        /// bound rows give the LBL_ENTRIES text followed by " : 12". A null value unbinds the grid
        /// but leaves the previous count showing.
        /// </summary>
        object IGridFormViewModel.GridDataSource
        {
            get { return _listGrid.DataSource; }
            set
            {               
                _listGrid.DataSource = value;
                if(value!=null)
                {
                  ultraStatusPanel1.Text=AppResource.LBL_ENTRIES+" : "+_listGrid.Rows.Count.ToString();
                }
                
            }
        }

        /// <summary>
        /// Both values are constant: status is always Complete and the store is always 0.
        /// </summary>
        StatusInfo IGridFormViewModel.GridStatus
        {
            get { return StatusInfo.Complete; }
        }

        int IGridFormViewModel.StoreID
        {
            get { return 0; }
        }

        /// <summary>
        /// Reads and writes the search editor directly; the editor's ValueChanged handler is what
        /// reports edits to the controller.
        /// </summary>
        string IGridFormViewModel.SearchText
        {
            get { return _txtSearch.Text; }
            set { _txtSearch.Text = value; }
        }

        string IGridFormViewModel.SearchLabel
        {
            get { return _lblSearch.Text; }

            // Wraps a non-empty value in parentheses, e.g. "Name" gives FRM_LIST_SEARCH2 + " (
            // Name )". A null or empty value leaves the resource text alone, without the ":" that
            // Initialize first puts there.
            set
            {
                if (!string.IsNullOrEmpty(value))
                    value = " ( " + value + " )";

                _lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + value;
            }
        }

        /// <summary>
        /// Replaces any existing sort on band 0 with this single column, so at most one sort key is
        /// shown after the call.
        /// </summary>
        void IGridFormViewModel.AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc)
        {
            SortedColumnsCollection sortedColumns = _listGrid.DisplayLayout.Bands[0].SortedColumns;
            sortedColumns.Clear();
            sortedColumns.Add(selectedColumnKey, isSelectedColumnDesc);
        }

        /// <summary>
        /// Returns null when band 0 has no column with that key.
        /// </summary>
        Type IGridFormViewModel.GetColumnType(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey)?.DataType;
        }

        /// <summary>
        /// Returns null when the key is unknown or the column has no header.
        /// </summary>
        string IGridFormViewModel.GetColumnCaption(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey)?.Header?.Caption;
        }

        /// <summary>
        /// Each row's id cell goes through Convert.ToInt32 (a null cell becomes 0) and is compared
        /// with int.Equals(object). That only matches when recordId is a boxed int of the same
        /// value; a long 5 never matches an int 5. The loop does not stop, so if several rows
        /// match, the last one stays selected.
        /// </summary>
        void IGridFormViewModel.SelectRecordWithID(object recordId)
        {
            foreach (UltraGridRow row in _listGrid.Rows)
            {
                if (Convert.ToInt32(GetRowFieldValue(row, _manipulator.RowIdKey)).Equals(recordId))
                {
                    // The active row is cleared before the selection changes, so only the matched
                    // row ends up selected and active.
                    this._listGrid.ActiveRow = null;
                    this._listGrid.Selected.Rows.Clear();

                    this._listGrid.Selected.Rows.Add(row);
                    this._listGrid.ActiveRow = row;
                    this._listGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);
                }
            }
        }

        /// <summary>
        /// Finds the cell by column key; returns null when the row has no such column.
        /// </summary>
        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            return row.Cells.Cast<UltraGridCell>().FirstOrDefault(c => c.Column.Key == fieldKey)?.Value;
        }

        /// <summary>
        /// Maps each column key to its cell value for one row; returns null when the row has no
        /// cell collection.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, object> GetDataByRow(UltraGridRow row)
        {
            return row.Cells?.Cast<UltraGridCell>().ToDictionary(c => c.Column.Key, c => c.Value);
        }

        /// <summary>
        /// Runs when data is bound and overrides settings made in Initialize. SortMulti becomes
        /// ExternalSortSingle, so the grid shows the indicator but leaves reordering to the
        /// controller through BeforeSortChange. EditAndSelectText becomes RowSelect with editing
        /// turned off, so a click picks a whole row.
        /// </summary>
        private async void OnListGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            e.Layout.Override.AllowUpdate = DefaultableBoolean.False;
            e.Layout.Override.SelectTypeRow = SelectType.Single;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            e.Layout.Scrollbars = Scrollbars.Vertical;
            e.Layout.ScrollStyle = ScrollStyle.Immediate;
            await _purchaserGridView.OnListGridInitializeLayoutAsync(e.Layout);
        }

        /// <summary>
        /// A double-click reuses the OK path, so it needs the same active row and DataRowView. The
        /// awaited task is already complete.
        /// </summary>
        async void OnGridRowDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
          OnButtonOKClick(sender,e);
          await Task.FromResult(0);
        }

        /// <summary>
        /// Closing on Cancel comes from the button's DialogResult.Cancel set in Initialize, not
        /// from this handler.
        /// </summary>
        async void OnButtonCancelClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Needs an active row whose ListObject is a DataRowView, as when the source is a DataTable
        /// or DataView; any other bound type makes this cast throw. With no active row it does
        /// nothing and the dialog stays open.
        /// </summary>
        async void OnButtonOKClick(object sender, EventArgs e)
        {
            if (_listGrid.ActiveRow == null)
                return;

            DataRowView row = (DataRowView) _listGrid.ActiveRow.ListObject;

            if (row == null)
                return;

            // Both columns must exist in the row's table, or the indexer throws; a DBNull value
            // becomes an empty string.
            purchaserSelected.Code = row["Code"].ToString();
            purchaserSelected.Name = row["Name"].ToString();
             
            // The dialog result is set before Close, so the caller sees OK when the modal form
            // returns.
            _form.DialogResult= DialogResult.OK;
            _form.Close();
                await Task.FromResult(0);
        }

        /// <summary>
        /// Sends the pending sort to the controller as key and direction pairs. For example, a
        /// descending click on "Name" gives one KeyAndOrder("Name", true).
        /// </summary>
        private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            _manipulator.OnBeforeSortChange(e.SortedColumns.Cast<UltraGridColumn>().Select(sc => new KeyAndOrder(sc.Key, sc.SortIndicator == SortIndicator.Descending)).ToArray());
        }

        /// <summary>
        /// Fires on each change of the editor value; the controller decides whether and how to
        /// filter.
        /// </summary>
        private void OnSearchValueChanged(object sender, EventArgs e)
        {
            _manipulator.OnSearchValueChanged();
        }

        /// <summary>
        /// Must run once, before the form is shown, because every handler and interface member uses
        /// the fields assigned here.
        /// </summary>
        public  void Initialize(ChoosePurchaserForm form, IContainer container)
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
            _lblSearch = new Label();
            _optItemFilter = new UltraOptionSet();
            Infragistics.Win.Appearance layoutAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance groupByBoxAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance bandLabelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance promptAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance activeCellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance activeRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance cardAreaAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance cellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance groupByRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance headerAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance rowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance templateAddRowAppearance = new Infragistics.Win.Appearance();
                        

            // Layout suspension and BeginInit hold off layout and initialization until every
            // property is set; each is matched by ResumeLayout or EndInit at the end of this
            // method.
            _pnlGrid.SuspendLayout();
            _pnlCommand.SuspendLayout();
            _pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_listGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_ultraSB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtSearch)).BeginInit();
            form.SuspendLayout();

             
            // The grid panel is anchored on all four sides, so it and the grid inside it grow with
            // the form.
            _pnlGrid.Controls.Add(_listGrid);
            _pnlGrid.Location = new System.Drawing.Point(10, 35);
            _pnlGrid.Name = "pnlGrid";
            _pnlGrid.TabIndex = 0;
            _pnlGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _pnlGrid.Size = new System.Drawing.Size(762, 360);
            _pnlGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                                    | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        
            
            // The two-choice filter is hidden and set to 0, and no handler is attached to it here.
            _optItemFilter.Items.AddRange(new ValueListItem[] { new ValueListItem(0, "All Items"), new ValueListItem(1, "Supplier Items") });
            _optItemFilter.Location = new System.Drawing.Point(10, 0);
            _optItemFilter.Size = new System.Drawing.Size(400, 20);
            _optItemFilter.BorderStyle = UIElementBorderStyle.None;
            _optItemFilter.Value = 0;
            _optItemFilter.Visible = false;


            // OK and Cancel are anchored top-right within the bottom-docked command panel, so they
            // stay at its right edge when the form widens.
            _btnOK.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _btnOK.ButtonStyle = UIElementButtonStyle.Office2013Button;
            _btnOK.Location = new System.Drawing.Point(600, 4);
            _btnOK.Name = "cmdOK";
            _btnOK.Size = new System.Drawing.Size(75, 23);
            _btnOK.TabIndex = 0;
            _btnOK.Text = AppResource.CMD_OK;
            _btnOK.Click += OnButtonOKClick;

            _btnCancel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _btnCancel.ButtonStyle = UIElementButtonStyle.Office2013Button;
            // This DialogResult is what closes the modal form on Cancel, since the click handler
            // is empty.
            _btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(680, 4);
            _btnCancel.Name = "cmdCancel";
            _btnCancel.Size = new System.Drawing.Size(72, 23);
            _btnCancel.TabIndex = 1;
            _btnCancel.Text = AppResource.CMD_CANCEL;
            _btnCancel.Click += OnButtonCancelClick;

         
            _pnlCommand.Controls.Add(_btnOK);
            _pnlCommand.Controls.Add(_btnCancel);
            _pnlCommand.Controls.Add(_optItemFilter);
            _pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            _pnlCommand.Name = "pnlCommand";
            _pnlCommand.TabIndex = 2;
            _pnlCommand.Location = new System.Drawing.Point(8, 398);
            _pnlCommand.Size = new System.Drawing.Size(762, 32);

             
            // A hidden bottom-docked panel that takes no space while invisible.
            _pnlEditCard.Dock = System.Windows.Forms.DockStyle.Bottom;
            _pnlEditCard.Name = "pnlEditCard";
            _pnlEditCard.TabIndex = 1;
            _pnlEditCard.Visible = false;
            _pnlEditCard.Location = new System.Drawing.Point(8, 386);
            _pnlEditCard.Size = new System.Drawing.Size(762, 12);

            _lblSearch.Location = new System.Drawing.Point(4, 3);
            _lblSearch.Name = "lblSearch";
            _lblSearch.Size = new System.Drawing.Size(166, 26);
            _lblSearch.TabIndex = 0;
            // Initial label text; the SearchLabel setter later replaces it, dropping the colon.
            _lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + ":";
            _lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // The "PS" editor button is added hidden, so it shows nothing to the user.
            EditorButton keysSearchEditorButton = new EditorButton("PS");
            _txtSearch.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            keysSearchEditorButton.Key = "PS";
            keysSearchEditorButton.Visible = false;
            _txtSearch.ButtonsRight.Add(keysSearchEditorButton);
            _txtSearch.Location = new System.Drawing.Point(176, 3);
            _txtSearch.Name = "txtSearch";
            _txtSearch.Size = new System.Drawing.Size(662, 21);
            _txtSearch.TabIndex = 1;
            // Every value change in the search box reaches the controller through
            // OnSearchValueChanged.
            _txtSearch.ValueChanged += OnSearchValueChanged;

            _pnlSearch.Controls.Add(_lblSearch);
            _pnlSearch.Controls.Add(_txtSearch);
            _pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            _pnlSearch.Location = new System.Drawing.Point(8, 151);
            _pnlSearch.Name = "pnlSearch";
            _pnlSearch.TabIndex = 1;
            _pnlSearch.Size = new System.Drawing.Size(762, 30);

           
            // The grid sits inside the grid panel at a 3-pixel inset and resizes with that panel.
            _listGrid.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            layoutAppearance.BackColor = System.Drawing.SystemColors.Window;
            layoutAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            _listGrid.DisplayLayout.Appearance = layoutAppearance;
            _listGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            _listGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            groupByBoxAppearance.BackColor = System.Drawing.SystemColors.ActiveBorder;
            groupByBoxAppearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            groupByBoxAppearance.BackGradientStyle = GradientStyle.Vertical;
            groupByBoxAppearance.BorderColor = System.Drawing.SystemColors.Window;
            _listGrid.DisplayLayout.GroupByBox.Appearance = groupByBoxAppearance;
            bandLabelAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            _listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = bandLabelAppearance;
            _listGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            promptAppearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
            promptAppearance.BackColor2 = System.Drawing.SystemColors.Control;
            promptAppearance.BackGradientStyle = GradientStyle.Horizontal;
            promptAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            _listGrid.DisplayLayout.GroupByBox.PromptAppearance = promptAppearance;
            _listGrid.DisplayLayout.MaxColScrollRegions = 1;
            _listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            activeCellAppearance.BackColor = System.Drawing.SystemColors.Window;
            activeCellAppearance.ForeColor = System.Drawing.SystemColors.ControlText;
            _listGrid.DisplayLayout.Override.ActiveCellAppearance = activeCellAppearance;
            activeRowAppearance.BackColor = System.Drawing.SystemColors.Highlight;
            activeRowAppearance.ForeColor = System.Drawing.SystemColors.HighlightText;
            _listGrid.DisplayLayout.Override.ActiveRowAppearance = activeRowAppearance;
            _listGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            _listGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            cardAreaAppearance.BackColor = System.Drawing.SystemColors.Window;
            _listGrid.DisplayLayout.Override.CardAreaAppearance = cardAreaAppearance;
            cellAppearance.BorderColor = System.Drawing.Color.Silver;
            cellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
            _listGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
            // Both this click action and the SortMulti header action below are replaced in
            // OnListGridInitializeLayout when data is bound.
            _listGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            _listGrid.DisplayLayout.Override.CellPadding = 0;
            groupByRowAppearance.BackColor = System.Drawing.SystemColors.Control;
            groupByRowAppearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            groupByRowAppearance.BackGradientAlignment = GradientAlignment.Element;
            groupByRowAppearance.BackGradientStyle = GradientStyle.Horizontal;
            groupByRowAppearance.BorderColor = System.Drawing.SystemColors.Window;
            _listGrid.DisplayLayout.Override.GroupByRowAppearance = groupByRowAppearance;
            headerAppearance.TextHAlignAsString = "Left";
            _listGrid.DisplayLayout.Override.HeaderAppearance = headerAppearance;
            _listGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            _listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            rowAppearance.BackColor = System.Drawing.SystemColors.Window;
            rowAppearance.BorderColor = System.Drawing.Color.Silver;
            _listGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
            _listGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            templateAddRowAppearance.BackColor = System.Drawing.SystemColors.ControlLight;
            _listGrid.DisplayLayout.Override.TemplateAddRowAppearance = templateAddRowAppearance;
            _listGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            _listGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            _listGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            _listGrid.Location = new System.Drawing.Point(3, 3);
            _listGrid.Name = "listGrid";
            _listGrid.Size = new System.Drawing.Size(752, 352);
            _listGrid.TabIndex = 0;
            // Layout, double-click and sort events are wired once here; wiring them again would
            // call each handler twice.
            _listGrid.InitializeLayout += OnListGridInitializeLayout;
            _listGrid.DoubleClickRow += OnGridRowDoubleClickRow;
            _listGrid.BeforeSortChange += OnGridBeforeSortChange;

            
            _ultraSB.Name = "ultraSB";
            // Panel "RW" shows the entry count written by the GridDataSource setter; panel "FL"
            // uses Spring sizing to fill the remaining width.
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = AppResource.LBL_ENTRIES + ":";
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "FL";
            ultraStatusPanel2.SizingMode = PanelSizingMode.Spring;
            this._ultraSB.Panels.AddRange(new UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2
               });
            _ultraSB.TabIndex = 7;
             
            // The status bar is placed rather than docked: 430 plus its height of 20 meets the
            // bottom of the 450-pixel client area.
            _ultraSB.Location = new System.Drawing.Point(0, 430);
            _ultraSB.Size = new System.Drawing.Size(778, 20);


            form.Controls.Add(this._pnlGrid);
            form.Controls.Add(this._pnlEditCard);
            form.Controls.Add(this._pnlSearch);
            form.Controls.Add(this._pnlCommand);
            form.Controls.Add(this._ultraSB);
            form.ShowInTaskbar = false;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new System.Drawing.Size(778, 450);
            form.Icon = Properties.Resources.ItemsIcon;
            // The Text set here is only a placeholder, since OnFormLoadAsync replaces it when the
            // form is shown.
            form.Name = "frmCreateItemList";
            form.Text = AppResource.MERCH_ITEM;
            form.StartPosition = FormStartPosition.CenterScreen;
            // Shown rather than Load, so the controller starts only after the controls are laid
            // out and visible.
            form.Shown += OnFormLoadAsync;

            // Resuming with false skips an immediate layout pass; only the search panel is laid
            // out at once.
            _pnlGrid.ResumeLayout(false);
            _pnlCommand.ResumeLayout(false);
            _pnlSearch.ResumeLayout(false);
            _pnlSearch.PerformLayout();

            ((System.ComponentModel.ISupportInitialize)(_txtSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_listGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_ultraSB)).EndInit();

          // Ends the form's layout suspension; the docked and anchored panels are arranged on the
          // next layout pass.
          form.ResumeLayout(false);
        }
    }
}
