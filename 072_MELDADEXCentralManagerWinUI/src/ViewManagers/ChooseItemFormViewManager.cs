/*
 * Builds a modal item-picker dialog in code and connects it to a ChooseItemController that fills
 * and sorts the grid. The expected order is: the constructor, then SetItemPicker, then Initialize
 * with the form. When the form is first shown, the stored title, parent ID and exclude state go to
 * the controller, which receives this object as its grid view model. The controller then talks
 * back through the explicit IGridFormViewModel members for data source, search text and sorting.
 * OK or a row double-click hands the selected row's ID and ItemType to the entity picker, and the
 * dialog closes only if the pick is accepted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using MELDADEX.Central.Manager.ViewModels.Grid;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.WinUI.Properties;
using AppResource = MELDADEX.APP.Resources.AppResource;
using RelatedEntity = MELDADEX.Central.Models.Enums.RelatedEntity;
using MELDADEX.Central.Manager.UiControllers;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Plays two roles: it builds the form's controls through IViewManager, and it serves as the
    /// controller's view model through the explicit interface members below.
    /// </summary>
    public sealed class ChooseItemFormViewManager : IViewManager<ChooseItemForm>, IChooseItemFormViewModel, IGridFormViewModel
    {
        #region Variables

        #region Containers

        private UltraButton _btnOK;
        private UltraOptionSet _optItemFilter;
        private Infragistics.Win.Misc.UltraButton _btnCancel;
        private Panel _pnlSearch;
        private Label _lblSearch;
        private UltraTextEditor _txtSearch;
        private Panel _pnlGrid;
        private Infragistics.Win.UltraWinGrid.UltraGrid _listGrid;
        private Panel _pnlCommand;
        private Panel _pnlEditCard;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar _ultraSB;
        /// <summary>
        /// Status panel 1 shows the row count and is updated by the GridDataSource setter; panel 2
        /// springs to fill the rest of the bar.
        /// </summary>
        private UltraStatusPanel ultraStatusPanel1 = new UltraStatusPanel();
        private UltraStatusPanel ultraStatusPanel2 = new UltraStatusPanel();
        #endregion

        /// <summary>
        /// These values are set by SetItemPicker and read later: the title, parent ID and exclude
        /// state when the form is shown, and the picker and related entity on OK.
        /// </summary>
        private string _strFormTitle;
        private int _ParentItemID;
        private int _excludeState;
        private RelatedEntity _related;
        private IEntityPickerViewModel _entityPicker;
        #endregion Variables


        #region Properties
        /// <summary>
        /// Assigned in Initialize; until then every member that touches the form or its controls
        /// would hit null.
        /// </summary>
        private ChooseItemForm _form;
        private readonly ChooseItemController _manipulator;
        /// <summary>
        /// The constructor takes the concrete ItemsGridSubViewManager, but the field keeps only the
        /// interface, which is all the layout handler needs.
        /// </summary>
        private readonly IGridSubViewManger _itemsGridView;

        #endregion Properties

        public ChooseItemFormViewManager(ChooseItemController manipulator, ItemsGridSubViewManager itemsGridView)
        {
            _manipulator = manipulator;
            _itemsGridView = itemsGridView;
        }

        #region Set Properties

        /// <summary>
        /// Returns this so it can be chained after construction. It must run before the form is
        /// shown, because OnFormLoadAsync copies these fields into the controller at that point.
        /// </summary>
        public ChooseItemFormViewManager SetItemPicker(IEntityPickerViewModel entityPicker, RelatedEntity related, string strFormTitle, int ParentItemID, int excludeState)
        {
            _strFormTitle = strFormTitle;
            _ParentItemID = ParentItemID;
            _entityPicker = entityPicker;
            _related = related;
            _excludeState = excludeState;
            return this;
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Despite its name, Initialize wires this handler to Shown, not Load, so the window is
        /// already visible while the controller initializes asynchronously.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // A null or empty title falls back to the controller's own Title.
            if (String.IsNullOrEmpty(_strFormTitle))
            {
                _form.Text = _manipulator.Title;
            }
            else
            {
                _form.Text = _strFormTitle;
            }
            // Both values are pushed before InitializeAsync so the controller already has them
            // when it first loads data.
            _manipulator.ParentItemID = _ParentItemID;
            _manipulator.ExcludeState = _excludeState;
            await _manipulator.InitializeAsync(this);
        }


        #endregion

        #region This



        #region From ListForm
        /// <summary>
        /// Constant answers: the grid always lists items, active status and store 0, whatever the
        /// controller asks.
        /// </summary>
        DataSourceKind IGridFormViewModel.DataSourceKind => DataSourceKind.Items;
        object IGridFormViewModel.GridDataSource
        {
            get => _listGrid.DataSource;
            // A null assignment clears the grid but leaves the status panel showing the previous
            // count.
            set
            {


                _listGrid.DataSource = value;
                if (value != null)
                {
                    // For a data source that yields 25 top-level rows, the panel reads LBL_ENTRIES
                    // followed by " : 25". The initial text set in Initialize uses ":" with no
                    // spaces and no count.
                    this.ultraStatusPanel1.Text = AppResource.LBL_ENTRIES + " : " + _listGrid.Rows.Count;
                }
            }
        }


        StatusInfo IGridFormViewModel.GridStatus => StatusInfo.Active;

        int IGridFormViewModel.StoreID => 0;

        string IGridFormViewModel.SearchText
        {
            get { return _txtSearch.Text; }
            set { _txtSearch.Text = value; }
        }

        string IGridFormViewModel.SearchLabel
        {
            get { return _lblSearch.Text; }
            // The getter returns the whole label text, not the last value set. For example, "Name"
            // gives FRM_LIST_SEARCH2 + " ( Name )", while null or empty gives FRM_LIST_SEARCH2
            // alone, without the colon that Initialize adds.
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    value = " ( " + value + " )";
                }
                _lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + value;
            }
        }

        /// <summary>
        /// Replaces any existing sort on band 0 with a single column. For example, ("Price", true)
        /// leaves only Price sorted descending.
        /// </summary>
        void IGridFormViewModel.AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc)
        {
            var sortedColumnsCollection = _listGrid.DisplayLayout.Bands[0].SortedColumns;
            sortedColumnsCollection.Clear();
            sortedColumnsCollection.Add(selectedColumnKey, isSelectedColumnDesc);
        }

        /// <summary>
        /// Returns null when no band-0 column has that key.
        /// </summary>
        Type IGridFormViewModel.GetColumnType(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey)?.DataType;
        }

        string IGridFormViewModel.GetColumnCaption(string columnKey)
        {
            // Both the null-conditional steps lead to a null result, whether the column or its
            // header is missing.
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault(c => c.Key == columnKey)?.Header?.Caption;
        }

        /// <summary>
        /// Compares through Int32.Equals(object), so a match happens only when recordId is a boxed
        /// int; a long or string with the same number never matches. The loop does not stop at a
        /// match, so if IDs repeat, the last matching row ends up selected.
        /// </summary>
        void IGridFormViewModel.SelectRecordWithID(object recordId)
        {
            foreach (UltraGridRow row in _listGrid.Rows)
            {
                if (Convert.ToInt32(GetRowFieldValue(row, _manipulator.RowIdKey)).Equals(recordId))
                {
                    // The active row is cleared first and set again after the selection changes,
                    // so the row becomes active and selected together before it is scrolled into
                    // view.
                    _listGrid.ActiveRow = null;
                    _listGrid.Selected.Rows.Clear();
                    _listGrid.Selected.Rows.Add(row);
                    _listGrid.ActiveRow = row;
                    _listGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);
                }
            }
        }

        /// <summary>
        /// Does a linear search over the row's cells. It returns null when no cell has that column
        /// key, and Convert.ToInt32 turns that null into 0 for callers.
        /// </summary>
        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            return row.Cells.Cast<UltraGridCell>().FirstOrDefault(c => c.Column.Key == fieldKey)?.Value;
        }

        /// <summary>
        /// Builds a map from column key to cell value for one row; it returns null when the row has
        /// no cell collection.
        /// </summary>
        private static IDictionary<string, object> GetDataByRow(UltraGridRow row)
        {
            if (row.Cells == null) return null;
            return row.Cells.Cast<UltraGridCell>().ToDictionary(c => c.Column.Key, c => c.Value);
        }
        #endregion

        #region ListGrid events

        /// <summary>
        /// Runs when the grid builds its layout for a data source, so these settings override the
        /// SortMulti and EditAndSelectText values set in Initialize. With ExternalSortSingle the
        /// grid only shows the sort indicator and leaves the ordering to OnGridBeforeSortChange and
        /// the controller. Column setup is then handed to the items sub-view manager.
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
            await ((IGridSubViewManger)_itemsGridView).OnListGridInitializeLayoutAsync(e.Layout);
        }

        /// <summary>
        /// A double-click takes exactly the OK path, so the same picker checks and closing rules
        /// apply.
        /// </summary>
        private async void OnGridRowDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            OnButtonOKClick(sender, e);
            await Task.FromResult(0);
        }
        #endregion

        #region UltraGrid events
        /// <summary>
        /// With no selected row, or an ID of 0 or less, the form closes with EntityPicked left
        /// unset. A missing ID cell converts to 0 and so also closes without a pick.
        /// </summary>
        private async void OnButtonOKClick(object sender, EventArgs e)
        {
            if (_listGrid.Selected.Rows.Count > 0)
            {
                UltraGridRow row = _listGrid.Selected.Rows[0];

                int selectedId = Convert.ToInt32(GetRowFieldValue(row, _manipulator.RowIdKey));

                if (selectedId > 0)
                {
                    // The picker takes the row's item (its TryPickEntityAsync shows its own
                    // warning when it refuses); a refusal keeps the dialog open so the user can
                    // pick another row.
                    int itemType = Convert.ToInt32(GetRowFieldValue(row, "ItemType"));
                    if (!await this._entityPicker.TryPickEntityAsync(selectedId, itemType, _related))
                    {
                        return;
                    }
                    // Reached only after the picker accepts. This flag is the only success signal
                    // set on this path, since the form is closed without a DialogResult.
                    _form.EntityPicked = true;
                }

            }
            // Also reached by the no-selection and non-positive-ID cases, which makes OK behave
            // like a plain close there.
            _form.Close();
        }



        /// <summary>
        /// Turns the grid's pending sort columns into key/descending pairs for the controller. For
        /// example, Name sorted descending becomes KeyAndOrder("Name", true).
        /// </summary>
        private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            _manipulator.OnBeforeSortChange(e.SortedColumns.Cast<UltraGridColumn>().Select(sc =>
                    new KeyAndOrder(sc.Key, sc.SortIndicator == SortIndicator.Descending)
                )
                .ToArray()
            );
        }


        #endregion
        #region UITextBox

        /// <summary>
        /// Fires on every edit of the search box; the controller reads the text back through
        /// SearchText.
        /// </summary>
        private void OnSearchValueChanged(object sender, EventArgs e)
        {
            _manipulator.OnSearchValueChanged();
        }
        #endregion

        #endregion



        #region Designers

        /// <summary>
        /// Must run before any other member, because it creates every control those members use.
        /// The layout calls and BeginInit at the start are paired with ResumeLayout and EndInit at
        /// the end, so sizing and initialization happen once, after all properties are set.
        /// </summary>
        public void Initialize(ChooseItemForm form, System.ComponentModel.IContainer container)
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
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            var appearance14 = new Infragistics.Win.Appearance();

            _pnlGrid.SuspendLayout();
            _pnlCommand.SuspendLayout();
            _pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_listGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_ultraSB).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_txtSearch).BeginInit();
            form.SuspendLayout();
            // 
            // pnlGrid
            // 
            _pnlGrid.Controls.Add(_listGrid);
            _pnlGrid.Location = new System.Drawing.Point(10, 35);
            _pnlGrid.Name = "pnlGrid";
            _pnlGrid.TabIndex = 0;
            _pnlGrid.BorderStyle = BorderStyle.Fixed3D;
            _pnlGrid.Size = new System.Drawing.Size(762, 360);
            _pnlGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right;

            // The filter option set starts hidden with value 0, and nothing in this class reads
            // it.
            _optItemFilter.Items.AddRange(new[] {
				new ValueListItem(0, "All Items"),
				new ValueListItem(1, "Supplier Items")
			});
            _optItemFilter.Location = new System.Drawing.Point(10, 0);
            _optItemFilter.Size = new System.Drawing.Size(400, 20);
            _optItemFilter.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            _optItemFilter.Value = 0;
            _optItemFilter.Visible = false;

            _btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnOK.ButtonStyle = UIElementButtonStyle.Office2010ButtonSeriesForward;
            _btnOK.Location = new System.Drawing.Point(600, 4);
            _btnOK.Name = "cmdOK";
            _btnOK.Size = new System.Drawing.Size(75, 23);
            _btnOK.TabIndex = 0;
            _btnOK.Text = AppResource.CMD_OK;
            _btnOK.Click += OnButtonOKClick;

            _btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnCancel.ButtonStyle = UIElementButtonStyle.Office2010ButtonSeriesForward;
            // Cancel closes a modally shown form through DialogResult alone; no handler runs, so
            // EntityPicked stays false.
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(680, 4);
            _btnCancel.Name = "cmdCancel";
            _btnCancel.Size = new System.Drawing.Size(72, 23);
            _btnCancel.TabIndex = 1;
            _btnCancel.Text = AppResource.CMD_CANCEL;


            // 
            // pnlCommand
            // 
            _pnlCommand.Controls.Add(_btnOK);
            _pnlCommand.Controls.Add(_btnCancel);
            _pnlCommand.Controls.Add(_optItemFilter);
            _pnlCommand.Dock = DockStyle.Bottom;
            _pnlCommand.Name = "pnlCommand";
            _pnlCommand.TabIndex = 2;
            _pnlCommand.Location = new System.Drawing.Point(8, 398);
            _pnlCommand.Size = new System.Drawing.Size(762, 32);


            // Hidden, but still docked at the bottom above the command panel, holding a 12-pixel
            // slot in the layout.
            _pnlEditCard.Dock = DockStyle.Bottom;
            _pnlEditCard.Name = "pnlEditCard";
            _pnlEditCard.TabIndex = 1;
            _pnlEditCard.Visible = false;
            _pnlEditCard.Location = new System.Drawing.Point(8, 386);
            _pnlEditCard.Size = new System.Drawing.Size(762, 12);

            _lblSearch.Location = new System.Drawing.Point(4, 3);
            _lblSearch.Name = "lblSearch";
            _lblSearch.Size = new System.Drawing.Size(166, 26);
            _lblSearch.TabIndex = 0;
            _lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + ":";
            _lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;


            // An invisible right-side editor button with key "PS" is attached to the search box.
            var buttonsRight = new EditorButton
            {
                Key = "PS",
                Visible = false
            };
            _txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtSearch.ButtonsRight.Add(buttonsRight);
            _txtSearch.Location = new System.Drawing.Point(176, 3);
            _txtSearch.Name = "txtSearch";
            _txtSearch.Size = new System.Drawing.Size(662, 21);
            _txtSearch.TabIndex = 1;
            // Search changes reach the controller through this handler only.
            _txtSearch.ValueChanged += OnSearchValueChanged;

            // 
            // pnlSearch
            // 
            _pnlSearch.Controls.Add(_lblSearch);
            _pnlSearch.Controls.Add(_txtSearch);
            _pnlSearch.Dock = DockStyle.Top;
            _pnlSearch.Location = new System.Drawing.Point(8, 151);
            _pnlSearch.Name = "pnlSearch";
            _pnlSearch.TabIndex = 1;
            _pnlSearch.Size = new System.Drawing.Size(762, 30);

            // 
            // ListGrid
            // 
            _listGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right;
            // The appearance objects below set the grid's base look. Some behaviour settings here,
            // such as click action and sort mode, are overridden later by
            // OnListGridInitializeLayout.
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            _listGrid.DisplayLayout.Appearance = appearance1;
            _listGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            _listGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance3.BackColor = SystemColors.ActiveBorder;
            appearance3.BackColor2 = SystemColors.ControlDark;
            appearance3.BackGradientStyle = GradientStyle.Vertical;
            appearance3.BorderColor = SystemColors.Window;
            _listGrid.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = SystemColors.GrayText;
            _listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            _listGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearance5.BackColor = SystemColors.ControlLightLight;
            appearance5.BackColor2 = SystemColors.Control;
            appearance5.BackGradientStyle = GradientStyle.Horizontal;
            appearance5.ForeColor = SystemColors.GrayText;
            _listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            _listGrid.DisplayLayout.MaxColScrollRegions = 1;
            _listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = SystemColors.Window;
            appearance6.ForeColor = SystemColors.ControlText;
            _listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = SystemColors.Highlight;
            appearance7.ForeColor = SystemColors.HighlightText;
            _listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            _listGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            _listGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance8.BackColor = SystemColors.Window;
            _listGrid.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = Color.Silver;
            appearance9.TextTrimming = TextTrimming.EllipsisCharacter;
            _listGrid.DisplayLayout.Override.CellAppearance = appearance9;
            _listGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            _listGrid.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = SystemColors.Control;
            appearance10.BackColor2 = SystemColors.ControlDark;
            appearance10.BackGradientAlignment = GradientAlignment.Element;
            appearance10.BackGradientStyle = GradientStyle.Horizontal;
            appearance10.BorderColor = SystemColors.Window;
            _listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance2.TextHAlignAsString = "Left";
            _listGrid.DisplayLayout.Override.HeaderAppearance = appearance2;
            _listGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            _listGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = SystemColors.Window;
            appearance12.BorderColor = Color.Silver;
            _listGrid.DisplayLayout.Override.RowAppearance = appearance12;
            _listGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            appearance14.BackColor = SystemColors.ControlLight;
            _listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            _listGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            _listGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            _listGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            _listGrid.Location = new System.Drawing.Point(3, 3);
            _listGrid.Name = "listGrid";
            _listGrid.Size = new System.Drawing.Size(752, 352);
            _listGrid.TabIndex = 0;
            // These three handlers carry grid behaviour: layout setup and column delegation,
            // double-click as OK, and external sorting.
            _listGrid.InitializeLayout += OnListGridInitializeLayout;
            _listGrid.DoubleClickRow += OnGridRowDoubleClickRow;
            _listGrid.BeforeSortChange += OnGridBeforeSortChange;
            // 
            // ultraSB
            // 
            _ultraSB.Name = "ultraSB";
            // RW holds the row count and has a fixed width of 120; FL has no text set here and
            // fills the remaining width.
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = AppResource.LBL_ENTRIES + ":";
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "FL";
            ultraStatusPanel2.SizingMode = PanelSizingMode.Spring;
            _ultraSB.Panels.AddRange(new UltraStatusPanel[] {
				ultraStatusPanel1,
				ultraStatusPanel2
			});
            _ultraSB.TabIndex = 7;
            _ultraSB.Location = new System.Drawing.Point(0, 430);
            _ultraSB.Size = new System.Drawing.Size(778, 20);
            // 
            // formChooseItem
            // 
            form.Controls.Add(_pnlGrid);
            form.Controls.Add(_pnlEditCard);
            form.Controls.Add(_pnlSearch);
            form.Controls.Add(_pnlCommand);
            form.Controls.Add(_ultraSB);
            form.ShowInTaskbar = false;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new System.Drawing.Size(778, 450);
            form.Icon = Resources.ItemsIcon;
            form.Name = "frmCreateItemList";
            form.Text = AppResource.MERCH_ITEM;
            form.StartPosition = FormStartPosition.CenterScreen;
            // The first-show handler sets the title, which replaces the MERCH_ITEM text set just
            // above.
            form.Shown += OnFormLoadAsync;
            _pnlGrid.ResumeLayout(false);
            _pnlCommand.ResumeLayout(false);
            _pnlSearch.ResumeLayout(false);
            _pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_txtSearch).EndInit();
            ((System.ComponentModel.ISupportInitialize)_listGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)_ultraSB).EndInit();
            // Layout resumes only after every control is added and every component finishes
            // EndInit.
            form.ResumeLayout(false);
        }

        #endregion
    }
}
