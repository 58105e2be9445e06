/*
 * Helpers for Infragistics UltraGrid that work on the first band: they apply and compare a
 * comma-separated sort spec, find rows by the ID of the bound IRecord or by list index, and
 * activate rows and cells. They also handle arrow, page and F8 keys in the active cell, search or
 * filter by the primary sorted column, step through records, delete the active record and report
 * cell update errors. Row lookups go through GetDataRowKey and GetDataRowIndex, which return 0 or
 * -1 for a null or non-data row. The ActivateRowByKey and ActivateRowByIndex methods pass the row
 * they find to the private ActivateRow. No state is shared between calls except the grid passed
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Common.Helper;
using MELDADEX.APP.Resources;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.APP.Forms
{
    public static class GridHelper
    {
        /// <summary>
        /// Action codes for Navigate: NULL (0) keeps the active row, and the others move to the
        /// first, previous, next or last sibling row.
        /// </summary>
        private const int NAVIGATE_ACTION_NULL = 0;
        private const int NAVIGATE_ACTION_FIRST = 1;
        private const int NAVIGATE_ACTION_PREVIOUS = 2;
        private const int NAVIGATE_ACTION_NEXT = 3;
        private const int NAVIGATE_ACTION_LAST = 4;

        public static void InitSort(UltraGrid g, string key)
        {
            InitSort(g.DisplayLayout, key);
        }

        public static void InitSort(UltraGridLayout l, string key)
        {
            if (l == null)
            {
                throw new ArgumentNullException("layout");
            }
            // Grouping is removed before the sort is applied, so the first band becomes a flat
            // list ordered only by the spec.
            l.ClearGroupByColumns();
            InitBandSort(l.Bands[0], key);
        }

        /// <param name="order">order info. B,-A</param>
        public static void InitBandSort(UltraGridBand b, string order)
        {
            if (b == null)
            {
                throw new ArgumentNullException("band");
            }
            UltraGridColumn c = null;
            string key;
            string colName;
            bool bDesc;
            bool bReinit;
            // A spec such as "B,-A" splits into keys: each key names a column, and a leading '-'
            // means descending, so B sorts ascending and then A sorts descending.
            string[] cols = null;
            if (!string.IsNullOrEmpty(order))
            {
                cols = order.Split(',');
            }
            // bReinit is true when the band already matches the spec and nothing needs to change.
            // With no spec, the band matches only if it is unsorted. With a spec, the counts must
            // be equal and the column at each position must have the same key and direction, so [B
            // asc, A desc] matches "B,-A".
            if (cols == null || cols.Length == 0)
            {
                bReinit = b.SortedColumns.Count == 0;
            }
            else
            {
                bReinit = cols.Length == b.SortedColumns.Count;
                for (int i = 0; i < b.SortedColumns.Count && bReinit; i++)
                {
                    c = b.SortedColumns[i];
                    key = cols[i].Trim();
                    if (!string.IsNullOrEmpty(key))
                    {
                        bDesc = key.StartsWith("-");
                        colName = bDesc ? key.Substring(1) : key;
                        if (bDesc)
                        {
                            bReinit = c.SortIndicator == SortIndicator.Descending && c.Key.Equals(colName);
                        }
                        else
                        {
                            bReinit = c.SortIndicator == SortIndicator.Ascending && c.Key.Equals(colName);
                        }
                    }
                    else
                    {
                        // An empty key, as in "B,,A", never matches, so the sort is rebuilt.
                        bReinit = false;
                    }
                }
            }
            // Returning here skips clearing and reapplying an identical sort, so the current row
            // order is left as it is.
            if (bReinit)
            {
                return;
            }
            // The old sort is dropped, so a null or empty spec leaves the band unsorted.
            if (b.SortedColumns.Count > 0)
            {
                b.SortedColumns.Clear();
            }
            if (cols != null)
            {
                foreach (string col in cols)
                {
                    key = col.Trim();
                    if (string.IsNullOrEmpty(key))
                    {
                        // Processing stops at the first empty key or unknown column. With "B,X,-A"
                        // and no column X, only B stays sorted and A is never applied.
                        return;
                    }
                    bDesc = key.StartsWith("-");
                    colName = bDesc ? key.Substring(1) : key;
                    c = GetColumn(b, colName);
                    if (c==null)
                    {
                        return;
                    }
                    if (bDesc)
                    {
                        c.SortIndicator = SortIndicator.Descending;
                    }
                    else
                    {
                        c.SortIndicator = SortIndicator.Ascending;
                    }
                }
            }
        }

        public static void ResetBandSort(UltraGridBand b)
        {
            if (b == null)
            {
                throw new ArgumentNullException("band");
            }
            if (b.SortedColumns.Count > 0)
            {
                b.SortedColumns.Clear();
            }
        }

        public static UltraGridColumn GetColumn(UltraGrid g, string name)
        {
            if (g == null)
            {
                throw new ArgumentNullException("grid");
            }
            // The lookup always uses band 0 of the display layout.
            return GetColumn(g.DisplayLayout.Bands[0], name);
        }

        public static UltraGridColumn GetColumn(UltraGridBand b, string name)
        {
            if (b == null)
            {
                throw new ArgumentNullException("band");
            }
            // An empty name or a missing key gives null rather than an exception, which lets
            // InitBandSort stop quietly on an unknown column.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (!b.Columns.Exists(name))
            {
                return null;
            }
            return b.Columns[name];
        }

        public static object GetDataRowObject(UltraGridRow row)
        {
            if (row == null || !row.IsDataRow)
            {
                return null;
            }
            // ListObject is the bound list item behind the data row.
            return row.ListObject;
        }

        /// <summary>
        /// A result of 0 means "no key" here: it is returned for null rows, non-data rows and items
        /// that do not implement IRecord. FindRowByKey therefore treats key 0 as nothing to find.
        /// </summary>
        public static int GetDataRowKey(UltraGridRow row)
        {
            if (row == null || !row.IsDataRow)
            {
                return 0;
            }
            IRecord p = row.ListObject as IRecord;
            if (p != null)
            {
                return p.ID;
            }
            return 0;
        }

        /// <summary>
        /// ListIndex is the position in the bound list and not the displayed position, so it can
        /// differ from Row.Index after sorting.
        /// </summary>
        public static int GetDataRowIndex(UltraGridRow row)
        {
            if (row == null || !row.IsDataRow)
            {
                return -1;
            }
            return row.ListIndex;
        }

        public static UltraGridRow FindRowByKey(UltraGrid g, int key)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }
            if (key == 0)
            {
                return null;
            }
            // The active row is checked first, which avoids a scan in the common case of looking
            // up the current record.
            if (g.ActiveRow != null && g.ActiveRow.Band.Index == 0 && GetDataRowKey(g.ActiveRow) == key)
            {
                return g.ActiveRow;
            }
            // This is a linear scan over the data rows of band 0. The first row with a matching ID
            // is returned, so with duplicate IDs the earlier row in enumeration order wins.
            foreach (UltraGridRow data in g.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                if (GetDataRowKey(data) == key)
                {
                    return data;
                }
            }
            return null;
        }

        public static UltraGridRow FindRowByIndex(UltraGrid g, int index)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }
            if (index < 0)
            {
                return null;
            }
            // The same shortcut and scan are used as for keys, but they compare the bound list
            // index.
            if (g.ActiveRow != null && g.ActiveRow.Band.Index == 0 && GetDataRowIndex(g.ActiveRow) == index)
            {
                return g.ActiveRow;
            }
            foreach (UltraGridRow data in g.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                if (GetDataRowIndex(data) == index)
                {
                    return data;
                }
            }
            return null;
        }

        public static bool ActivateRowByKey(UltraGrid g, int key, bool sort)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }
            // The method returns false when no row has the key, and otherwise returns
            // ActivateRow's result, which is always true.
            UltraGridRow row = FindRowByKey(g, key);
            if (row == null)
            {
                return false;
            }
            return ActivateRow(g, row, sort);
        }

        public static bool ActivateRowByIndex(UltraGrid g, int index, string col)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }
            // The sort position is refreshed when no column is named, or when the named column is
            // sorted either way. An unknown or unsorted column gives no refresh.
            bool sort = false;
            if (string.IsNullOrEmpty(col))
            {
                sort = true;
            }
            else
            {
                UltraGridBand b = g.DisplayLayout.Bands[0];
                if (b.Columns.Exists(col))
                {
                    UltraGridColumn c = b.Columns[col];
                    sort = c.SortIndicator == SortIndicator.Ascending || c.SortIndicator == SortIndicator.Descending;
                }
            }
            return ActivateRowByIndex(g, index, sort);
        }

        public static bool ActivateRowByIndex(UltraGrid g, int index, bool sort)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }
            UltraGridRow row = FindRowByIndex(g, index);
            if (row == null)
            {
                return false;
            }
            return ActivateRow(g, row, sort);
        }

        private static bool ActivateRow(UltraGrid g, UltraGridRow row, bool sort)
        {
            // A row that is already active only gets its sort position refreshed. Activating it
            // again is not needed.
            if (row == g.ActiveRow)
            {
                if (sort)
                {
                    row.RefreshSortPosition();
                }
            }
            else
            {
                // Another row first has the selection cleared. If asked, it is then moved to its
                // sorted place, so activation lands on the row where it now sits after its values
                // changed.
                g.Selected.Rows.Clear();
                if (sort)
                {
                    row.RefreshSortPosition();
                }
                row.Activate();
            }
            return true;
        }

        /// <summary>
        /// The index counts positions in g.Rows, the top-level rows as displayed, and not positions
        /// in the bound list.
        /// </summary>
        public static bool ActivateRow(UltraGrid g, int index)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }
            if (index < 0 || index >= g.Rows.Count)
            {
                return false;
            }
            if (!g.Rows[index].IsDataRow)
            {
                return false;
            }

            // The active cell's column is read before the new row is activated, because activation
            // changes ActiveCell. The same column can then be activated in the new row.
            int cellIdx = g.ActiveCell == null ? -1 : g.ActiveCell.Column.Index;

            g.Selected.Rows.Clear();
            g.Rows[index].Activate();

            // In RowSelect mode, or when the row did not become active, the method stops with only
            // the row active.
            if (g.DisplayLayout.Override.CellClickAction == CellClickAction.RowSelect || g.ActiveRow == null)
            {
                return true;
            }
            // The range check skips cell activation when the new row has fewer cells than the
            // remembered column index.
            if (cellIdx < 0 || cellIdx >= g.ActiveRow.Cells.Count)
            {
                return true;
            }
            g.ActiveRow.Cells[cellIdx].Activate();
            // Edit mode is entered unless updates are turned off for the whole layout.
            if (g.ActiveCell != null && g.DisplayLayout.Override.AllowUpdate != DefaultableBoolean.False)
            {
                g.PerformAction(UltraGridAction.EnterEditMode);
            }
            return true;
        }

        /// <param name="c">UltraGridCell</param>
        public static void RefreshCellButton(UltraGrid g, UltraGridCell c)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }
            if (c == null)
            {
                throw new ArgumentException("cell");
            }
            // The pending edit of the cell is discarded. If the cell is still active and editable,
            // it goes back into edit mode starting from its committed value.
            c.CancelUpdate();
            if (c.IsActiveCell && c.CanEnterEditMode)
            {
                g.PerformAction(UltraGridAction.EnterEditMode);
            }
        }

        public static void ActiveCellKeyDown(UltraGrid g, KeyEventArgs e)
        {
            if (g == null)
            {
                return;
            }
            // When no flag is passed, editing follows whether the layout allows updates.
            ActiveCellKeyDown(g, e, g.DisplayLayout.Override.AllowUpdate != DefaultableBoolean.False);
        }

        /// <summary>
        /// The arrow and page keys are reworked so that each one commits the current cell and then
        /// moves, entering edit mode again when edit is set. Any exception during handling is
        /// swallowed, so a key press never raises an error out of this handler.
        /// </summary>
        public static void ActiveCellKeyDown(UltraGrid g, KeyEventArgs e, bool edit)
        {
            try
            {
                if (g == null || g.ActiveCell == null)
                {
                    return;
                }
                // The editor is taken from the cell that is active before the move. The
                // IsInEditMode checks after a Right or Left move use this editor, not the editor
                // of the new cell.
                EmbeddableEditorBase editor = g.ActiveCell.EditorResolved as EmbeddableEditorBase;
                switch (e.KeyCode)
                {
                    case Keys.Down:
                        // Update writes the typed value to the row before the cell changes, so
                        // moving away does not leave the edit pending.
                        g.PerformAction(UltraGridAction.Update);
                        g.PerformAction(UltraGridAction.BelowCell);
                        // Setting Handled stops the grid from also running its own handling of the
                        // key.
                        e.Handled = true;
                        if (edit && g.ActiveCell != null && g.ActiveCell.CanEnterEditMode)
                        {
                            g.PerformAction(UltraGridAction.EnterEditMode);
                        }
                        break;
                    case Keys.Up:
                        g.PerformAction(UltraGridAction.Update);
                        g.PerformAction(UltraGridAction.AboveCell);
                        e.Handled = true;
                        if (edit && g.ActiveCell != null && g.ActiveCell.CanEnterEditMode)
                        {
                            g.PerformAction(UltraGridAction.EnterEditMode);
                        }
                        break;
                    case Keys.Next:  // keypad page-down
                        g.PerformAction(UltraGridAction.Update);
                        g.PerformAction(UltraGridAction.PageDownCell);
                        e.Handled = true;
                        if (edit && g.ActiveCell != null && g.ActiveCell.CanEnterEditMode)
                        {
                            g.PerformAction(UltraGridAction.EnterEditMode);
                        }
                        break;
                    case Keys.Prior:  // keypad page-up     
                        g.PerformAction(UltraGridAction.Update);
                        g.PerformAction(UltraGridAction.PageUpCell);
                        e.Handled = true;
                        if (edit && g.ActiveCell != null && g.ActiveCell.CanEnterEditMode)
                        {
                            g.PerformAction(UltraGridAction.EnterEditMode);
                        }
                        break;
                    case Keys.Right:
                        // While text is being edited, Right moves the caret inside the text. The
                        // key leaves the cell only when the caret is at the end, text is selected,
                        // or the text is empty. For "123" with the caret at 1, the method returns
                        // and the caret moves; with the caret at 3, the next cell is activated.
                        if (editor.IsInEditMode && editor.SupportsSelectableText && editor.TextLength > 0)
                        {
                            if (editor.SelectionLength == 0 && editor.SelectionStart != editor.TextLength)
                            {
                                return;
                            }
                        }
                        g.PerformAction(UltraGridAction.Update);
                        g.PerformAction(UltraGridAction.NextCellByTab);
                        e.Handled = true;
                        // After the move, edit true re-enters edit mode if needed, and edit false
                        // commits any edit that is still open.
                        if (g.ActiveCell != null && g.ActiveCell.CanEnterEditMode)
                        {
                            if (edit)
                            {
                                if (!editor.IsInEditMode)
                                {
                                    g.PerformAction(UltraGridAction.EnterEditMode);
                                }
                            }
                            else
                            {
                                if (editor.IsInEditMode)
                                {
                                    g.PerformAction(UltraGridAction.Update);
                                }
                            }
                        }
                        break;
                    case Keys.Left:
                        // This mirrors Right: the cell is left only when the caret is at position
                        // 0, text is selected, or the text is empty.
                        if (editor.IsInEditMode && editor.SupportsSelectableText && editor.TextLength > 0)
                        {
                            if (editor.SelectionLength == 0 && editor.SelectionStart != 0)
                            {
                                return;
                            }
                        }
                        g.PerformAction(UltraGridAction.Update);
                        g.PerformAction(UltraGridAction.PrevCellByTab);
                        e.Handled = true;
                        if (g.ActiveCell != null && g.ActiveCell.CanEnterEditMode)
                        {
                            if (edit)
                            {
                                if (!editor.IsInEditMode)
                                {
                                    g.PerformAction(UltraGridAction.EnterEditMode);
                                }
                            }
                            else
                            {
                                if (editor.IsInEditMode)
                                {
                                    g.PerformAction(UltraGridAction.Update);
                                }
                            }
                        }
                        break;
                    case Keys.F8:
                        // While editing, F8 copies the value in the same column from the previous
                        // sibling row. If that row holds 5, the active cell becomes 5. The first
                        // row has no previous sibling, so nothing changes there.
                        if (editor.IsInEditMode)
                        {
                            e.Handled = true;
                            UltraGridRow r = g.ActiveCell.Row.GetSibling(SiblingRow.Previous, false);
                            if (r != null)
                            {
                                g.ActiveCell.Value = r.Cells[g.ActiveCell.Column.Key].Value;
                            }
                        }
                        break;
                    // Home, End and all other keys are not marked handled, so the grid processes
                    // them normally.
                    case Keys.End:
                        break;
                    case Keys.Home:
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// The method returns false when any band has a group-by column. With grouping, the
        /// top-level rows are group-by rows, and FindText rejects those.
        /// </summary>
        public static bool FindEnabled(UltraGrid g)
        {
            foreach (UltraGridBand b in g.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn c in b.SortedColumns)
                {
                    if (c.IsGroupByColumn)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This runs a binary search over g.Rows on the first sorted column of band 0, so the rows
        /// must be in that column's order. It returns the index of an exact visible match or of the
        /// last visible data row it probed, or -1.
        /// </summary>
        public static int FindText(UltraGrid g, string searchText)
        {
            if (string.IsNullOrEmpty(searchText))
            {
                return -1;
            }
            if (g == null || g.Rows.Count == 0)
            {
                return -1;
            }
            if (g.DisplayLayout.Bands[0].SortedColumns.Count == 0)
            {
                return -1;
            }
            UltraGridColumn c = g.DisplayLayout.Bands[0].SortedColumns[0];
            // The text is compared in the column's data type, as the grid sorts it. Text that
            // cannot convert to that type, for example "abc" on an int column, stays text.
            object key = searchText;
            try
            {
                // The nullable underlying type is used, so "5" converts to int for an int? column.
                key = Convert.ChangeType(searchText, System.Nullable.GetUnderlyingType(c.DataType) ?? c.DataType);
            }
            catch
            {
                // do nothing
            }
            // Fixed rows are kept out of the range: they are trimmed from the end when pinned to
            // the bottom and skipped at the start otherwise. With 10 rows and 2 fixed at the top,
            // the range is st=2, en=9.
            int st = 0;
            int en = g.Rows.Count - 1;
            if (g.DisplayLayout.Override.FixedRowStyle == FixedRowStyle.Bottom)
            {
                en -= g.Rows.FixedRows.Count;
            }
            else
            {
                st += g.Rows.FixedRows.Count;
            }
            // A range with fewer than two rows gives -1. For example, a single unfixed row gives
            // st=0 and en=0.
            if (st < 0 || en <= st)
            {
                return -1;
            }
            // The first probe is the active row when there is one, and otherwise the midpoint; for
            // st=2 and en=9 that is row 5.
            int i = g.ActiveRow == null || g.ActiveRow.Index < 0 ? (st + en) / 2 : g.ActiveRow.Index;
            int result = -1;
            int compare;
            UltraGridRow row = g.Rows[i];
            do
            {
                if (row.IsDataRow && c.Index < row.Cells.Count)
                {
                    // Text columns compare the displayed cell text, ignoring case; other columns
                    // compare values, so 9 comes before 10 and an empty cell before any value.
                    object value = row.Cells[c.Index].Value;
                    compare = key is string ? string.Compare(searchText, row.Cells[c.Index].Text, true)
                        : value == null || value == DBNull.Value ? 1 : ((IComparable)key).CompareTo(value);
                }
                else
                {
                    // A non-data row, such as a group-by row, or a row without the column ends the
                    // search with -1.
                    return -1;
                }
                // The direction flips for anything other than Ascending. If the text falls before
                // the row, an ascending sort narrows the end while any other sort moves the start
                // past the row.
                if (compare < 0)
                {
                    if (c.SortIndicator == SortIndicator.Ascending)
                    {
                        en = i;
                    }
                    else
                    {
                        st = i + 1;
                    }
                }
                else if (compare > 0)
                {
                    if (c.SortIndicator == SortIndicator.Ascending)
                    {
                        st = i + 1;
                    }
                    else
                    {
                        en = i;
                    }
                }
                else if (compare == 0)
                {
                    // An exact match hidden by a filter is not returned. The result keeps the last
                    // visible row probed, or -1.
                    if (!row.IsFilteredOut)
                    {
                        result = i;
                    }
                    break;
                }
                // Each new probe that is a visible data row becomes the result, so a miss returns
                // a nearby row. Searching 6 in ascending rows [1,3,5,7,9] probes 5, then 7, and
                // returns index 3.
                i = (st + en) / 2;
                row = g.Rows[i];
                if (row.IsDataRow && !row.IsFilteredOut)
                {
                    result = i;
                }
            }
            while (st < en);
            return result;
        }


        /// <summary>
        /// Instead of moving to a row, this variant filters. It rebinds the grid to a new
        /// BindingList of the items whose property, named by the first sorted column's key,
        /// contains the escaped search text, ignoring case. It returns -1 when the band is
        /// unsorted, bs is null or the text does not convert, and 0 otherwise.
        /// </summary>
        public static int FindText<T>(UltraGrid g, BindingSource bs, string searchText)
        {
            if (g.DisplayLayout.Bands[0].SortedColumns.Count == 0)
            {
                return -1;
            }

            if (bs == null)
            {
                return -1;
            }

            UltraGridColumn c = g.DisplayLayout.Bands[0].SortedColumns[0];
            object filterObj = null;
            try
            {
                searchText = searchText == null ? null : searchText.ToEscapedSigleQuoteString();
                // The converted value is used only as a check that the text fits the column's
                // type. The comparison itself uses the text.
                filterObj = Convert.ChangeType(searchText, c.DataType);
            }
            catch
            {
                // do nothing
            }

            if (filterObj == null)
            {
                return -1;
            }

            try
            {
                var bdList = bs.List as BindingList<T>;
                string filterName = c.Key;
                // Both sides go through ToEscapedSigleQuoteString, so the item strings and the
                // search text are compared in the same escaped form.
                string filterValue = searchText;
                PropertyInfo propInfo = typeof(T).GetProperty(filterName);
                // When T has no property with the column's key, the grid is left unchanged but 0
                // is still returned.
                if (propInfo != null)
                {
                    var filterData = new BindingList<T>(bdList.Where(item => {
                        var value = propInfo.GetValue(item);
                        if (value == null)
                            return false;
                        return value.ToString().ToEscapedSigleQuoteString().ToLower().Contains(filterValue.ToLower());
                    }).ToList());
                    if (filterData != null)
                    {
                        // The grid now shows only the matching items. The list in bs is not
                        // modified, and the grid keeps this filtered copy until its data source is
                        // set again.
                        g.DataSource = filterData; //reset data source and redraw
                        g.Refresh();
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		/// <summary>
		/// The method moves among the siblings of the active row. It returns the new active row's
		/// ID, or 0 when the grid is empty, has no active row, or no sibling row is found.
		/// </summary>
		public static int Navigate(UltraGrid g, int action, int current)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }
            if (g.Rows.Count == 0 || g.ActiveRow == null)
            {
                return 0;
            }
            UltraGridRow row = g.ActiveRow;
            if (action != NAVIGATE_ACTION_NULL)
            {
                // The action is applied only when the active row's ID equals current. Otherwise
                // the active row itself is re-sorted and activated again. For example, with action
                // NEXT, current 17 and active ID 17, the next sibling becomes active.
                if (GetDataRowKey(row) == current)
                {
                    switch (action)
                    {
                        case NAVIGATE_ACTION_FIRST:
                            row = g.ActiveRow.GetSibling(SiblingRow.First, true);
                            break;
                        case NAVIGATE_ACTION_PREVIOUS:
                            row = g.ActiveRow.GetSibling(SiblingRow.Previous, true);
                            break; ;
                        case NAVIGATE_ACTION_NEXT:
                            row = g.ActiveRow.GetSibling(SiblingRow.Next, true);
                            break;
                        case NAVIGATE_ACTION_LAST:
                            row = g.ActiveRow.GetSibling(SiblingRow.Last, true);
                            break;
                    }
                }
            }
            if (row != null)
            {
                g.Selected.Rows.Clear();
                // The sort position is refreshed before activation, so the activated row sits
                // where its current values place it.
                row.RefreshSortPosition();
                row.Activate();
                return GetDataRowKey(g.ActiveRow);
            }
            return 0;
        }

        public static void Delete(UltraGrid g)
        {
            if (g == null)
            {
                throw new ArgumentException("grid");
            }

			if (g.ActiveRow != null)
			{
			    // The active row is marked selected, so it alone is enough to pass the check that
			    // something is selected.
			    g.ActiveRow.Selected = true;
			}
			if (g.Selected.Rows.Count == 0)
			{
			    return;
			}

			if (MessageBox.Show(AppResource.MSG_SHIPPING_DELETE, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return;
            }
            // After the user confirms, only the active row's bound item is deleted, and only if it
            // implements IRecordDelete, even when more rows are selected.
            IRecordDelete o = g.ActiveRow == null ? null : GetDataRowObject(g.ActiveRow) as IRecordDelete;
            if (o != null)
            {
                o.Delete();
            }
        }

        public static void ErrorHandler(object caller, ErrorEventArgs e)
        {
            try
            {
                // Only data errors raised by a cell update are handled; every other grid error is
                // left to the grid.
                if (e.ErrorType != ErrorType.Data)
                {
                    return;
                }
                if (e.DataErrorInfo.Source != DataErrorSource.CellUpdate)
                {
                    return;
                }
                // Cancel is set before the message is shown. The exception's details are reported
                // when they are present, and a generic invalid-value message otherwise.
                e.Cancel = true;
                if (e.DataErrorInfo != null && e.DataErrorInfo.Exception != null)
                {
                    Dialog.HandleError(caller, e.DataErrorInfo.Exception);
                }
                else
                {
                    Dialog.HandleError(ResAppText.MessageInvalidCellValue());
                }
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Fits the visible columns of the first band to their contents; a column carrying a Tag
        /// keeps its width.
        /// </summary>
        public static void AutoResizeUltraGrid(UltraGridLayout l)
        {
            foreach (UltraGridColumn c in l.Bands[0].Columns)
            {
                if (!c.Hidden && c.Tag == null)
                {
                    c.PerformAutoResize();
                }
            }
        }

        /// <summary>
        /// A numeric editor entered: its whole value is selected, so that typing replaces it.
        /// </summary>
        public static void ActivateNumEditor(Infragistics.Win.UltraWinEditors.UltraNumericEditor editor)
        {
            editor.SelectAll();
        }

        /// <summary>
        /// The grid entered: the named cell of the active row (else the first row) becomes active,
        /// and enters edit mode when asked.
        /// </summary>
        public static void ActivateGridCell(UltraGrid g, string key, bool edit)
        {
            // Without an active row, the first row of g.Rows is used.
            UltraGridRow row = g.ActiveRow ?? (g.Rows.Count > 0 ? g.Rows[0] : null);
            if (row == null || !g.DisplayLayout.Bands[0].Columns.Exists(key))
            {
                return;
            }
            row.Cells[key].Activate();
            if (edit)
            {
                g.PerformAction(UltraGridAction.EnterEditMode);
            }
        }
	}
}
