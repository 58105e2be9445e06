/*
 * Provides a user control where the user builds an ordered list of filter conditions on a table's
 * searchable columns and turns that list into SQL conditions for a query. A caller first passes a
 * module context to Init, then loads a table or an existing condition set through Open or
 * SetFilters, and finally reads the result through GetFilters or Apply. Choosing a field refills
 * the operator list for that column's type, and choosing an operator shows the matching value
 * editors. The Add, Change, Remove and arrow buttons then copy those editors into the shared
 * condition list, which the grid shows through a binding source. Selecting a grid row runs the
 * reverse path and loads that condition back into the editors, so code that adds or moves rows
 * turns that row event off while it works.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.DB;
using MELDADEX.APP.BO;
using MELDADEX.APP.Resources;
using MELDADEX.APP.Common;
using System.Reflection;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Holds one editable condition list, _filters, that both the grid (through bsFilter) and the
    /// field, operator and value editors act on; each change goes through that list and then
    /// PerfomLayout refreshes groups, column widths and buttons.
    /// </summary>
    public class RrAdvFilter : UserControl
    {
        /// <summary>
        /// Set by Init; Open and SetFilters return false while it is null, and the lookup button
        /// and table-backed option lists read services from it.
        /// </summary>
        IModuleContext _context = null;
        /// <summary>
        /// Rule handed to the lookup call of the FL editor button; Init sets it from the context.
        /// </summary>
        ILookupFormRule _lookupRule = null;
        /// <summary>
        /// The working copy of the conditions; Open and SetFilters copy into it, and GetFilters and
        /// Apply build their results from it.
        /// </summary>
        rrFilterConditionsEdit _filters;

        #region -- Public Properties --

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ILookupFormRule LookupRule
        {
            get { return _lookupRule; }
            // A null value falls back to the context's rule, which dereferences _context, so
            // assigning null is only meaningful after Init has run.
            set { _lookupRule = (value == null ? _context.LookupRule : value); }
        }

        /// <summary>
        /// Read only by Init, so a change made after Init reaches chkLogicalNot only when Init runs
        /// again.
        /// </summary>
        private bool _IsLogicalNotVisible = true;
        public bool IsLogicalNotVisible
        {
            get { return this._IsLogicalNotVisible; }
            set { this._IsLogicalNotVisible = value; }
        }
        #endregion
        /// <summary>
        /// Lower-case table names whose option lists show a named property of each entry instead of
        /// its title; TableToValueListCollection lower-cases the table name before checking this
        /// list.
        /// </summary>
        private List<string> fillableTables = new List<string>() { "department", "category", "supplier", "cashier" };
        #region -- Constructors --
        public RrAdvFilter()
        {
            InitializeComponent();
            // Layout is held while the editors are moved, so they are all placed before one layout
            // pass.
            this.SuspendLayout();

            valFilterText1.Location = valFilterText1.Location;
            // Every first-value editor sits on the spot of valFilterText1 and every second-value
            // editor on the spot of valFilterText2; InitFieldEditors makes at most one editor of
            // each slot visible, so the overlap is never seen.
            valFilterCombo1.Location = valFilterText1.Location;
            valFilterDate1.Location = valFilterText1.Location;
            valFilterNumber1.Location = valFilterText1.Location;
            valFilterBool.Location = valFilterText1.Location;

            valFilterCombo2.Location = valFilterText2.Location;
            valFilterDate2.Location = valFilterText2.Location;
            valFilterNumber2.Location = valFilterText2.Location;

            this.ResumeLayout();

            // The list is created here and bound through bsFilter, which the grid uses as its data
            // source, so additions, removals and swaps in _filters become grid rows.
            _filters = new rrFilterConditionsEdit();
            this.bsFilter.DataSource = this._filters;

            AssignLabel();
            dateTimeSelector1.setHorizantal = true;
        }

        /// <summary>
        /// Replaces the designer texts with resource strings and rebuilds the AND/OR option set.
        /// </summary>
        private void AssignLabel()
        {
            chkLogicalNot.Text = AppResource.CHK_NEGATE;

            lblField.Text = AppResource.LBL_FILELD + ":";
            lblOperTxt.Text = AppResource.LBL_OPERATOR + ":";
            lblFilterTxt.Text = AppResource.VALUE + ":";

            cmdAdd.Text = AppResource.CMD_ADD;
            cmdEdit.Text = AppResource.CMD_CHANGE;
            cmdDel.Text = AppResource.TXT_ACTION_REMOVE;
            cmdDelAll.Text = AppResource.CMD_REMOVE_ALL;

            label4.Text = AppResource.LBL_FILTERS;

            osLogicalOp.Items.Clear();
            // AND carries data value 1 at index 0 and OR data value 0 at index 1;
            // UpdateFilterFromControls and UpdateControlsFromFilter work with the index, not these
            // values.
            osLogicalOp.Items.AddRange(new ValueListItem[] { new ValueListItem(1, AppResource.RADIO_AND), new ValueListItem(0, AppResource.RADIO_OR) });
            osLogicalOp.Value = 1;     // AND

        }
        #endregion
        #region -- Public Methods --
        /// <summary>
        /// Must run before Open or SetFilters, which return false while no context is stored; a
        /// null context throws at once.
        /// </summary>
        public void Init(IModuleContext context)
        {
            if (context == null) throw new ArgumentNullException("context");

            _context = context;
            _lookupRule = context.LookupRule;

            // The negate box is shown or hidden from IsLogicalNotVisible as it stands at this
            // moment.
            chkLogicalNot.Visible = IsLogicalNotVisible;
        }

        /// <summary>
        /// Hands table to _filters.Copy, loads its searchable columns into the field list and
        /// selects the condition whose column name equals key. Returns false without a context or
        /// table, when no column is searchable, or when an error was reported through
        /// Dialog.HandleError.
        /// </summary>
        public bool Open(rrTable table, string key)
        {
            if (_context == null || table == null) return false;

            bool rc = false;
            try
            {
                // Binding is held while the list is replaced, and the finally block resumes it
                // even when Copy or InitFilters throws, so the grid is not left detached.
                bsFilter.SuspendBinding();

                _filters.Copy(table);

                rc = InitFilters(key);
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
            finally { bsFilter.ResumeBinding(); }
            return rc;
        }

        /// <summary>
        /// Same flow as Open, but it starts from an existing condition set instead of a table;
        /// filters must not be null.
        /// </summary>
        public bool SetFilters(rrFilterConditions filters, string key)
        {
            if (_context == null || filters == null) return false;

            bool rc = false;
            try
            {
                bsFilter.SuspendBinding();

                _filters.Copy(filters);

                rc = InitFilters(key);
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
            finally { bsFilter.ResumeBinding(); }
            return rc;
        }
        /// <summary>
        /// Fills the field list from the searchable columns of the copied table and picks the
        /// starting row or field. Returns false when no column is searchable, which leaves the
        /// field list empty and skips the layout refresh.
        /// </summary>
        private bool InitFilters(string key)
        {
            cmbField.Items.Clear();
            cmbField.Clear();

            foreach (rrTableColumn col in _filters.Table.Columns.Values)
            {
                if (col.Searchable)
                {
                    // The column Name is stored as the item value and the Caption is shown, so
                    // cmbField.Value is the key that CurrentColumn looks up.
                    cmbField.Items.Add(col.Name, col.Caption);
                }
            }
            if (cmbField.Items.Count == 0) return false;

            if (_filters.Count > 0)
            {
                // index starts at 0 and the loop runs only while it is still 0, so the first match
                // above position 0 ends the search and with no match row 0 is activated. Example:
                // a key matching conditions 0 and 2 keeps looping past 0, stops at 2, and row 2 is
                // used.
                int index = 0;
                if (key != null)
                {
                    for (int i = 0; i < _filters.Count && index == 0; i++)
                    {
                        if (_filters[i].Column.Name.Equals(key))
                            index = i;
                    }
                }
                // Activating the row fires AfterRowActivate, which loads that condition into the
                // field, operator and value editors.
                ugFilter.Rows[index].Activate();
                ugFilter.ActiveRow.Selected = true;
            }
            else if (key != null)
            {
                // With no conditions, key only preselects the field; if that leaves nothing
                // selected, the next step falls back to the first item.
                cmbField.Value = key;
            }

            // When this changes the selection it raises cmbField's ValueChanged, which fills the
            // operators and resets the value editors.
            if(cmbField.SelectedIndex == -1)
                cmbField.SelectedIndex = 0;
            PerfomLayout();

            return true;
        }

        public rrFilterConditions GetFilters()
        {
            return _filters.GetFilters();
        }

        /// <summary>
        /// Writes the conditions, as SQL conditions, into the query's user filters and clears its
        /// SelectFilter.
        /// </summary>
        public void Apply(rrTableQuery query)
        {
            query.UserFilters = _filters.GetFilters().GetSqlConditions();
            query.SelectFilter = null;
        }
        #endregion
        #region -- Private Methods --

        /// <summary>
        /// Shapes the grid once the bound list defines its columns: headers and row selectors off,
        /// only Group, Name and Filter visible, and the columns resized to fill the width.
        /// </summary>
        private void ugFilter_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            e.Layout.Appearance.BackColor = Color.White;
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;

            e.Layout.Bands[0].ColHeadersVisible = false;
            ColumnEnumerator enumerator = e.Layout.Bands[0].Columns.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    UltraGridColumn col = enumerator.Current;
                    switch (col.Key)
                    {
                        // Group is fixed at 30 pixels, and storing that width in Tag marks it for
                        // PerfomLayout to skip when auto-resizing.
                        case "Group":
                            col.CellAppearance.FontData.Bold = DefaultableBoolean.True;
                            col.Width = 30;
                            col.MinWidth = col.Width;
                            col.MaxWidth = col.Width;
                            col.Tag = col.Width;
                            break;
                        case "Name":
                            col.CellAppearance.FontData.Bold = DefaultableBoolean.True;
                            break;
                        case "Filter":
                            break;
                        default:
                            col.Hidden = true;
                            break;
                    }
                }
            }
            finally
            {
                // The enumerator is disposed in finally when it implements IDisposable, as a
                // foreach loop would do.
                IDisposable disp = enumerator as IDisposable;
                if (disp != null) disp.Dispose();
            }

            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }

        /// <summary>
        /// Recomputes condition groups, shows the Group column only when needed, auto-sizes the
        /// other visible columns when conditions exist, and refreshes the buttons; each operation
        /// that changes the list ends by calling this.
        /// </summary>
        private void PerfomLayout()
        {
            // CalcGroups returns the number of groups; with 0 or 1 group the Group column is
            // hidden, with 2 or more it appears.
            int groupsCnt = _filters.CalcGroups();    // Initialize groups
            UltraGridLayout layout = ugFilter.DisplayLayout;
            layout.Bands[0].Columns["Group"].Hidden = (groupsCnt < 2);

            if (_filters.Count > 0)
            {
                ColumnEnumerator enumerator = layout.Bands[0].Columns.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        UltraGridColumn col = enumerator.Current;
                        // Only the Group column gets a Tag in this control, so it keeps its fixed
                        // width while the others fit their content.
                        if (!col.Hidden && col.Tag == null)
                        {
                            col.PerformAutoResize();
                        }
                    }
                }
                finally
                {
                    IDisposable disp = enumerator as IDisposable;
                    if (disp != null) disp.Dispose();
                }
            }
            UpdateCmdButtons();
        }

        /// <summary>
        /// Loads the condition behind the newly active data row into the editors; ListIndex maps
        /// the grid row to the same position in _filters. Code that adds or moves rows turns this
        /// event off to keep the editors' current contents.
        /// </summary>
        private void ugFilter_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                if (ugFilter.ActiveRow != null && ugFilter.ActiveRow.IsDataRow)
                {
                    rrFilterCondition f = _filters[ugFilter.ActiveRow.ListIndex];
                    UpdateControlsFromFilter(f);
                }
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        /// <summary>
        /// Change, Remove and the arrow buttons need an active row; Remove All needs at least one
        /// condition.
        /// </summary>
        private void UpdateCmdButtons()
        {
            cmdUp.Enabled = (ugFilter.ActiveRow != null);
            cmdDown.Enabled = (ugFilter.ActiveRow != null);
            cmdEdit.Enabled = (ugFilter.ActiveRow != null);
            cmdDel.Enabled = (ugFilter.ActiveRow != null);
            cmdDelAll.Enabled = (_filters.Count > 0);
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            AddFilter();
        }

        /// <summary>
        /// Builds a new condition for the selected field from the editors and appends it as the
        /// last row. Returns false and adds nothing when no field is selected or the editors give
        /// no usable value, for example an empty date or an option list without items.
        /// </summary>
        private bool AddFilter()
        {
            bool rc = false;
            try
            {
                rrTableColumn col = CurrentColumn;
                if (col == null) return false;

                // When the range selector stands in for the date editors, its From and To are
                // copied into them first, because UpdateFilterFromControls reads the editors.
                if (dateTimeSelector1.Visible)
                {
                    SetDateTimeSelectorValue();
                }

                rrFilterConditionEdit f = new rrFilterConditionEdit(col);
                if (!UpdateFilterFromControls(f)) return false;

                // The event manager is kept so the finally block can turn the row event back on
                // even if Add throws.
                GridEventManager disp = this.ugFilter.EventManager;
                try
                {
                    // Without this, activating the new row would reload the editors from it and
                    // run UpdateControlsFromFilter in the middle of the add.
                    this.ugFilter.EventManager.SetEnabled(GridEventIds.AfterRowActivate, false);

                    _filters.Add(f);

                    if (_filters.Count > 0)
                    {
                        // The new condition is the last list item, so the last grid row is made
                        // active and selected.
                        ugFilter.Rows[ugFilter.Rows.Count - 1].Activate();
                        ugFilter.ActiveRow.Selected = true;
                    }
                }
                finally
                {
                    disp.SetEnabled(GridEventIds.AfterRowActivate, true);
                }
                PerfomLayout();
                ActivateFieldEditor();
                rc = true;
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
            return rc;
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            EditFilter();
        }

        /// <summary>
        /// Overwrites the active row's condition in place with the current field and editor values;
        /// returns false when no row is active, no field is selected or the editors give no usable
        /// value.
        /// </summary>
        private bool EditFilter()
        {
            bool rc = false;
            try
            {
                if (ugFilter.ActiveRow == null) return false;

                rrTableColumn col = CurrentColumn;
                if (col == null) return false;

                if (dateTimeSelector1.Visible)
                {
                    SetDateTimeSelectorValue();
                }

                // The same object stays in the list at the same index; only its column, operator
                // and values change.
                rrFilterConditionEdit f = _filters[ugFilter.ActiveRow.ListIndex];
                f.SetColumn(col);
                if (!UpdateFilterFromControls(f)) return false;

                PerfomLayout();
                ActivateFieldEditor();
                rc = true;
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
            return rc;
        }

        /// <summary>
        /// Removes the active condition and activates the row that took its place, or the new last
        /// row when the removed one was last.
        /// </summary>
        private void cmdDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (ugFilter.ActiveRow == null) return;
                int i = ugFilter.ActiveRow.ListIndex;

                GridEventManager disp = this.ugFilter.EventManager;
                try
                {
                    this.ugFilter.EventManager.SetEnabled(GridEventIds.AfterRowActivate, false);

                    _filters.RemoveAt(ugFilter.ActiveRow.ListIndex);

                    if (_filters.Count > 0)
                    {
                        // Example: with three rows and row 2 removed, two rows remain and i is 2,
                        // so row 1 becomes active; removing row 0 of three activates the new row
                        // 0.
                        if (i >= ugFilter.Rows.Count)
                            ugFilter.Rows[ugFilter.Rows.Count - 1].Activate();
                        else
                            ugFilter.Rows[i].Activate();
                        ugFilter.ActiveRow.Selected = true;
                    }
                }
                finally
                {
                    disp.SetEnabled(GridEventIds.AfterRowActivate, true);
                }
                PerfomLayout();
                ActivateFieldEditor();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        /// <summary>
        /// Empties the list; PerfomLayout then recomputes groups and buttons from the empty list.
        /// </summary>
        private void cmdDelAll_Click(object sender, EventArgs e)
        {
            try
            {
                _filters.Clear();
                PerfomLayout();
                ActivateFieldEditor();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        /// <summary>
        /// Moves the active condition one place up by swapping it with the previous item and keeps
        /// it active at its new index. Example: active index 2 swaps with 1 and row 1 is activated;
        /// at index 0 nothing happens.
        /// </summary>
        private void cmdUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (ugFilter.ActiveRow == null) return;
                int i = ugFilter.ActiveRow.ListIndex; int j = i - 1;
                if (j < 0) return;

                GridEventManager disp = this.ugFilter.EventManager;
                try
                {
                    this.ugFilter.EventManager.SetEnabled(GridEventIds.AfterRowActivate, false);

                    rrFilterConditionEdit f = _filters[j];      // Swap
                    _filters[j] = _filters[i];
                    _filters[i] = f;
                    ugFilter.Rows[j].Activate();
                    ugFilter.ActiveRow.Selected = true;
                }
                finally
                {
                    disp.SetEnabled(GridEventIds.AfterRowActivate, true);
                }
                PerfomLayout();
                ActivateFieldEditor();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        /// <summary>
        /// Mirror of cmdUp_Click: swaps the active condition with the next item. Example: with
        /// three rows, index 1 swaps with 2; index 2 does not move because j would equal the row
        /// count.
        /// </summary>
        private void cmdDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (ugFilter.ActiveRow == null) return;
                int i = ugFilter.ActiveRow.ListIndex; int j = i + 1;
                if (j >= ugFilter.Rows.Count) return;

                GridEventManager disp = this.ugFilter.EventManager;
                try
                {
                    this.ugFilter.EventManager.SetEnabled(GridEventIds.AfterRowActivate, false);

                    rrFilterConditionEdit f = _filters[j];      // Swap
                    _filters[j] = _filters[i];
                    _filters[i] = f;
                    ugFilter.Rows[j].Activate();
                    ugFilter.ActiveRow.Selected = true;
                }
                finally
                {
                    disp.SetEnabled(GridEventIds.AfterRowActivate, true);
                }
                PerfomLayout();
                ActivateFieldEditor();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        /// <summary>
        /// A new field refills the operators for its type, which in turn shows the matching value
        /// editors, then SetFieldEditors(null) puts the type's default values into the editors.
        /// </summary>
        private void cmbField_ValueChanged(object sender, EventArgs e)
        {
            // A null value, such as after the list is cleared, is ignored.
            if (cmbField.Value == null) return;

            try
            {
                InitFieldOperators();
                SetFieldEditors(null);
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }
        
        /// <summary>
        /// After the drop-down closes, focus moves to the first visible value editor.
        /// </summary>
        private void cmbField_AfterCloseUp(object sender, EventArgs e)
        {
            ActivateFieldEditor();
        }

        /// <summary>
        /// A new operator decides how many value editors are shown, so the editors are rebuilt; a
        /// null value, such as after InitFieldOperators clears the list, is ignored.
        /// </summary>
        private void cmbOper_ValueChanged(object sender, EventArgs e)
        {
            if (cmbOper.Value == null) return;

            try
            {
                InitFieldEditors();
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }
        
        private void cmbOper_AfterCloseUp(object sender, EventArgs e)
        {
            ActivateFieldEditor();
        }

        /// <summary>
        /// Copies the AND/OR choice, the negation, the operator and zero, one or two values from
        /// the editors into f, reading only editors that are visible. Returns false when a needed
        /// date is empty or the option list has no items.
        /// </summary>
        private bool UpdateFilterFromControls(rrFilterCondition f)
        {
            // Index 0 is AND and index 1 is OR, so LogicalOr is true only for index 1.
            f.LogicalOr = (osLogicalOp.CheckedIndex == 0 ? false : true);
            f.LogicalNot = chkLogicalNot.Checked;
            f.Operator = (rrFilterComparisionOperator)cmbOper.Value;
            // Both values are reset first, so nothing from an earlier edit remains when fewer
            // values are read.
            f.Value = f.Value2 = null;
            // valueCount is 2 for Between, 0 for IsNull and 1 for every other operator; with 0 no
            // editor is read at all.
            int valueCount = 1;
            switch (f.Operator)
            {
                case rrFilterComparisionOperator.Between:
                    valueCount = 2; break;
                case rrFilterComparisionOperator.IsNull:
                    valueCount = 0; break;
            }
            if (valueCount > 0)
            {
                switch (f.Column.Type)
                {
                    case rrTableColumnType.Integer:
                    case rrTableColumnType.Decimal:
                    // Text-edited types keep the raw editor text as the value.
                    case rrTableColumnType.Search:
                        if(valFilterText1.Visible)
                            f.Value = valFilterText1.Text;
                        if (valFilterText2.Visible)
                            f.Value2 = valFilterText2.Text;
                        break;

                    case rrTableColumnType.Number:
                    case rrTableColumnType.Money:
                        if (valFilterNumber1.Visible)
                            f.Value = valFilterNumber1.Value;
                        if (valFilterNumber2.Visible)
                            f.Value2 = valFilterNumber2.Value;
                        break;

                    case rrTableColumnType.Option:
                        // An option list without items cannot give a value, so the condition is
                        // not taken.
                        if (valFilterCombo1.Items.Count == 0) return false; // Unfilled options
                        f.Value = valFilterCombo1.Value;
                        // Value keeps the selected item's data value and Value2 its shown text.
                        f.Value2 = valFilterCombo1.Text;

                        // Handle the category special case.
                        if (cmbField.Value != null && cmbField.Value.ToString().Contains(AppResource.FLD_ITEM_CAT)
                            && (!string.IsNullOrEmpty(valFilterCombo1.Text)) && (valFilterCombo1.Text.Contains("-")))
                        {
                            // For a field whose name contains the item-category resource text and
                            // whose shown text has a dash, Value2 becomes the item's Tag, copied
                            // from the dictionary entry in TableToValueListCollection, or else the
                            // trimmed text after the first dash. Example: "12 - Food" gives
                            // "Food"; "A-B-C" gives "B".
                            if (valFilterCombo1.SelectedItem?.Tag != null)
                            {
                                f.Value2 = valFilterCombo1.SelectedItem.Tag.ToString();
                            }
                            else
                            {
                                f.Value2 = valFilterCombo1.Text.Split('-')[1].Trim();
                            }

                        }
                        break;

                    case rrTableColumnType.Boolean:
                        // CheckedIndex 0 (YES) gives 1 and index 1 (NO) gives 0; SetFieldEditors
                        // maps a stored 1 back to index 0, so YES survives the round trip.
                        f.Value = Convert.ToBoolean(valFilterBool.CheckedIndex) ? 0 : 1;
                        break;

                    case rrTableColumnType.TimeDate:
                    case rrTableColumnType.Date:
                    case rrTableColumnType.Time:
                        // With plain date editors, each visible editor must hold a date.
                        if (valFilterDate1.Visible)
                        {
                            if (valFilterDate1.Value == null) return false;
                            f.Value = valFilterDate1.Value;
                        }
                        if (valFilterDate2.Visible)
                        {
                            if (valFilterDate2.Value == null) return false;
                            f.Value2 = valFilterDate2.Value;
                        }

                        // With the range selector, both date editors, which
                        // SetDateTimeSelectorValue fills, are required, and the end is moved to
                        // 23:59:59 on its own day so the last day counts up to its final second.
                        if (dateTimeSelector1.Visible)
                        {
                            if (valFilterDate1.Value == null || valFilterDate2.Value == null) return false;
                            f.Value = valFilterDate1.Value;
                            DateTime dt = new DateTime(valFilterDate2.DateTime.Year, valFilterDate2.DateTime.Month, valFilterDate2.DateTime.Day, 23, 59, 59);
                            f.Value2 = dt;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Reverse of UpdateFilterFromControls. Setting the field raises its ValueChanged, which
        /// rebuilds operators and editors and resets the values; setting the operator then rebuilds
        /// the editors again. Only after both are stored values put back, since the field change
        /// would otherwise wipe them.
        /// </summary>
        private void UpdateControlsFromFilter(rrFilterCondition f)
        {
            cmbField.Value = f.Column.Name;
            cmbOper.Value = f.Operator;
            osLogicalOp.CheckedIndex = (f.LogicalOr ? 1 : 0);
            chkLogicalNot.Checked = f.LogicalNot;
            SetFieldEditors(f);
        }

        /// <summary>
        /// Rebuilds the operator list for the current column's type, loads option items and the FL
        /// button state, and picks a default operator. Equal is always first; Integer, Decimal and
        /// Search default to Like, and every other type defaults to the first item.
        /// </summary>
        private void InitFieldOperators()
        {
            cmbOper.Items.Clear();
            cmbOper.Clear();

            cmbOper.Items.Add(rrFilterComparisionOperator.Equal, rrFilterCommon.Operator(rrFilterComparisionOperator.Equal));

            // Each field change starts with the range selector hidden and the operator and value
            // labels shown; InitFieldEditors may swap them again for date columns.
            dateTimeSelector1.Visible = false;
            lblOperTxt.Visible = true;
            cmbOper.Visible = true;
            lblFilterTxt.Visible = true;

            rrTableColumn col = CurrentColumn;
            if (col != null)
            {
                switch (col.Type)
                {
                    case rrTableColumnType.Integer:
                    case rrTableColumnType.Search:
                        cmbOper.Items.Add(rrFilterComparisionOperator.NotEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.NotEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterThan, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessThan, rrFilterCommon.Operator(rrFilterComparisionOperator.LessThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.LessOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.Like, rrFilterCommon.Operator(rrFilterComparisionOperator.Like));
                        break;

                    case rrTableColumnType.Decimal:
                        cmbOper.Items.Add(rrFilterComparisionOperator.NotEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.NotEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterThan, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessThan, rrFilterCommon.Operator(rrFilterComparisionOperator.LessThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.LessOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.Like, rrFilterCommon.Operator(rrFilterComparisionOperator.Like));
                        cmbOper.Items.Add(rrFilterComparisionOperator.Between, rrFilterCommon.Operator(rrFilterComparisionOperator.Between));
                        cmbOper.Items.Add(rrFilterComparisionOperator.IsNull, rrFilterCommon.Operator(rrFilterComparisionOperator.IsNull));
                        break;
                    case rrTableColumnType.Number:
                        cmbOper.Items.Add(rrFilterComparisionOperator.NotEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.NotEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterThan, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessThan, rrFilterCommon.Operator(rrFilterComparisionOperator.LessThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.LessOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.Between, rrFilterCommon.Operator(rrFilterComparisionOperator.Between));
                        cmbOper.Items.Add(rrFilterComparisionOperator.IsNull, rrFilterCommon.Operator(rrFilterComparisionOperator.IsNull));
                        break;
                    case rrTableColumnType.Money:
                        cmbOper.Items.Add(rrFilterComparisionOperator.NotEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.NotEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterThan, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessThan, rrFilterCommon.Operator(rrFilterComparisionOperator.LessThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.LessOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.Between, rrFilterCommon.Operator(rrFilterComparisionOperator.Between));
                        cmbOper.Items.Add(rrFilterComparisionOperator.IsNull, rrFilterCommon.Operator(rrFilterComparisionOperator.IsNull));
                        break;

                    case rrTableColumnType.Option:
                        cmbOper.Items.Add(rrFilterComparisionOperator.NotEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.NotEqual));

                        // Like is offered for option columns only when SubType is 2 and the source
                        // column holds strings.
                        if ((col.SubType == 2) && col.SourceColumnType == typeof (string)) 
                            cmbOper.Items.Add(rrFilterComparisionOperator.Like, rrFilterCommon.Operator(rrFilterComparisionOperator.Like));

                        break;

                    case rrTableColumnType.TimeDate:
                    case rrTableColumnType.Date:
                    case rrTableColumnType.Time:
                        cmbOper.Items.Add(rrFilterComparisionOperator.NotEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.NotEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterThan, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.GreaterOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.GreaterOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessThan, rrFilterCommon.Operator(rrFilterComparisionOperator.LessThan));
                        cmbOper.Items.Add(rrFilterComparisionOperator.LessOrEqual, rrFilterCommon.Operator(rrFilterComparisionOperator.LessOrEqual));
                        cmbOper.Items.Add(rrFilterComparisionOperator.Between, rrFilterCommon.Operator(rrFilterComparisionOperator.Between));
                        cmbOper.Items.Add(rrFilterComparisionOperator.IsNull, rrFilterCommon.Operator(rrFilterComparisionOperator.IsNull));
                        break;
                }

                switch (col.Type)
                {
                    case rrTableColumnType.Decimal:
                        // The FL lookup button is shown only for Decimal columns with SubType 1,
                        // the same case valFilterText_EditorButtonClick acts on.
                        valFilterText1.ButtonsRight["FL"].Visible = (col.SubType == 1);
                        valFilterText2.ButtonsRight["FL"].Visible = (col.SubType == 1);
                        break;
                    case rrTableColumnType.Option:
                        // SubType picks the item source: 0 parses Param, 2 and 9 read ParamArray
                        // through different converters, and any other value loads the entries of
                        // the table named by Param.
                        if (col.SubType == 0) FormOptionText.StringToValueListCollection(valFilterCombo1.Items, col.Param);
                        else if (col.SubType == 2) FormOptionText.ConvertToValueListCollection(valFilterCombo1.Items, col.ParamArray);
                        else if (col.SubType == 9) FormOptionText.ArrayToValueListCollection(valFilterCombo1.Items, col.ParamArray);
                        else  TableToValueListCollection(valFilterCombo1.Items, col.Param, col.FieldName, col.SourceColumnType);
                        break;
                    case rrTableColumnType.Integer:
                    case rrTableColumnType.Search:
                        valFilterText1.ButtonsRight["FL"].Visible = false;
                        valFilterText2.ButtonsRight["FL"].Visible = false;
                        break;
                }

                if (col.Type == rrTableColumnType.Integer || col.Type == rrTableColumnType.Decimal || col.Type == rrTableColumnType.Search)
                {
                    // Setting the operator raises cmbOper_ValueChanged, which builds the value
                    // editors; for other types, the SelectedIndex fallback below does the same
                    // when it changes the selection.
                    cmbOper.Value = rrFilterComparisionOperator.Like;
                }
            }

            if (cmbOper.SelectedIndex == -1)
                cmbOper.SelectedIndex = 0;
            // With only Equal available, as for Boolean columns or any type not listed above, the
            // operator box is disabled.
            cmbOper.Enabled = (cmbOper.Items.Count > 1);
        }

        /// <summary>
        /// Hides every value editor and the range label, then shows the ones that the current
        /// column type and operator need. The first editor is narrow when a second one follows and
        /// wide when it stands alone. With IsNull, or with no field selected, all value editors
        /// stay hidden.
        /// </summary>
        private void InitFieldEditors()
        {
            try
            {
                this.SuspendLayout();

                valFilterText1.Visible = false;
                valFilterText2.Visible = false;
                valFilterNumber1.Visible = false;
                valFilterNumber2.Visible = false;
                valFilterDate1.Visible = false;
                valFilterDate2.Visible = false;
                valFilterCombo1.Visible = false;
                valFilterCombo2.Visible = false;
                valFilterBool.Visible = false;
                lblBetween.Visible = false;

                rrTableColumn col = CurrentColumn;
                // The cast needs a selected operator; cmbOper_ValueChanged calls this only after
                // checking that the value is not null.
                rrFilterComparisionOperator op = (rrFilterComparisionOperator)cmbOper.Value;

                int valueCount = 1;
                switch (op)
                {
                    case rrFilterComparisionOperator.Between:
                        valueCount = 2; break;
                    case rrFilterComparisionOperator.IsNull:
                        valueCount = 0; break;
                }

                if (col != null && valueCount > 0)
                {
                    // A small first editor at x 116 ends at 232, the dots label sits at 236 and
                    // the second editor runs from 252 to 368, the same right edge as one 252-wide
                    // editor starting at 116.
                    Size smallSize = new Size(116, 21);
                    Size bigSize = new Size(252, 21);
                    switch (col.Type)
                    {
                        case rrTableColumnType.Integer:
                        case rrTableColumnType.Decimal:
                        case rrTableColumnType.Search:
                            valFilterText1.Visible = true;
                            if (valueCount == 2)
                            {
                                valFilterText1.Size = smallSize;
                                lblBetween.Visible = true;
                                valFilterText2.Visible = true;
                            }
                            else
                            {
                                valFilterText1.Size = bigSize;
                            }
                            break;
                        // Number columns get integer editors, while Money columns get editors
                        // masked to two decimals.
                        case rrTableColumnType.Number:
                            valFilterNumber1.Visible = true;
                            valFilterNumber1.MaskInput = String.Empty;
                            valFilterNumber1.NumericType = NumericType.Integer;
                            valFilterNumber1.MaskInput = FormHelper.GetIntegerMask(true);

                            if (valueCount == 2)
                            {
                                valFilterNumber1.Size = smallSize;
                                lblBetween.Visible = true;
                                valFilterNumber2.Visible = true;
                                valFilterNumber2.MaskInput = String.Empty;
                                valFilterNumber2.NumericType = NumericType.Integer;
                                valFilterNumber2.MaskInput = FormHelper.GetIntegerMask(true);
                            }
                            else
                            {
                                valFilterNumber1.Size = bigSize;
                            }
                            break;
                        case rrTableColumnType.Money:
                            valFilterNumber1.Visible = true;
                            valFilterNumber1.MaskInput = String.Empty;
                            valFilterNumber1.NumericType = NumericType.Double;
                            valFilterNumber1.MaskInput = FormHelper.GetDoubleMask(2, true);

                            if (valueCount == 2)
                            {
                                valFilterNumber1.Size = smallSize;
                                lblBetween.Visible = true;
                                valFilterNumber2.Visible = true;
                                valFilterNumber2.MaskInput = String.Empty;
                                valFilterNumber2.NumericType = NumericType.Decimal;
                                valFilterNumber2.MaskInput = FormHelper.GetDoubleMask(2, true);
                            }
                            else
                            {
                                valFilterNumber1.Size = bigSize;
                            }
                            break;

                        case rrTableColumnType.TimeDate:
                        case rrTableColumnType.Date:
                        case rrTableColumnType.Time:
                            // For a table named Table1, compared without regard to case, the
                            // date-range selector replaces the operator box and value editors;
                            // SetDateTimeSelectorValue later copies its range into the hidden date
                            // editors and forces Between.
                            if (_filters.Table.Name.Equals("Table1", StringComparison.OrdinalIgnoreCase))
                            {
                                dateTimeSelector1.Visible = true;
                                lblOperTxt.Visible = false;
                                cmbOper.Visible = false;
                                valFilterText1.Visible = false;
                                lblFilterTxt.Visible = false;
                            }
                            else {
                                valFilterDate1.Visible = true;
                            }

                            // The second date editor appears for Between only outside that table;
                            // inside it, the selector already gives both ends.
                            if (valueCount == 2 && !_filters.Table.Name.Equals("Table1", StringComparison.OrdinalIgnoreCase))
                            {
                                valFilterDate1.Size = smallSize;
                                lblBetween.Visible = true;
                                valFilterDate2.Visible = true;
                            }
                            else
                            {
                                valFilterDate1.Size = bigSize;
                            }
                            break;

                        case rrTableColumnType.Option:
                            valFilterCombo1.Visible = true;
                            valFilterCombo1.Size = bigSize;
                            break;

                        case rrTableColumnType.Boolean:
                            valFilterBool.Visible = true;
                            break;
                    }
                }
            }
            finally { this.ResumeLayout(); }
        }

        /// <summary>
        /// Puts f's values into the editors for the current column's type, or defaults when f is
        /// null: empty text, zero numbers, no dates, the first option and YES.
        /// </summary>
        private void SetFieldEditors(rrFilterCondition f)
        {
            rrTableColumn col = CurrentColumn;
            if (col == null) return;
            switch (col.Type)
            {
                case rrTableColumnType.Integer:
                case rrTableColumnType.Decimal:
                case rrTableColumnType.Search:
                    if (f == null)
                    {
                        valFilterText1.Text = String.Empty;
                        valFilterText2.Text = String.Empty;
                    }
                    else
                    {
                        valFilterText1.Text = Convert.ToString(f.Value);
                        valFilterText2.Text = Convert.ToString(f.Value2);
                    }
                    break;

                case rrTableColumnType.Number:
                case rrTableColumnType.Money:
                    if (f == null)
                    {
                        valFilterNumber1.Value = 0;
                        valFilterNumber2.Value = 0;
                    }
                    else
                    {
                        valFilterNumber1.Value = f.Value;
                        valFilterNumber2.Value = f.Value2;
                    }
                    break;

                case rrTableColumnType.TimeDate:
                case rrTableColumnType.Date:
                case rrTableColumnType.Time:
                    if (f == null)
                    {
                        valFilterDate1.Value = null;
                        valFilterDate2.Value = null;
                    }
                    else
                    {
                        valFilterDate1.Value = f.Value;
                        valFilterDate2.Value = f.Value2;

                        // When the range selector is showing and both dates are present, the
                        // stored range is set on it as well.
                        if (dateTimeSelector1.Visible)
                        {
                            if (valFilterDate1.Value != null && valFilterDate2.Value != null)
                                dateTimeSelector1.SetValue(
                                    (DateTime)valFilterDate1.Value,
                                    (DateTime)valFilterDate2.Value);
                        }
                    }
                    break;

                case rrTableColumnType.Option:
                    // Without items there is nothing to select, so the option editor is left as it
                    // is.
                    if (valFilterCombo1.Items.Count > 0)
                    {
                        if (f == null)
                        {
                            valFilterCombo1.SelectedIndex = 0;
                        }
                        else
                        {
                            valFilterCombo1.Value = f.Value;
                        }
                    }
                    break;

                case rrTableColumnType.Boolean:
                    if (f == null)
                    {
                        valFilterBool.CheckedIndex = 0;
                    }
                    else
                    {
                        valFilterBool.CheckedIndex = (Convert.ToBoolean(f.Value) ? 0 : 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Focuses the first visible value editor in the order text, number, date, option, boolean;
        /// any error while focusing is swallowed.
        /// </summary>
        public void ActivateFieldEditor()
        {
            try
            {
                if (valFilterText1.Visible)
                {
                    valFilterText1.Focus();
                }
                else if (valFilterNumber1.Visible)
                {
                    valFilterNumber1.Focus();
                }
                else if (valFilterDate1.Visible)
                {
                    valFilterDate1.Focus();
                }
                else if (valFilterCombo1.Visible)
                {
                    valFilterCombo1.Focus();
                }
                else if (valFilterBool.Visible)
                {
                    valFilterBool.Focus();
                }
            }
            catch { }
        }

        /// <summary>
        /// Looks up the selected field in the working table by the column name held as cmbField's
        /// value; returns null when no field is selected.
        /// </summary>
        private rrTableColumn CurrentColumn
        {
            get
            {
                if (cmbField.Value != null)
                {
                    return _filters.Table[(string)cmbField.Value];
                }
                else
                {
                    return null;
                }
            }
        }

        private void valFilterText_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            try
            {
                if (e.Button.Key.CompareTo("FL") != 0) return;
                UltraTextEditor textEditor = sender as UltraTextEditor; if (textEditor == null) return;
                rrTableColumn col = CurrentColumn; if (col == null) return;
                if (col.SubType != 1 || col.Param == null) return;

                string[] parts = col.Param.Split(':');
                if (parts == null || parts.Length == 0) return;

                string table = parts[0]; int line = 0;
                // A non-numeric part after the colon makes Convert.ToInt32 throw, and the catch
                // below reports that through Dialog.HandleError.
                if (parts.Length > 1) line = Convert.ToInt32(parts[1]);

                // A null result leaves the editor text unchanged.
                ILookupable ret = _context.LookupTable(table, line, LookupRule, textEditor.Text);
                if (ret != null)
                {
                    textEditor.Text = ret.LookupCode;
                }
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }

        /// <summary>
        /// Fills list with a leading empty choice followed by the dictionary entries of table. A
        /// string source column gets DBNull shown as "&lt;Not Assigned&gt;", and any other column
        /// gets 0 with the list-zero text. A null table leaves only that first item.
        /// </summary>
        private void TableToValueListCollection(ValueListItemsCollection list, string table, string fieldName, Type sourceColType = null)
        {
            list.Clear();
            if (sourceColType == typeof(string))
                list.Add(DBNull.Value, "<Not Assigned>");
            else
                list.Add(0, AppResource.TXT_LIST_ZERO);

            if (table == null) return;

            try
            {
                IListable[] entries = _context.Context.Dictionary.GetTitles(table);
                if (entries != null)
                {
                    foreach (IListable entry in entries)
                    {
                        // Only tables in fillableTables with a non-blank fieldName show the named
                        // property, and all others show the entry title. Each item keeps the entry
                        // ID as its value and the entry Tag, which the category case in
                        // UpdateFilterFromControls reads.
                        string itemProperty = !string.IsNullOrWhiteSpace(fieldName) && fillableTables.Contains(table.ToLower())
                            ? GetEntryFieldValue(entry, fieldName) : entry.Title;
                        var item = list.Add(entry.ID, itemProperty);
                        item.Tag = entry.Tag;
                    }
                }
            }
            catch (Exception ex) { Dialog.HandleError(this, ex); }
        }
        #endregion
        /// <summary>
        /// Takes the editors' current content as a condition: it changes the active row's condition
        /// when a row is active and otherwise adds a new one, then returns whether that worked.
        /// </summary>
        public bool Apply()
        {
            if (ugFilter.ActiveRow != null)
            {
                return EditFilter();
            }

            return AddFilter();
        }

        private void RrAdvFilter_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Forces the Between operator and copies the selector's From and To into the hidden date
        /// editors. A NullReferenceException while doing so clears both editors, and
        /// UpdateFilterFromControls then rejects the condition.
        /// </summary>
        private void SetDateTimeSelectorValue()
        {
            try
            {
                // When the operator actually changes, this raises cmbOper_ValueChanged and
                // rebuilds the editors before the dates are written.
                cmbOper.Value = rrFilterComparisionOperator.Between;
                valFilterDate1.Value = dateTimeSelector1.From;
                valFilterDate2.Value = dateTimeSelector1.To;
            }
            catch (NullReferenceException)
            {
                valFilterDate1.Value = null;
                valFilterDate2.Value = null;
            }
        }

        /// <summary>
        /// Reads a public instance property of entry by name, ignoring case, and returns its text;
        /// a name that matches no property gives an empty string.
        /// </summary>
        private string GetEntryFieldValue(IListable entry, string fieldName)
        {
            string result = "";
            PropertyInfo fieldProperty = entry.GetType().GetProperty(fieldName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (fieldProperty != null)
                result = fieldProperty.GetValue(entry).ToString();
            return result;
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-created controls; the constructor stacks the first-slot and second-slot value
        /// editors on top of each other.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet valFilterBool;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor valFilterNumber2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor valFilterNumber1;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor valFilterDate2;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor valFilterDate1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor valFilterCombo2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor valFilterCombo1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor valFilterText2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor valFilterText1;
        private MELDADEX.SR.Rules.DateTimeSelector dateTimeSelector1;
        private System.Windows.Forms.Label lblFilterTxt;
        private System.Windows.Forms.Label lblOperTxt;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbOper;
        private Infragistics.Win.Misc.UltraButton cmdDown;
        private Infragistics.Win.Misc.UltraButton cmdUp;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkLogicalNot;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet osLogicalOp;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private Infragistics.Win.Misc.UltraButton cmdEdit;
        private Infragistics.Win.Misc.UltraButton cmdAdd;
        private Infragistics.Win.Misc.UltraButton cmdDelAll;
        private Infragistics.Win.Misc.UltraButton cmdDel;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugFilter;
        private System.Windows.Forms.Label lblField;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbField;
        private System.Windows.Forms.Label lblBetween;
        private System.Windows.Forms.ImageList imgList;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bsFilter;

        /// <summary>
        /// Disposes the designer's component container together with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid is bound to bsFilter and set to read-only with single row
        /// selection, so conditions change only through the buttons. The field list is sorted
        /// ascending. Both text editors carry the FL button wired to
        /// valFilterText_EditorButtonClick, and the field and operator boxes raise the ValueChanged
        /// and AfterCloseUp handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RrAdvFilter));
            Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.valFilterBool = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.valFilterNumber2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.valFilterNumber1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.valFilterDate2 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.valFilterDate1 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.valFilterCombo2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.valFilterCombo1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.valFilterText2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.valFilterText1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.dateTimeSelector1 = new MELDADEX.SR.Rules.DateTimeSelector();
            this.lblFilterTxt = new System.Windows.Forms.Label();
            this.lblOperTxt = new System.Windows.Forms.Label();
            this.cmbOper = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmdDown = new Infragistics.Win.Misc.UltraButton();
            this.cmdUp = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkLogicalNot = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.osLogicalOp = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.cmdEdit = new Infragistics.Win.Misc.UltraButton();
            this.cmdAdd = new Infragistics.Win.Misc.UltraButton();
            this.cmdDelAll = new Infragistics.Win.Misc.UltraButton();
            this.cmdDel = new Infragistics.Win.Misc.UltraButton();
            this.ugFilter = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.bsFilter = new System.Windows.Forms.BindingSource(this.components);
            this.lblField = new System.Windows.Forms.Label();
            this.cmbField = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblBetween = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterBool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterNumber2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterNumber1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterDate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterDate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterCombo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterCombo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterText2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOper)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogicalNot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osLogicalOp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbField)).BeginInit();
            this.SuspendLayout();
            // 
            // valFilterBool
            // 
            this.valFilterBool.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.valFilterBool.ItemOrigin = new System.Drawing.Point(5, 5);
            valueListItem1.DataValue = true;
            valueListItem1.DisplayText = " YES";
            valueListItem2.DataValue = false;
            valueListItem2.DisplayText = " NO";
            this.valFilterBool.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.valFilterBool.ItemSpacingHorizontal = 10;
            this.valFilterBool.Location = new System.Drawing.Point(380, 172);
            this.valFilterBool.Name = "valFilterBool";
            this.valFilterBool.Size = new System.Drawing.Size(116, 21);
            this.valFilterBool.TabIndex = 10;
            // 
            // valFilterNumber2
            // 
            this.valFilterNumber2.Location = new System.Drawing.Point(380, 144);
            this.valFilterNumber2.Name = "valFilterNumber2";
            this.valFilterNumber2.PromptChar = ' ';
            this.valFilterNumber2.Size = new System.Drawing.Size(116, 21);
            this.valFilterNumber2.TabIndex = 9;
            // 
            // valFilterNumber1
            // 
            this.valFilterNumber1.Location = new System.Drawing.Point(380, 116);
            this.valFilterNumber1.Name = "valFilterNumber1";
            this.valFilterNumber1.PromptChar = ' ';
            this.valFilterNumber1.Size = new System.Drawing.Size(116, 21);
            this.valFilterNumber1.TabIndex = 8;
            // 
            // valFilterDate2
            // 
            this.valFilterDate2.Location = new System.Drawing.Point(380, 88);
            this.valFilterDate2.Name = "valFilterDate2";
            this.valFilterDate2.Size = new System.Drawing.Size(116, 21);
            this.valFilterDate2.TabIndex = 7;
            this.valFilterDate2.Value = null;
            // 
            // valFilterDate1
            // 
            this.valFilterDate1.Location = new System.Drawing.Point(380, 60);
            this.valFilterDate1.Name = "valFilterDate1";
            this.valFilterDate1.Size = new System.Drawing.Size(116, 21);
            this.valFilterDate1.TabIndex = 6;
            this.valFilterDate1.Value = null;
            // 
            // valFilterCombo2
            // 
            this.valFilterCombo2.Location = new System.Drawing.Point(380, 32);
            this.valFilterCombo2.Name = "valFilterCombo2";
            this.valFilterCombo2.Size = new System.Drawing.Size(116, 21);
            this.valFilterCombo2.TabIndex = 5;
            this.valFilterCombo2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.valFilterCombo2.LimitToList = true;
            this.valFilterCombo2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.valFilterCombo2.AlwaysInEditMode = true;
            // 
            // valFilterCombo1
            // 
            this.valFilterCombo1.Location = new System.Drawing.Point(380, 4);
            this.valFilterCombo1.Name = "valFilterCombo1";
            this.valFilterCombo1.Size = new System.Drawing.Size(116, 21);
            this.valFilterCombo1.TabIndex = 4;
            this.valFilterCombo1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.valFilterCombo1.LimitToList = true;
            this.valFilterCombo1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.valFilterCombo1.AlwaysInEditMode = true;
            // 
            // valFilterText2
            // 
            appearance1.Image = 2;
            editorButton1.Appearance = appearance1;
            editorButton1.Key = "FL";
            this.valFilterText2.ButtonsRight.Add(editorButton1);
            this.valFilterText2.ImageList = this.imgList;
            this.valFilterText2.Location = new System.Drawing.Point(252, 56);
            this.valFilterText2.Name = "valFilterText2";
            this.valFilterText2.Nullable = false;
            this.valFilterText2.Size = new System.Drawing.Size(116, 21);
            this.valFilterText2.TabIndex = 3;
            this.valFilterText2.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.valFilterText_EditorButtonClick);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "");
            this.imgList.Images.SetKeyName(1, "");
            this.imgList.Images.SetKeyName(2, "");
            // 
            // valFilterText1
            // 
            appearance2.Image = 2;
            editorButton2.Appearance = appearance2;
            editorButton2.Key = "FL";
            this.valFilterText1.ButtonsRight.Add(editorButton2);
            this.valFilterText1.ImageList = this.imgList;
            this.valFilterText1.Location = new System.Drawing.Point(116, 56);
            this.valFilterText1.Name = "valFilterText1";
            this.valFilterText1.Nullable = false;
            this.valFilterText1.Size = new System.Drawing.Size(116, 21);
            this.valFilterText1.TabIndex = 2;
            this.valFilterText1.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.valFilterText_EditorButtonClick);
            // 
            // dateTimeSelector1
            // 
            this.dateTimeSelector1.BackColor = System.Drawing.SystemColors.Control;
            this.dateTimeSelector1.From = new System.DateTime(2016, 4, 5, 0, 0, 0, 0);
            this.dateTimeSelector1.Location = new System.Drawing.Point(4, 30);
            this.dateTimeSelector1.Name = "dateTimeSelector1";
            this.dateTimeSelector1.TabIndex = 1;
            this.dateTimeSelector1.To = new System.DateTime(2016, 4, 5, 23, 59, 59, 0);
            // 
            // lblFilterTxt
            // 
            this.lblFilterTxt.Location = new System.Drawing.Point(116, 36);
            this.lblFilterTxt.Name = "lblFilterTxt";
            this.lblFilterTxt.Size = new System.Drawing.Size(116, 16);
            this.lblFilterTxt.TabIndex = 54;
            this.lblFilterTxt.Text = "Value:";
            // 
            // lblOperTxt
            // 
            this.lblOperTxt.Location = new System.Drawing.Point(4, 36);
            this.lblOperTxt.Name = "lblOperTxt";
            this.lblOperTxt.Size = new System.Drawing.Size(100, 16);
            this.lblOperTxt.TabIndex = 53;
            this.lblOperTxt.Text = "Operator:";
            // 
            // cmbOper
            // 
            this.cmbOper.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbOper.Location = new System.Drawing.Point(4, 56);
            this.cmbOper.Name = "cmbOper";
            this.cmbOper.Size = new System.Drawing.Size(100, 21);
            this.cmbOper.TabIndex = 1;
            this.cmbOper.AfterCloseUp += new System.EventHandler(this.cmbOper_AfterCloseUp);
            this.cmbOper.ValueChanged += new System.EventHandler(this.cmbOper_ValueChanged);
            // 
            // cmdDown
            // 
            appearance3.Image = 1;
            this.cmdDown.Appearance = appearance3;
            this.cmdDown.ImageList = this.imgList;
            this.cmdDown.Location = new System.Drawing.Point(344, 120);
            this.cmdDown.Name = "cmdDown";
            this.cmdDown.Size = new System.Drawing.Size(24, 23);
            this.cmdDown.TabIndex = 18;
            this.cmdDown.TabStop = false;
            this.cmdDown.Click += new System.EventHandler(this.cmdDown_Click);
            // 
            // cmdUp
            // 
            appearance4.Image = 0;
            this.cmdUp.Appearance = appearance4;
            this.cmdUp.ImageList = this.imgList;
            this.cmdUp.Location = new System.Drawing.Point(344, 88);
            this.cmdUp.Name = "cmdUp";
            this.cmdUp.Size = new System.Drawing.Size(24, 23);
            this.cmdUp.TabIndex = 15;
            this.cmdUp.TabStop = false;
            this.cmdUp.Click += new System.EventHandler(this.cmdUp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkLogicalNot);
            this.groupBox1.Controls.Add(this.osLogicalOp);
            this.groupBox1.Location = new System.Drawing.Point(4, 84);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(164, 60);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            // 
            // chkLogicalNot
            // 
            this.chkLogicalNot.Location = new System.Drawing.Point(12, 36);
            this.chkLogicalNot.Name = "chkLogicalNot";
            this.chkLogicalNot.Size = new System.Drawing.Size(148, 16);
            this.chkLogicalNot.TabIndex = 12;
            this.chkLogicalNot.Text = "Negate";
            // 
            // osLogicalOp
            // 
            this.osLogicalOp.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.osLogicalOp.CheckedIndex = 0;
            this.osLogicalOp.ItemOrigin = new System.Drawing.Point(0, 3);
            valueListItem3.DataValue = true;
            valueListItem3.DisplayText = " AND";
            valueListItem4.DataValue = false;
            valueListItem4.DisplayText = " OR";
            this.osLogicalOp.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4});
            this.osLogicalOp.ItemSpacingHorizontal = 20;
            this.osLogicalOp.Location = new System.Drawing.Point(12, 12);
            this.osLogicalOp.Name = "osLogicalOp";
            this.osLogicalOp.Size = new System.Drawing.Size(148, 20);
            this.osLogicalOp.TabIndex = 11;
            this.osLogicalOp.Text = " AND";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(124, 156);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(244, 4);
            this.panel1.TabIndex = 50;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 16);
            this.label4.TabIndex = 47;
            this.label4.Text = "Filters:";
            // 
            // cmdEdit
            // 
            this.cmdEdit.Location = new System.Drawing.Point(260, 88);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(75, 23);
            this.cmdEdit.TabIndex = 14;
            this.cmdEdit.TabStop = false;
            this.cmdEdit.Text = "Change";
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.Location = new System.Drawing.Point(176, 88);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(75, 23);
            this.cmdAdd.TabIndex = 13;
            this.cmdAdd.TabStop = false;
            this.cmdAdd.Text = "Add";
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // cmdDelAll
            // 
            this.cmdDelAll.Location = new System.Drawing.Point(260, 120);
            this.cmdDelAll.Name = "cmdDelAll";
            this.cmdDelAll.Size = new System.Drawing.Size(75, 23);
            this.cmdDelAll.TabIndex = 17;
            this.cmdDelAll.TabStop = false;
            this.cmdDelAll.Text = "Remove All";
            this.cmdDelAll.Click += new System.EventHandler(this.cmdDelAll_Click);
            // 
            // cmdDel
            // 
            this.cmdDel.Location = new System.Drawing.Point(176, 120);
            this.cmdDel.Name = "cmdDel";
            this.cmdDel.Size = new System.Drawing.Size(75, 23);
            this.cmdDel.TabIndex = 16;
            this.cmdDel.TabStop = false;
            this.cmdDel.Text = "Remove";
            this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
            // 
            // ugFilter
            // 
            this.ugFilter.Cursor = System.Windows.Forms.Cursors.Default;
            this.ugFilter.DataSource = this.bsFilter;
            appearance5.BackColor = System.Drawing.Color.Silver;
            this.ugFilter.DisplayLayout.Appearance = appearance5;
            this.ugFilter.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ugFilter.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugFilter.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ugFilter.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this.ugFilter.DisplayLayout.Override.CardAreaAppearance = appearance6;
            this.ugFilter.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugFilter.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.ugFilter.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance7.BorderColor = System.Drawing.Color.LightGray;
            this.ugFilter.DisplayLayout.Override.RowAppearance = appearance7;
            appearance8.BackColor = System.Drawing.Color.Navy;
            appearance8.ForeColor = System.Drawing.Color.White;
            this.ugFilter.DisplayLayout.Override.SelectedRowAppearance = appearance8;
            this.ugFilter.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugFilter.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugFilter.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugFilter.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugFilter.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugFilter.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.ugFilter.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugFilter.Location = new System.Drawing.Point(4, 168);
            this.ugFilter.Name = "ugFilter";
            this.ugFilter.Size = new System.Drawing.Size(364, 116);
            this.ugFilter.TabIndex = 19;
            this.ugFilter.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugFilter_InitializeLayout);
            this.ugFilter.AfterRowActivate += new System.EventHandler(this.ugFilter_AfterRowActivate);
            // 
            // lblField
            // 
            this.lblField.Location = new System.Drawing.Point(4, 4);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(100, 16);
            this.lblField.TabIndex = 32;
            this.lblField.Text = "Field:";
            // 
            // cmbField
            // 
            this.cmbField.AutoCompleteIgnoreDiacritics = true;
            this.cmbField.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.cmbField.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbField.LimitToList = true;
            this.cmbField.Location = new System.Drawing.Point(116, 4);
            this.cmbField.Name = "cmbField";
            this.cmbField.Size = new System.Drawing.Size(252, 21);
            this.cmbField.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this.cmbField.TabIndex = 0;
            this.cmbField.AfterCloseUp += new System.EventHandler(this.cmbField_AfterCloseUp);
            this.cmbField.ValueChanged += new System.EventHandler(this.cmbField_ValueChanged);
            // 
            // lblBetween
            // 
            this.lblBetween.Location = new System.Drawing.Point(236, 56);
            this.lblBetween.Name = "lblBetween";
            this.lblBetween.Size = new System.Drawing.Size(12, 20);
            this.lblBetween.TabIndex = 55;
            this.lblBetween.Text = "..";
            // 
            // RrAdvFilter
            // 
            this.Controls.Add(this.valFilterBool);
            this.Controls.Add(this.valFilterNumber2);
            this.Controls.Add(this.valFilterNumber1);
            this.Controls.Add(this.valFilterDate2);
            this.Controls.Add(this.valFilterDate1);
            this.Controls.Add(this.valFilterCombo2);
            this.Controls.Add(this.valFilterCombo1);
            this.Controls.Add(this.valFilterText2);
            this.Controls.Add(this.valFilterText1);
            this.Controls.Add(this.lblFilterTxt);
            this.Controls.Add(this.lblOperTxt);
            this.Controls.Add(this.cmbOper);
            this.Controls.Add(this.cmdDown);
            this.Controls.Add(this.cmdUp);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.cmdDelAll);
            this.Controls.Add(this.cmdDel);
            this.Controls.Add(this.ugFilter);
            this.Controls.Add(this.lblField);
            this.Controls.Add(this.cmbField);
            this.Controls.Add(this.lblBetween);
            this.Controls.Add(this.dateTimeSelector1);
            this.Name = "RrAdvFilter";
            this.Size = new System.Drawing.Size(372, 288);
            this.Load += new System.EventHandler(this.RrAdvFilter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.valFilterBool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterNumber2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterNumber1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterDate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterDate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterCombo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterCombo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterText2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valFilterText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOper)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkLogicalNot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.osLogicalOp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbField)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
