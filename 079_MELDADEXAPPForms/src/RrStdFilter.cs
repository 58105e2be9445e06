/*
 * Lets the user pick how a list is filtered, then turns that choice into query conditions. A combo
 * box holds one item per mode, and the item's numeric value picks the mode: 0 is no filter, 1 is
 * advanced conditions, 2 is manual entry, and 3 and up each stand for one accepted column. Callers
 * run Init, add the wanted items with the Add methods, call Open, and after the user's edits read
 * the result through Apply, GetFilters or GetSelections. Each mode change rebinds the grid to one
 * of two lists: the condition list, edited through a reused frmFilter dialog, or a checkable
 * selection list built from dictionary titles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using RES = MELDADEX.APP.Resources.AppResource;
using ResAppText = MELDADEX.APP.Common.ResAppText;


namespace MELDADEX.APP.Forms
{ 
    /// <summary>
    /// Standard filter user control, based on form frmFilter.
    /// </summary>
    public class RrStdFilter : UserControl
    {   public RrStdFilter()
        {
            InitializeComponent();

            // The collections are created here, not in the field declarations, so they exist
            // before any Add method or grid binding runs.
            _columns = new List<rrTableColumn>();
            _filters = new rrFilterConditionsEdit();
            _selects = new rrFilterSelectionsEdit();

            // Replaces the silver background set in InitializeComponent with white.
            ugFilter.DisplayLayout.Appearance.BackColor = Color.White;
            ugFilter.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;

            // Starts the combo empty, so only the Add methods decide which modes are offered and
            // in what order.
            cmbFilterType.Items.Clear();

            AssignLabel();
        }

        void AssignLabel()
        {
            // Replaces the designer's fixed texts with resource text.
            lblFilterType.Text = RES.LBL_SELECTION_TYPE + ":";
            lblFilter.Text = RES.LBL_FILTERS + ":";

            cmdSel1.Text = AppResource.TXT_ACTION_NONE;
            cmdSel2.Text = AppResource.CMD_ALL;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The filter dialog is created only on the first EditFilters call and reused after
                // that, so it is released here with the control.
                if (_formFilter != null)
                {
                    _formFilter.Dispose();
                    _formFilter = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Initialize Fields Variable

        private Label lblFilter;
        private UltraButton cmdSel2;
        private UltraButton cmdSel1;
        private Label lblFilterType;
        private UltraComboEditor cmbFilterType;
        private UltraGrid ugFilter;
        private Container components = null;

        #endregion

        #region Local Variables

        /// <summary>
        /// The first three values are the combo item values for the fixed modes. FirstColumn is the
        /// value of the first column item, so a column's item value minus FirstColumn is its
        /// position in _columns.
        /// </summary>
        private static class FilterLocal
        {
            public const int None = 0;
            public const int Advanced = 1;
            public const int ManualEntry = 2;
            public const int FirstColumn = 3;
        }

        private IModuleContext _context;
        private ILookupFormRule _lookupRule;
        private rrFilterConditionsEdit _filters;
        private rrFilterSelectionsEdit _selects;
        private List<rrTableColumn> _columns;
        private frmFilter _formFilter;

        /// <summary>
        /// Column name handed to frmFilter.SetFilters. AddAdvancedFilter sets it to the sort column
        /// given there, or to the table's KeyCode when that is empty.
        /// </summary>
        private string _filterCol;

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            lblFilter = new Label();
            cmdSel2 = new UltraButton();
            cmdSel1 = new UltraButton();
            lblFilterType = new Label();
            cmbFilterType = new UltraComboEditor();
            ugFilter = new UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(cmbFilterType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ugFilter)).BeginInit();
            SuspendLayout();
            // 
            // lblFilter
            // 
            lblFilter.Location = new Point(4, 35);
            lblFilter.Name = "lblFilter";
            lblFilter.Size = new Size(92, 16);
            lblFilter.TabIndex = 31;
            lblFilter.Text = "Filters:";
            // 
            // cmdSel2
            // 
            cmdSel2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            cmdSel2.Location = new Point(292, 32);
            cmdSel2.Name = "cmdSel2";
            cmdSel2.Size = new Size(75, 23);
            cmdSel2.TabIndex = 2;
            cmdSel2.TabStop = false;
            cmdSel2.Text = "&All";
            cmdSel2.Click += new EventHandler(cmdSel2_Click);
            // 
            // cmdSel1
            // 
            cmdSel1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            cmdSel1.Location = new Point(208, 32);
            cmdSel1.Name = "cmdSel1";
            cmdSel1.Size = new Size(75, 23);
            cmdSel1.TabIndex = 1;
            cmdSel1.TabStop = false;
            cmdSel1.Text = "Non&e";
            cmdSel1.Click += new EventHandler(cmdSel1_Click);
            // 
            // lblFilterType
            // 
            lblFilterType.Location = new Point(4, 6);
            lblFilterType.Name = "lblFilterType";
            lblFilterType.Size = new Size(92, 16);
            lblFilterType.TabIndex = 28;
            lblFilterType.Text = "Selection Type:";
            // 
            // cmbFilterType
            // 
            this.cmbFilterType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            cmbFilterType.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            cmbFilterType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            cmbFilterType.Location = new Point(104, 4);
            cmbFilterType.Name = "cmbFilterType";
            cmbFilterType.Size = new Size(264, 21);
            cmbFilterType.TabIndex = 0;
            cmbFilterType.SelectionChangeCommitted += new EventHandler(cmbFilterType_SelectionChangeCommitted);
            // 
            // ugFilter
            // 
            ugFilter.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ugFilter.Cursor = Cursors.Default;
            appearance4.BackColor = Color.Silver;
            ugFilter.DisplayLayout.Appearance = appearance4;
            ugFilter.DisplayLayout.Override.AllowAddNew = AllowAddNew.Yes;
            ugFilter.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            ugFilter.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            ugFilter.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Raised;
            appearance5.BackColor = Color.Transparent;
            ugFilter.DisplayLayout.Override.CardAreaAppearance = appearance5;
            ugFilter.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            ugFilter.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
            ugFilter.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            appearance6.BorderColor = Color.LightGray;
            ugFilter.DisplayLayout.Override.RowAppearance = appearance6;
            appearance7.BackColor = Color.Navy;
            appearance7.ForeColor = Color.White;
            ugFilter.DisplayLayout.Override.SelectedRowAppearance = appearance7;
            ugFilter.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            ugFilter.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            ugFilter.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            ugFilter.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            ugFilter.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            ugFilter.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            ugFilter.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            ugFilter.Location = new Point(4, 60);
            ugFilter.Name = "ugFilter";
            ugFilter.Size = new Size(364, 224);
            ugFilter.TabIndex = 3;
            this.ugFilter.InitializeLayout += new InitializeLayoutEventHandler(this.ugFilter_InitializeLayout);
            // 
            // RrStdFilter
            // 
            this.Controls.Add(lblFilter);
            this.Controls.Add(cmdSel2);
            this.Controls.Add(cmdSel1);
            this.Controls.Add(lblFilterType);
            this.Controls.Add(cmbFilterType);
            this.Controls.Add(ugFilter);
            this.Name = "RrStdFilter";
            this.Size = new Size(372, 288);
            ((System.ComponentModel.ISupportInitialize)(cmbFilterType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ugFilter)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion


        #region Public Method

        /// <summary>
        /// Initializes the filter control.
        /// </summary>
        /// <param name="context"> Module context.</param>
        public void Init(IModuleContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Open, EditFilters, GetFilterSelections and a null LookupRule assignment all read
            // _context, so this call must come first.
            _context = context;
            _lookupRule = context.LookupRule;
        }

        /// <summary>
        /// Adds no filter option in filter combo box.
        /// </summary>
        public void AddNoFilter()
        {
            cmbFilterType.Items.Add(0, " ");
        }

        /// <summary>
        /// Adds advanced filter option in filter combo box.
        /// </summary>
        /// <param name="table">Source table to generate filter grid columns.</param>
        /// <param name="sortcol">Column name to sort in drop-down list.</param>
        public void AddAdvancedFilter(rrTable table, string sortcol)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            // The condition list takes its setup from the table here. SelectFilter clears the
            // list's contents whenever advanced mode is chosen.
            _filters.Copy(table);

            _filterCol = string.IsNullOrEmpty(sortcol) ? table.KeyCode : sortcol;

            cmbFilterType.Items.Add(
                FilterLocal.Advanced, ResAppText.Text("CTL_STD_FLT_AF"));
        }

        /// <summary>
        /// Adds manual entry option in filter combo box.
        /// </summary>
        public void AddManualEntry()
        {
            cmbFilterType.Items.Add(FilterLocal.ManualEntry, ResAppText.Text("CTL_STD_FLT_ME"));
        }

        /// <summary>
        /// Adds column option in filter combo box.
        /// </summary>
        /// <param name="column">Column object.</param>
        public void AddTableFilter(rrTableColumn column)
        {
            this.AddTableFilter(column, null);
        }

        /// <summary>
        /// Adds column option in filter combo box with custom caption.
        /// </summary>
        /// <param name="column">Column object.</param>
        /// <param name="caption">Text caption that overrided the column caption.</param>
        public void AddTableFilter(rrTableColumn column, string caption)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            // A column is kept only when a case sets valid, as option columns whose titles come
            // from the dictionary table named in Param (SubType 1), which GetFilterSelections lists.
            // Code columns, Time-subtype dates and any type not listed return before they take an
            // index.
            bool valid = false;

            switch (column.Type)
            {
                case rrTableColumnType.Code:
                    valid = false;
                    break;

                case rrTableColumnType.Date:
                    valid = column.SubType != rrTableDateType.Time;
                    break;

                case rrTableColumnType.Option:
                    valid = column.SubType == 1;
                    break;
            }

            if (!valid)
            {
                return;
            }

            this._columns.Add(column);

            // The item value is the new count plus 2. The first accepted column gives 1 + 2 = 3,
            // which is FirstColumn, and the second gives 4; GetFilterSelections turns the value
            // back into a list position.
            cmbFilterType.Items.Add(
                this._columns.Count + 2, string.IsNullOrEmpty(caption) ? column.Caption : caption);
        }

        /// <summary>
        /// Opens the filter menu to define filter presented rows.
        /// </summary>
        public void Open()
        {
            if (_context == null)
            {
                throw new Exception(ResAppText.ErrorVariableIsNull("context"));
            }

            // This selects by position, not by value, so it picks whichever item was added second.
            // SelectSelectFilter is not raised by this assignment, so SelectFilter is called
            // directly to rebind the grid.
            cmbFilterType.SelectedIndex = 1; // default advanced filter
            this.SelectFilter();
        }

        #endregion

        #region Local Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILookupFormRule LookupRule
        {
            get { return _lookupRule; }
            // Assigning null falls back to the context's rule, which needs Init to have run. The
            // value is passed to frmFilter only when that form is first created, so a later
            // assignment does not reach a form that already exists.
            set { _lookupRule = value == null ? _context.LookupRule : value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public rrFilterQueryType FilterType
        {
            get
            {
                // Any value other than 0, 1 or 2 is treated as a column selection. With nothing
                // selected, FilterNumber is 0, so the mode is NoFilter.
                switch (FilterNumber)
                {
                    case FilterLocal.None: return rrFilterQueryType.NoFilter;
                    case FilterLocal.Advanced: return rrFilterQueryType.AdvancedFilter;
                    case FilterLocal.ManualEntry: return rrFilterQueryType.ManualEntry;
                    default: return rrFilterQueryType.SelectFilter;
                }
            }
        }

        #endregion

        #region Get Data Methods

        /// <summary>
        /// Gets the defined filter conditions.
        /// </summary>
        public rrFilterConditions GetFilters()
        {
            // Returns null in every other mode, so a caller can tell from a null result that
            // advanced filtering is not active.
            if (FilterType == rrFilterQueryType.AdvancedFilter)
            {
                return this._filters.GetFilters();
            }

            return null;
        }

        /// <summary>
        /// Gets the defined filter selections.
        /// </summary>
        public rrFilterSelections GetSelections()
        {
            if (FilterType == rrFilterQueryType.SelectFilter)
            {
                return this._selects.GetSelections();
            }

            return null;
        }

        /// <summary>
        /// Applies the defined filters to query.
        /// </summary>
        public void Apply(rrTableQuery query)
        {
            // Both parts are cleared first, so the query carries only the current mode's filter.
            // No filter and manual entry leave both null.
            query.UserFilters = null;
            query.SelectFilter = null;

            switch (this.FilterType)
            {
                case rrFilterQueryType.AdvancedFilter:
                    query.UserFilters = this._filters.GetFilters().GetSqlConditions(false);
                    break;

                case rrFilterQueryType.SelectFilter:
                    query.SelectFilter = this._selects.GetSelections().GetSqlSelections();
                    break;
            }
        }

        #endregion

        #region Localize Properties

        private int FilterNumber
        {
            // Convert.ToInt32 returns 0 for a null Value, so an empty selection reads as
            // FilterLocal.None.
            get { return Convert.ToInt32(cmbFilterType.Value); }
        }

        #endregion

        #region Event ugFilter

        private void ugFilter_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // This handler runs when SelectFilter binds a new DataSource, so the layout always
            // matches the mode chosen at that moment.
            e.Layout.Bands[0].ColHeadersVisible = false;

            switch (this.FilterType)
            {
                case rrFilterQueryType.AdvancedFilter:

                    e.Layout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Default;
                    e.Layout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Default;
                    e.Layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                    e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
                    
                    foreach (UltraGridColumn c in e.Layout.Bands[0].Columns)
                    {
                        switch (c.Key)
                        {
                            case "Group":
                                c.CellAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                                // A fixed width of 30 is stored in Tag as well. PerfomLayout skips
                                // columns with a Tag when it auto-sizes, so this width stays
                                // fixed.
                                c.Width = 30;
                                c.MinWidth = c.Width;
                                c.MaxWidth = c.Width;
                                c.Tag = c.Width;
                                break;

                            case "Name":
                                c.CellAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                                break;

                            case "Filter":
                                break;

                            default:
                                c.Hidden = true;
                                break;
                        }
                    }

                    break;

                default:

                    e.Layout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
                    e.Layout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
                    // Updates are allowed in selection mode so the Selected cell can be toggled.
                    // The Name column is made read-only below, so only the check mark can change.
                    e.Layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
                    e.Layout.Override.CellClickAction = CellClickAction.Default;

                    foreach (UltraGridColumn c in e.Layout.Bands[0].Columns)
                    {
                        switch (c.Key)
                        {
                            case "Selected":
                                c.Width = 30;
                                c.MinWidth = c.Width;
                                c.MaxWidth = c.Width;
                                c.Tag = c.Width;
                                // Moves the check column to the far left, whatever the column
                                // order of the bound list.
                                c.Header.VisiblePosition = 0;
                                break;

                            case "Name":
                                c.Header.Enabled = false;
                                c.CellActivation = Activation.NoEdit;
                                break;

                            default:
                                c.Hidden = true;
                                break;
                        }
                    }

                    break;

                case rrFilterQueryType.NoFilter:
                case rrFilterQueryType.ManualEntry:
                    break;
            }

            // Stretches the visible columns to fill the grid width after the per-column settings
            // above.
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }

        #endregion

        #region Filter Method

        void PerfomLayout()
        {
            int groups = this._filters.CalcGroups();
            UltraGridLayout display = ugFilter.DisplayLayout;

            // The Group column shows only when the conditions form at least two groups; with one
            // group it stays hidden.
            display.Bands[0].Columns["Group"].Hidden = groups < 2;

            if (_filters.Count > 0)
            {
                foreach (UltraGridColumn col in display.Bands[0].Columns)
                {
                    // Only visible columns without a Tag are auto-sized, so the fixed-width Group
                    // column keeps its 30.
                    if (!col.Hidden && col.Tag == null)
                    {
                        col.PerformAutoResize();
                    }
                }
            }
        }

        #endregion

        #region Event cmbFilterType

        private void cmbFilterType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SelectFilter();
        }

        #endregion

        #region Set Filter and Selection value

        void SelectFilter()
        {
            // Clearing the source first makes the next assignment a fresh bind, which runs
            // ugFilter_InitializeLayout again for the new mode.
            ugFilter.DataSource = null;

            switch (this.FilterType)
            {
                case rrFilterQueryType.NoFilter:
                case rrFilterQueryType.ManualEntry:
                    cmdSel1.Visible = false;
                    cmdSel2.Visible = false;
                    break;

                case rrFilterQueryType.AdvancedFilter:

                    cmdSel1.Visible = false;
                    cmdSel2.Visible = true;
                    // In advanced mode the second button opens the condition editor instead of
                    // selecting all rows; cmdSel2_Click chooses its action from the same mode.
                    cmdSel2.Text = RES.LBL_DEFINE;

                    // Switching to advanced mode drops any conditions defined earlier, so each
                    // switch starts with an empty list.
                    this._filters.Clear();
                    ugFilter.DataSource = this._filters;
                    break;

                default:
                    cmdSel1.Visible = true;
                    cmdSel2.Visible = true;
                    cmdSel2.Text = AppResource.CMD_ALL;

                    // Fills the selection list for the column behind the chosen item before it is
                    // bound.
                    this.GetFilterSelections(this._selects, this.FilterNumber);
                    ugFilter.DataSource = this._selects;
                    break;
            }
        }

        #endregion

        #region Action Button

        private void cmdSel1_Click(object sender, EventArgs e)
        {
            switch (this.FilterType)
            {
                // The first button clears every check mark and acts only in selection mode. In the
                // other modes it is hidden.
                case rrFilterQueryType.SelectFilter:
                    SelectAll(false);
                    break;
            }
        }

        private void cmdSel2_Click(object sender, EventArgs e)
        {
            switch (this.FilterType)
            {
                case rrFilterQueryType.AdvancedFilter:
                    EditFilters();
                    break;

                case rrFilterQueryType.SelectFilter:
                    SelectAll(true);
                    break;
            }
        }

        #endregion

        #region Action Logic

        void EditFilters()
        {
            if (this._formFilter == null)
            {
                // Created once and kept in _formFilter, so later calls reuse the same dialog and
                // the lookup rule is set only here.
                this._formFilter = new frmFilter(this._context);
                this._formFilter.SetLookupRule(this._lookupRule);
            }

            // The dialog opens only when SetFilters accepts the current conditions. The result is
            // copied back only on OK, so Cancel keeps the earlier conditions.
            if (this._formFilter.SetFilters(this._filters.GetFilters(), _filterCol) && this._formFilter.ShowDialog() == DialogResult.OK)
            {
                this._filters.Copy(this._formFilter.GetFilters());
                this.PerfomLayout();
            }
        }

        void SelectAll(bool select)
        {
            foreach (rrFilterSelectionEdit item in this._selects)
            {
                item.Selected = select;
            }

            // Redraws the grid so the changed check marks show at once.
            ugFilter.Refresh();
        }

        void GetFilterSelections(rrFilterSelectionsEdit list, int number)
        {
            // The list is cleared before the checks, so an out-of-range value or a null column
            // leaves it empty.
            list.Clear();

            // For example, item value 4 gives 4 - 3 = 1, the second column added through
            // AddTableFilter.
            int index = number - FilterLocal.FirstColumn;

            if (index < 0 || index >= this._columns.Count)
            {
                return;
            }

            rrTableColumn column = this._columns[index];

            if (column == null)
            {
                return;
            }
            
            list.Copy(column);
            // A fixed entry with ID 0 is always listed first, ahead of the dictionary titles.
            list.Add(new rrFilterSelectionEdit(0, ResAppText.Text("TXT_LIST_ZERO")));

            try
            {
                // The column's Param names the dictionary list whose IDs and titles become the
                // choices.
                IListable[] titles = _context.Context.Dictionary.GetTitles(column.Param);

                if (titles != null)
                {
                    foreach (IListable title in titles)
                    {
                        list.Add(new rrFilterSelectionEdit(title.ID, title.Title));
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed lookup is shown to the user and not thrown, so the grid is still bound
                // to the entries added so far.
                Dialog.HandleError(this, ex);
            }
        }

        #endregion
    }
}
