/*
 * Builds a modal dialog that lists shipping methods in an Infragistics grid and returns the chosen
 * one. Initialize creates every control and wires its events, so it must run before the form is
 * shown, because every view-model member reads those control fields. When the form's Shown event
 * fires, the caption is set and the controller is initialized with this object as its
 * IGridFormViewModel. The controller then drives the grid through that interface: data source,
 * search label, sort key and row selection. Search edits and header sort clicks are passed back to
 * the controller. OK or a row double-click copies the active row's Code and Name into
 * ShippingMethodsSelected and closes the form with DialogResult.OK.
 */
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
using MELDADEX.Central.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AppResource = MELDADEX.APP.Resources.AppResource;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the form's view manager and as the view model the controller talks to, so the
    /// controller never touches Infragistics types directly.
    /// </summary>
    public sealed class ChooseShippingMethodsFormViewManager : IViewManager<ChooseShippingMethodsForm>, IChooseShippingMethodsFormViewModel, IGridFormViewModel
    {
        /// <summary>
        /// When left empty, the Shown handler uses the controller's Title as the caption instead.
        /// </summary>
        private string _strFormTitle = string.Empty;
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
        private RelatedEntity _related;
        private IEntityPickerViewModel _entityPicker;
        private ChooseShippingMethodsForm _form;
        /// <summary>
        /// Receives search and sort notifications and fills the grid once the form is shown.
        /// </summary>
        private readonly ChooseShippingMethodsController _manipulator;
        /// <summary>
        /// Finishes the grid layout after the base settings in OnListGridInitializeLayout are
        /// applied.
        /// </summary>
        private readonly IGridSubViewManger _shippingMethodsGridView;
        /// <summary>
        /// Created with the manager, so the getter below never returns null; OK fills its Code and
        /// Name in place, and callers read it after the dialog closes.
        /// </summary>
        private ShippingMethodsModel shippingMethodsSelected = new ShippingMethodsModel();
        /// <summary>
        /// Shows the row count after each bind; the second panel springs to fill the rest of the
        /// status bar.
        /// </summary>
        private UltraStatusPanel ultraStatusPanel1 = new UltraStatusPanel();
        private UltraStatusPanel ultraStatusPanel2 = new UltraStatusPanel();

        public ShippingMethodsModel ShippingMethodsSelected
        {
            get
            {
                return this.shippingMethodsSelected;
            }
        }

        /// <summary>
        /// Only stores dependencies; no control exists until Initialize runs.
        /// </summary>
        public ChooseShippingMethodsFormViewManager(
          ChooseShippingMethodsController manipulator,
          ShippingMethodsGridSubViewManager shippingMethodsGridView)
        {
            this._manipulator = manipulator;
            this._shippingMethodsGridView = (IGridSubViewManger)shippingMethodsGridView;
        }

        /// <summary>
        /// Hooked to the form's Shown event, so data loading starts only after the dialog is
        /// visible; being async void, it is not awaited by the form.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // A non-empty preset title wins over the controller's Title.
            if (string.IsNullOrEmpty(this._strFormTitle))
            {
                this._form.Text = this._manipulator.Title;
            }
            else
            {
                this._form.Text = this._strFormTitle;
            }
            // Passes this object so the controller can bind data and set search and sort state
            // through the interface members below.
            await this._manipulator.InitializeAsync((IGridFormViewModel)this);
        }

        /// <summary>
        /// DataView matches the OK handler, which casts each row's ListObject to DataRowView.
        /// </summary>
        DataSourceKind IGridFormViewModel.DataSourceKind
        {
            get
            {
                return DataSourceKind.DataView;
            }
        }

        object IGridFormViewModel.GridDataSource
        {
            get
            {
                return this._listGrid.DataSource;
            }
            // Setting null clears the grid but leaves the previous count text in the status panel
            // untouched.
            set
            {
                this._listGrid.DataSource = value;
                if (value == null)
                {
                    return;
                }
                // Counts the grid's Rows right after binding; for example, 12 bound rows give the
                // entries label followed by " : 12".
                this.ultraStatusPanel1.Text = AppResource.LBL_ENTRIES + " : " + this._listGrid.Rows.Count.ToString();
            }
        }

        /// <summary>
        /// Fixed values: this picker always reports a new status and store 0.
        /// </summary>
        StatusInfo IGridFormViewModel.GridStatus
        {
            get
            {
                return StatusInfo.New;
            }
        }

        int IGridFormViewModel.StoreID
        {
            get
            {
                return 0;
            }
        }

        string IGridFormViewModel.SearchText
        {
            get
            {
                return this._txtSearch.Text;
            }
            // Writes straight into the search box, whose ValueChanged handler forwards changes to
            // the controller.
            set
            {
                this._txtSearch.Text = value;
            }
        }

        string IGridFormViewModel.SearchLabel
        {
            get
            {
                return this._lblSearch.Text;
            }
            // The getter returns the whole label text, not the value last set.
            set
            {
                // For example "Name" becomes the search resource text plus " ( Name )"; null or
                // empty leaves only the resource text, without the colon Initialize adds.
                if (!string.IsNullOrEmpty(value))
                {
                    value = " ( " + value + " )";
                }
                this._lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + value;
            }
        }

        /// <summary>
        /// Replaces any existing sort with a single column on the top band, so only one sort key is
        /// ever active here.
        /// </summary>
        void IGridFormViewModel.AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc)
        {
            SortedColumnsCollection sortedColumns = this._listGrid.DisplayLayout.Bands[0].SortedColumns;
            sortedColumns.Clear();
            sortedColumns.Add(selectedColumnKey, isSelectedColumnDesc);
        }

        /// <summary>
        /// Returns null when no top-band column has that key, for example before the data source is
        /// bound.
        /// </summary>
        Type IGridFormViewModel.GetColumnType(string columnKey)
        {
            return this._listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault<UltraGridColumn>((Func<UltraGridColumn, bool>)(c => c.Key == columnKey))?.DataType;
        }

        string IGridFormViewModel.GetColumnCaption(string columnKey)
        {
            return this._listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().FirstOrDefault<UltraGridColumn>((Func<UltraGridColumn, bool>)(c => c.Key == columnKey))?.Header?.Caption;
        }

        /// <summary>
        /// Compares through int.Equals(object), which is true only for a boxed int of the same
        /// value; a recordId of any other type, such as long or string, never matches.
        /// </summary>
        void IGridFormViewModel.SelectRecordWithID(object recordId)
        {
            foreach (UltraGridRow row in this._listGrid.Rows)
            {
                // Convert.ToInt32 turns a null cell into 0 and throws on DBNull or non-numeric
                // text.
                if (Convert.ToInt32(this.GetRowFieldValue(row, this._manipulator.RowIdKey)).Equals(recordId))
                {
                    // The active row is cleared before the selection is rebuilt, then set to the
                    // match and scrolled into view.
                    this._listGrid.ActiveRow = (UltraGridRow)null;
                    this._listGrid.Selected.Rows.Clear();
                    this._listGrid.Selected.Rows.Add(row);
                    this._listGrid.ActiveRow = row;
                    // The loop does not stop at a match, so if several rows share the id the last
                    // one ends selected and active.
                    this._listGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);
                }
            }
        }

        /// <summary>
        /// Linear search over the row's cells; null when no cell's column key equals fieldKey.
        /// </summary>
        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            return row.Cells.Cast<UltraGridCell>().FirstOrDefault<UltraGridCell>((Func<UltraGridCell, bool>)(c => c.Column.Key == fieldKey))?.Value;
        }

        /// <summary>
        /// Maps each cell's column key to its value for one row; returns null when the row has no
        /// cells collection.
        /// </summary>
        private static IDictionary<string, object> GetDataByRow(UltraGridRow row)
        {
            CellsCollection cells = row.Cells;
            if (cells == null)
                return (IDictionary<string, object>)null;
            return cells.Cast<UltraGridCell>().ToDictionary<UltraGridCell, string, object>((Func<UltraGridCell, string>)(c => c.Column.Key), (Func<UltraGridCell, object>)(c => c.Value));
        }

        /// <summary>
        /// Runs when the grid builds its layout for bound data, so these values replace some set in
        /// Initialize: clicks select rows instead of editing, cells are read-only, and header
        /// clicks sort externally on one column.
        /// </summary>
        private async void OnListGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // External sorting means the grid does not reorder rows itself; the click raises
            // BeforeSortChange, which hands the sort to the controller.
            e.Layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            e.Layout.Override.AllowUpdate = DefaultableBoolean.False;
            e.Layout.Override.SelectTypeRow = SelectType.Single;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            e.Layout.Scrollbars = Scrollbars.Both;
            e.Layout.ScrollStyle = ScrollStyle.Immediate;
            await this._shippingMethodsGridView.OnListGridInitializeLayoutAsync(e.Layout);
        }

        /// <summary>
        /// Double-click reuses the OK logic; the awaited completed task adds no work.
        /// </summary>
        private async void OnGridRowDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            this.OnButtonOKClick(sender, e);
            await Task.FromResult<int>(0);
        }

        /// <summary>
        /// Needs an active row; with none, the dialog stays open and the selection is unchanged.
        /// </summary>
        private async void OnButtonOKClick(object sender, EventArgs e)
        {
            if (this._listGrid.ActiveRow == null)
                return;
            // The cast assumes the DataView source declared by DataSourceKind; a null list object
            // also leaves the dialog open.
            DataRowView listObject = (DataRowView)this._listGrid.ActiveRow.ListObject;
            if (listObject == null)
                return;
            // Reads the "Code" and "Name" columns by name; a DBNull value becomes an empty string
            // through ToString.
            this.shippingMethodsSelected.Code = listObject["Code"].ToString();
            this.shippingMethodsSelected.Name = listObject["Name"].ToString();
            // DialogResult is set before Close so a caller of ShowDialog sees OK.
            this._form.DialogResult = DialogResult.OK;
            this._form.Close();
            await Task.FromResult<int>(0);
        }

        /// <summary>
        /// Converts the grid's pending sort columns into key and descending pairs, for example a
        /// Name column sorted descending gives ("Name", true).
        /// </summary>
        private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            this._manipulator.OnBeforeSortChange(e.SortedColumns.Cast<UltraGridColumn>().Select<UltraGridColumn, KeyAndOrder>((Func<UltraGridColumn, KeyAndOrder>)(sc => new KeyAndOrder(sc.Key, sc.SortIndicator == SortIndicator.Descending))).ToArray<KeyAndOrder>());
        }

        /// <summary>
        /// Each text change is forwarded with no arguments; the controller reads SearchText itself.
        /// </summary>
        private void OnSearchValueChanged(object sender, EventArgs e)
        {
            this._manipulator.OnSearchValueChanged();
        }
        /// <summary>
        /// Builds the dialog the way designer code would and must run once before the form is
        /// shown; the form's own container is not used here.
        /// </summary>
        public void Initialize(
          ChooseShippingMethodsForm form,
          System.ComponentModel.IContainer container)
        {
            this._form = form;
            this._pnlGrid = new Panel();
            this._listGrid = new UltraGrid();
            this._ultraSB = new UltraStatusBar();
            this._pnlCommand = new Panel();
            this._btnOK = new UltraButton();
            this._btnCancel = new UltraButton();
            this._pnlEditCard = new Panel();
            this._pnlSearch = new Panel();
            this._txtSearch = new UltraTextEditor();
            this._lblSearch = new Label();
            this._optItemFilter = new UltraOptionSet();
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

            // Layout is suspended and the Infragistics controls are put in init mode so the many
            // property sets below don't each trigger layout; these are paired with the Resume and
            // EndInit calls at the end.
            this._pnlGrid.SuspendLayout();
            this._pnlCommand.SuspendLayout();
            this._pnlSearch.SuspendLayout();
            ((ISupportInitialize)this._listGrid).BeginInit();
            ((ISupportInitialize)this._ultraSB).BeginInit();
            ((ISupportInitialize)this._txtSearch).BeginInit();
            form.SuspendLayout();

            // The grid panel is anchored on all four sides rather than docked, so it keeps its
            // 10,35 offset and grows with the 778 by 450 client area.
            this._pnlGrid.Controls.Add(this._listGrid);
            this._pnlGrid.Location = new System.Drawing.Point(10, 35);
            this._pnlGrid.Name = "pnlGrid";
            this._pnlGrid.TabIndex = 0;
            this._pnlGrid.BorderStyle = BorderStyle.Fixed3D;
            this._pnlGrid.Size = new System.Drawing.Size(762, 360);
            this._pnlGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this._btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._btnOK.ButtonStyle = UIElementButtonStyle.WindowsVistaButton;
            this._btnOK.Location = new System.Drawing.Point(600, 4);
            this._btnOK.Name = "cmdOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = AppResource.CMD_OK;
            // Only OK has a click handler; it sets the result and closes the form itself.
            this._btnOK.Click += new EventHandler(this.OnButtonOKClick);

            this._btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._btnCancel.ButtonStyle = UIElementButtonStyle.WindowsVistaButton;
            // Cancel relies on its DialogResult to close a modal form, leaving
            // ShippingMethodsSelected as it was.
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(680, 4);
            this._btnCancel.Name = "cmdCancel";
            this._btnCancel.Size = new System.Drawing.Size(72, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = AppResource.CMD_CANCEL;

            this._pnlCommand.Controls.Add(this._btnOK);
            this._pnlCommand.Controls.Add(this._btnCancel);
            this._pnlCommand.Controls.Add(this._optItemFilter);
            this._pnlCommand.Dock = DockStyle.Bottom;
            this._pnlCommand.Name = "pnlCommand";
            this._pnlCommand.TabIndex = 2;
            this._pnlCommand.Location = new System.Drawing.Point(8, 398);
            this._pnlCommand.Size = new System.Drawing.Size(762, 32);

            this._pnlEditCard.Dock = DockStyle.Bottom;
            this._pnlEditCard.Name = "pnlEditCard";
            this._pnlEditCard.TabIndex = 1;
            // The edit card panel is docked at the bottom but kept hidden.
            this._pnlEditCard.Visible = false;
            this._pnlEditCard.Location = new System.Drawing.Point(8, 386);
            this._pnlEditCard.Size = new System.Drawing.Size(762, 12);

            this._lblSearch.Location = new System.Drawing.Point(4, 3);
            this._lblSearch.Name = "lblSearch";
            this._lblSearch.Size = new System.Drawing.Size(166, 26);
            this._lblSearch.TabIndex = 0;
            this._lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + ":";
            this._lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // Adds a right-side editor button keyed "PS" that starts hidden.
            EditorButton button = new EditorButton("PS");
            this._txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            button.Key = "PS";
            button.Visible = false;
            this._txtSearch.ButtonsRight.Add((EditorButtonBase)button);
            this._txtSearch.Location = new System.Drawing.Point(176, 3);
            this._txtSearch.Name = "txtSearch";
            this._txtSearch.Size = new System.Drawing.Size(662, 21);
            this._txtSearch.TabIndex = 1;
            // Every search edit goes to the controller through OnSearchValueChanged.
            this._txtSearch.ValueChanged += new EventHandler(this.OnSearchValueChanged);
            this._pnlSearch.Controls.Add(this._lblSearch);
            this._pnlSearch.Controls.Add(this._txtSearch);
            this._pnlSearch.Dock = DockStyle.Top;
            this._pnlSearch.Location = new System.Drawing.Point(8, 151);
            this._pnlSearch.Name = "pnlSearch";
            this._pnlSearch.TabIndex = 1;
            this._pnlSearch.Size = new System.Drawing.Size(762, 30);

            // Default grid look: system colours, dotted cell and row borders, group-by box and a
            // single scroll region each way.
            this._listGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            this._listGrid.DisplayLayout.Appearance = appearance1;
            this._listGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this._listGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = SystemColors.Window;
            ((UltraGridBase)this._listGrid).DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = SystemColors.GrayText;
            ((UltraGridBase)this._listGrid).DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            ((UltraGridBase)this._listGrid).DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearance4.BackColor = SystemColors.ControlLightLight;
            appearance4.BackColor2 = SystemColors.Control;
            appearance4.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance4.ForeColor = SystemColors.GrayText;
            ((UltraGridBase)this._listGrid).DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            ((UltraGridBase)this._listGrid).DisplayLayout.MaxColScrollRegions = 1;
            ((UltraGridBase)this._listGrid).DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = SystemColors.Window;
            appearance5.ForeColor = SystemColors.ControlText;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = SystemColors.Highlight;
            appearance6.ForeColor = SystemColors.HighlightText;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.ActiveRowAppearance = appearance6;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance7.BackColor = SystemColors.Window;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = Color.Silver;
            appearance8.TextTrimming = TextTrimming.EllipsisCharacter;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.CellAppearance = appearance8;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = SystemColors.Control;
            appearance9.BackColor2 = SystemColors.ControlDark;
            appearance9.BackGradientAlignment = GradientAlignment.Element;
            appearance9.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance9.BorderColor = SystemColors.Window;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.HeaderAppearance = appearance10;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = SystemColors.Window;
            appearance11.BorderColor = Color.Silver;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.RowAppearance = appearance11;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            appearance12.BackColor = SystemColors.ControlLight;
            ((UltraGridBase)this._listGrid).DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            ((UltraGridBase)this._listGrid).DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            ((UltraGridBase)this._listGrid).DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            ((UltraGridBase)this._listGrid).DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this._listGrid.Location = new System.Drawing.Point(3, 3);
            this._listGrid.Name = "listGrid";
            this._listGrid.Size = new System.Drawing.Size(752, 352);
            this._listGrid.TabIndex = 0;
            // InitializeLayout is handled before the sub view manager's layout step, and
            // BeforeSortChange routes header sorts to the controller.
            this._listGrid.InitializeLayout += new InitializeLayoutEventHandler(this.OnListGridInitializeLayout);
            this._listGrid.DoubleClickRow += new DoubleClickRowEventHandler(this.OnGridRowDoubleClickRow);
            ((UltraGridBase)this._listGrid).BeforeSortChange += new BeforeSortChangeEventHandler(this.OnGridBeforeSortChange);

            this._ultraSB.Name = "ultraSB";
            // Status panels are keyed "RW" and "FL"; the first starts as the entries label with a
            // colon until data is bound.
            this.ultraStatusPanel1.Key = "RW";
            this.ultraStatusPanel1.Text = AppResource.LBL_ENTRIES + ":";
            this.ultraStatusPanel1.Width = 120;
            this.ultraStatusPanel2.Key = "FL";
            this.ultraStatusPanel2.SizingMode = PanelSizingMode.Spring;
            this._ultraSB.Panels.AddRange(new UltraStatusPanel[2]
            {
                this.ultraStatusPanel1,
                this.ultraStatusPanel2
            });
            this._ultraSB.TabIndex = 7;
            this._ultraSB.Location = new System.Drawing.Point(0, 430);
            this._ultraSB.Size = new System.Drawing.Size(778, 20);
            // All five containers are added directly to the form, with the search panel docked top
            // and the command and edit card panels docked bottom.
            form.Controls.Add(this._pnlGrid);
            form.Controls.Add(this._pnlEditCard);
            form.Controls.Add(this._pnlSearch);
            form.Controls.Add(this._pnlCommand);
            form.Controls.Add(this._ultraSB);
            form.ShowInTaskbar = false;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new System.Drawing.Size(778, 450);
            form.Icon = Resources.ItemsIcon;
            // This caption is replaced in the Shown handler by the preset title or the
            // controller's Title.
            form.Name = "frmCreateItemList";
            form.Text = AppResource.MERCH_ITEM;
            form.StartPosition = FormStartPosition.CenterScreen;
            // Wired to Shown rather than Load, so the dialog is visible before the controller
            // starts loading data.
            form.Shown += new EventHandler(this.OnFormLoadAsync);
            
            // Resumes layout without an immediate pass except for the search panel, then ends init
            // on the grid, search box and status bar before the form lays out.
            this._pnlGrid.ResumeLayout(false);
            this._pnlCommand.ResumeLayout(false);
            this._pnlSearch.ResumeLayout(false);
            this._pnlSearch.PerformLayout();
            ((ISupportInitialize)this._txtSearch).EndInit();
            ((ISupportInitialize)this._listGrid).EndInit();
            ((ISupportInitialize)this._ultraSB).EndInit();
            form.ResumeLayout(false);
        }
    }
}
