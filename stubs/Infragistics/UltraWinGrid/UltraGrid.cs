// Stand-in for the Infragistics WinForms controls: the grid, shown by a System.Windows.Forms
// DataGridView in virtual mode. The DataGridView shows band 0's visible columns and rows; its
// clicks, edits, selection, sorting and key presses raise the grid's own events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGrid : UltraGridBase
    {
        private readonly DataGridView view;
        private List<UltraGridColumn> viewColumns = new List<UltraGridColumn>();
        private List<UltraGridRow> viewRows = new List<UltraGridRow>();
        private bool showing;
        private UIElement lastEntered;

        public UltraGrid()
        {
            view = new DataGridView
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToOrderColumns = false,
                RowHeadersWidth = 24,
                BackgroundColor = SystemColors.Window,
                EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
            };
            view.CellValueNeeded += OnCellValueNeeded;
            view.CellValuePushed += OnCellValuePushed;
            view.CellFormatting += OnCellFormatting;
            view.CellParsing += OnCellParsing;
            view.CellBeginEdit += OnCellBeginEdit;
            view.CellClick += OnCellClick;
            view.CellDoubleClick += OnCellDoubleClick;
            view.CurrentCellChanged += OnCurrentCellChanged;
            view.CurrentCellDirtyStateChanged += OnCurrentCellDirtyStateChanged;
            view.SelectionChanged += (s, e) => { if (!showing && EventManager.IsEnabled(GridEventIds.AfterSelectChange)) AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow))); };
            view.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            view.ColumnWidthChanged += (s, e) => { if (!showing && e.Column.Index < viewColumns.Count) viewColumns[e.Column.Index].Width = e.Column.Width; };
            view.DataError += OnDataError;
            view.KeyDown += OnViewKeyDown;
            view.CellMouseEnter += (s, e) => lastEntered = ElementAt(e.RowIndex, e.ColumnIndex);
            view.CellEndEdit += (s, e) => AfterExitEditMode?.Invoke(this, EventArgs.Empty);
            view.Scroll += (s, e) => { if (e.ScrollOrientation == ScrollOrientation.VerticalScroll) AfterRowRegionScroll?.Invoke(this, new RowScrollRegionEventArgs()); };
            ForwardEvents(view);
            Controls.Add(view);
        }

        public event ClickCellEventHandler ClickCell;
        public event DoubleClickCellEventHandler DoubleClickCell;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event CellEventHandler CellChange;
        public event CellEventHandler ClickCellButton;
        public event EventHandler AfterCellActivate;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event BandEventHandler AfterSortChange;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterEnterEditMode;
        /// <summary>
        /// Never raised in this stub, unlike Infragistics, which raises it before a cell leaves
        /// edit mode and lets a handler cancel. Only AfterExitEditMode comes here, from the view's
        /// CellEndEdit.
        /// </summary>
        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        public event EventHandler AfterExitEditMode;
        public event CellDataErrorEventHandler CellDataError;
        /// <summary>
        /// This stub never raises this event, nor BeforeRowFilterDropDownPopulate,
        /// BeforeHeaderCheckStateChanged, BeforeCellActivate, BeforeCellDeactivate, CellListSelect,
        /// AfterCellListCloseUp or AfterHeaderCheckStateChanged. Infragistics raises them for its
        /// group-by rows, filter lists, header check boxes, cell activation and cell value lists.
        /// </summary>
        public event InitializeGroupByRowEventHandler InitializeGroupByRow;
        public event BeforeRowFilterDropDownPopulateEventHandler BeforeRowFilterDropDownPopulate;
        public event BeforeHeaderCheckStateChangedEventHandler BeforeHeaderCheckStateChanged;
        public event CancelableRowEventHandler BeforeRowUpdate;
        public event RowEventHandler AfterRowUpdate;
        public event RowEventHandler AfterRowInsert;
        public event CancelableCellEventHandler BeforeCellActivate;
        public event CancelEventHandler BeforeCellDeactivate;
        public event CellEventHandler CellListSelect;
        public event RowScrollRegionEventHandler AfterRowRegionScroll;
        public event CellEventHandler AfterCellListCloseUp;
        public event EventHandler AfterHeaderCheckStateChanged;
        public event Infragistics.Win.UltraWinGrid.CancelablePrintEventHandler InitializePrint;

        /// <summary>
        /// Stored only: nothing in this stub reads it. In Infragistics it decides what happens to a
        /// row's changes when BeforeRowUpdate is cancelled.
        /// </summary>
        public RowUpdateCancelAction RowUpdateCancelAction { get; set; }

        /// <summary>The rows' scroll region: it scrolls the DataGridView.</summary>
        public RowScrollRegion ActiveRowScrollRegion { get { return new RowScrollRegion(this); } }

        internal void ScrollRowIntoView(UltraGridRow row)
        {
            int i = viewRows.IndexOf(row);
            if (i >= 0 && i < view.RowCount && (i < view.FirstDisplayedScrollingRowIndex || i >= view.FirstDisplayedScrollingRowIndex + view.DisplayedRowCount(false)))
            {
                view.FirstDisplayedScrollingRowIndex = i;
            }
        }

        internal void OnInitializePrint(CancelablePrintEventArgs e)
        {
            InitializePrint?.Invoke(this, e);
        }

        public override UltraGridRow ActiveRow
        {
            get { return base.ActiveRow; }
            set
            {
                base.ActiveRow = value;
                int i = value == null ? -1 : viewRows.IndexOf(value);
                if (i >= 0 && (view.CurrentCell == null || view.CurrentCell.RowIndex != i) && view.ColumnCount > 0)
                {
                    showing = true;
                    try
                    {
                        int column = view.CurrentCell == null ? FirstVisibleColumn() : view.CurrentCell.ColumnIndex;
                        if (column >= 0)
                        {
                            view.CurrentCell = view.Rows[i].Cells[column];
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    finally
                    {
                        showing = false;
                    }
                }
            }
        }

        public override UltraGridCell ActiveCell
        {
            get
            {
                DataGridViewCell c = view.CurrentCell;
                // The view's current cell is the active cell only in the active row (the view places one on its own when rows are shown).
                if (c == null || c.RowIndex < 0 || c.RowIndex >= viewRows.Count || c.ColumnIndex >= viewColumns.Count || viewRows[c.RowIndex] != base.ActiveRow)
                {
                    return base.ActiveCell;
                }
                return viewRows[c.RowIndex].Cells[viewColumns[c.ColumnIndex]];
            }
            set
            {
                base.ActiveCell = value;
                if (value == null)
                {
                    return;
                }
                int r = viewRows.IndexOf(value.Row);
                int c = viewColumns.IndexOf(value.Column);
                if (r >= 0 && c >= 0)
                {
                    showing = true;
                    try
                    {
                        view.CurrentCell = view.Rows[r].Cells[c];
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    finally
                    {
                        showing = false;
                    }
                }
            }
        }

        /// <summary>Whether a cell of the grid is being edited.</summary>
        public bool IsInEditMode
        {
            get { return view.IsCurrentCellInEditMode; }
        }

        /// <summary>Does what a key of the grid does: moves between rows and cells, enters, leaves or commits an edit.</summary>
        public bool PerformAction(UltraGridAction action)
        {
            DataGridViewCell current = view.CurrentCell;
            int row = current == null ? -1 : current.RowIndex;
            int column = current == null ? FirstVisibleColumn() : current.ColumnIndex;
            // Actions not named below do nothing and return false in this stub, unlike
            // Infragistics, which carries out each of them. PageUpCell and PageDownCell move one
            // row rather than a page. Update, CommitRow and CommitRowCellListRecordUpdate only end
            // the cell edit here, rather than committing the row.
            switch (action)
            {
                case UltraGridAction.EnterEditMode:
                    return view.BeginEdit(true);
                case UltraGridAction.ExitEditMode:
                case UltraGridAction.Update:
                case UltraGridAction.CommitRow:
                case UltraGridAction.CommitRowCellListRecordUpdate:
                    return view.EndEdit();
                case UltraGridAction.NextRow:
                case UltraGridAction.BelowCell:
                case UltraGridAction.PageDownCell:
                    return MoveTo(row + 1, column);
                case UltraGridAction.PrevRow:
                case UltraGridAction.AboveCell:
                case UltraGridAction.PageUpCell:
                    return MoveTo(row - 1, column);
                case UltraGridAction.FirstRowInBand:
                    return MoveTo(0, column);
                case UltraGridAction.LastRowInBand:
                    return MoveTo(viewRows.Count - 1, column);
                case UltraGridAction.NextCellByTab:
                case UltraGridAction.NextElement:
                    return column + 1 < view.ColumnCount ? MoveTo(row, column + 1) : MoveTo(row + 1, 0);
                case UltraGridAction.PrevCellByTab:
                    return column > 0 ? MoveTo(row, column - 1) : MoveTo(row - 1, view.ColumnCount - 1);
            }
            return false;
        }

        /// <summary>Writes the edit going on to the cell.</summary>
        public void UpdateData()
        {
            view.EndEdit();
        }

        public void DeleteSelectedRows()
        {
            DeleteSelectedRows(true);
        }

        public void DeleteSelectedRows(bool displayPrompt)
        {
            DeleteRows(Selected.Rows.All, displayPrompt);
        }

        public override void EndInit()
        {
            base.EndInit();
            RefreshView();
        }

        private bool MoveTo(int row, int column)
        {
            if (row < 0 || row >= viewRows.Count || column < 0 || column >= view.ColumnCount)
            {
                return false;
            }
            view.EndEdit();
            view.CurrentCell = view.Rows[row].Cells[column];
            return true;
        }

        private int FirstVisibleColumn()
        {
            return view.ColumnCount > 0 ? 0 : -1;
        }

        internal override void LayoutChanged()
        {
            RefreshView();
        }

        /// <summary>Shows the layout and the rows again in the DataGridView.</summary>
        internal override void RefreshView()
        {
            if (Initializing || showing)
            {
                return;
            }
            showing = true;
            try
            {
                // Only band 0 is shown: rows of child bands get no place in the view, unlike the
                // hierarchical Infragistics grid.
                UltraGridBand band = DisplayLayout.Bands[0];
                List<UltraGridColumn> columns = band.Columns.Cast<UltraGridColumn>()
                    .Where(c => !c.Hidden)
                    .OrderBy(c => c.Header.VisiblePosition).ThenBy(c => c.Index).ToList();
                UltraGridOverride o = DisplayLayout.Override;
                bool readOnly = o.AllowUpdate == DefaultableBoolean.False || band.Override.AllowUpdate == DefaultableBoolean.False;
                bool rowSelect = o.CellClickAction == CellClickAction.RowSelect || band.Override.CellClickAction == CellClickAction.RowSelect;
                UltraGridRow active = base.ActiveRow;
                List<UltraGridRow> selected = SelectedRows();

                if (!columns.SequenceEqual(viewColumns) || view.ColumnCount != columns.Count)
                {
                    view.RowCount = 0;
                    view.Columns.Clear();
                    foreach (UltraGridColumn c in columns)
                    {
                        view.Columns.Add(MakeViewColumn(c));
                    }
                    viewColumns = columns;
                }
                for (int i = 0; i < columns.Count; i++)
                {
                    UltraGridColumn c = columns[i];
                    DataGridViewColumn vc = view.Columns[i];
                    vc.HeaderText = c.Header.Caption;
                    vc.Width = Math.Max(c.Width, 5);
                    vc.DefaultCellStyle.Format = c.Format ?? string.Empty;
                    vc.ReadOnly = c.CellActivation != Activation.AllowEdit || (c.Property != null && c.Property.IsReadOnly);
                    vc.SortMode = DataGridViewColumnSortMode.Programmatic;
                    vc.HeaderCell.SortGlyphDirection = c.SortIndicator == SortIndicator.Ascending ? SortOrder.Ascending
                        : c.SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.None;
                }
                view.ReadOnly = readOnly;
                view.RowHeadersVisible = o.RowSelectors != DefaultableBoolean.False;
                view.ColumnHeadersVisible = band.ColHeadersVisible;
                view.SelectionMode = rowSelect || o.SelectTypeRow != SelectType.Default ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
                view.MultiSelect = o.SelectTypeRow != SelectType.Single && o.SelectTypeRow != SelectType.None;
                view.AutoSizeColumnsMode = DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                if (DisplayLayout.AutoFitStyle == AutoFitStyle.ExtendLastColumn && view.ColumnCount > 0)
                {
                    view.Columns[view.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }

                viewRows = VisibleRows;
                // A DataGridView takes no rows before it has a column.
                view.RowCount = view.ColumnCount > 0 ? viewRows.Count + (AddRowShown ? 1 : 0) : 0;
                view.ClearSelection();
                foreach (UltraGridRow r in selected)
                {
                    int i = viewRows.IndexOf(r);
                    if (i >= 0)
                    {
                        view.Rows[i].Selected = true;
                    }
                }
                int a = active == null ? -1 : viewRows.IndexOf(active);
                if (a >= 0 && view.ColumnCount > 0)
                {
                    view.CurrentCell = view.Rows[a].Cells[view.CurrentCell == null ? 0 : Math.Min(view.CurrentCell.ColumnIndex, view.ColumnCount - 1)];
                }
                view.Invalidate();
            }
            catch (InvalidOperationException)
            {
                // The DataGridView refuses changes while it commits an edit; the next refresh shows them.
            }
            finally
            {
                showing = false;
            }
        }

        private static DataGridViewColumn MakeViewColumn(UltraGridColumn c)
        {
            Type type = System.Nullable.GetUnderlyingType(c.DataType) ?? c.DataType;
            DataGridViewColumn vc;
            if (c.ValueList == null && (type == typeof(bool) || c.Style == ColumnStyle.CheckBox || c.Style == ColumnStyle.TriStateCheckBox))
            {
                vc = new DataGridViewCheckBoxColumn { ThreeState = c.Style == ColumnStyle.TriStateCheckBox };
            }
            else if (c.Style == ColumnStyle.Button)
            {
                vc = new DataGridViewButtonColumn();
            }
            else
            {
                vc = new DataGridViewTextBoxColumn();
                vc.ValueType = c.ValueList != null ? typeof(object) : type;
            }
            vc.Name = c.Key;
            return vc;
        }

        internal override void AutoResizeView()
        {
            view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            for (int i = 0; i < viewColumns.Count && i < view.ColumnCount; i++)
            {
                viewColumns[i].Width = view.Columns[i].Width;
            }
        }

        private UltraGridCell CellAt(int row, int column)
        {
            if (row < 0 || row >= viewRows.Count || column < 0 || column >= viewColumns.Count)
            {
                return null;
            }
            return viewRows[row].Cells[viewColumns[column]];
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
            {
                return;
            }
            object value = cell.Value;
            if (view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn && !(value is bool) && value != null && value != DBNull.Value)
            {
                value = Convert.ToBoolean(value);
            }
            e.Value = value;
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null || view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                return;
            }
            if (cell.ValueListResolved != null || e.Value == null || e.Value == DBNull.Value)
            {
                e.Value = cell.DisplayText(e.Value);
                e.FormattingApplied = true;
            }
            if (cell.Row.Appearance.BackColor != Color.Empty) e.CellStyle.BackColor = cell.Row.Appearance.BackColor;
            if (cell.Row.Appearance.ForeColor != Color.Empty) e.CellStyle.ForeColor = cell.Row.Appearance.ForeColor;
            if (cell.Appearance.BackColor != Color.Empty) e.CellStyle.BackColor = cell.Appearance.BackColor;
            if (cell.Appearance.ForeColor != Color.Empty) e.CellStyle.ForeColor = cell.Appearance.ForeColor;
        }

        private void OnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            ValueList list = cell == null ? null : cell.ValueListResolved as ValueList;
            if (list != null)
            {
                ValueListItem item = list.FindStringExact(Convert.ToString(e.Value));
                e.Value = item == null ? e.Value : item.DataValue;
                e.ParsingApplied = true;
            }
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            object added = null;
            if (cell == null && e.RowIndex == viewRows.Count && e.ColumnIndex < viewColumns.Count && AddRowShown)
            {
                // A value typed into the add row: a new object of the list, its row (the active one) raised as inserted, then committed with the value.
                added = ((IBindingList)BoundList).AddNew();
                UltraGridRow row = Rows.List.First(r => r.ListObject == added);
                ActiveRow = row;
                AfterRowInsert?.Invoke(this, new RowEventArgs(row));
                cell = row.Cells[viewColumns[e.ColumnIndex]];
            }
            if (cell != null && !ValueList.SameValue(cell.Value, e.Value))
            {
                SetCellValue(cell, e.Value, true);
            }
            (added as IEditableObject)?.EndEdit();
        }

        /// <summary>Whether band 0 shows the add row (FixedAddRowOnTop; the view shows it below the rows).</summary>
        private bool AddRowShown
        {
            get
            {
                UltraGridOverride band = DisplayLayout.Bands[0].Override;
                AllowAddNew allow = band.AllowAddNew == AllowAddNew.Default ? DisplayLayout.Override.AllowAddNew : band.AllowAddNew;
                return allow == AllowAddNew.FixedAddRowOnTop && BoundList is IBindingList list && list.AllowNew;
            }
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            CellClickAction click = DisplayLayout.Override.CellClickAction;
            if ((cell == null ? e.RowIndex != viewRows.Count || !AddRowShown : !CanEdit(cell)) || click == CellClickAction.RowSelect || click == CellClickAction.CellSelect)
            {
                e.Cancel = true;
                return;
            }
            var before = new CancelEventArgs();
            BeforeEnterEditMode?.Invoke(this, before);
            e.Cancel = before.Cancel;
            if (!e.Cancel && cell != null)
            {
                cell.OriginalValue = cell.Value;
                AfterEnterEditMode?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
            {
                return;
            }
            ClickCell?.Invoke(this, new ClickCellEventArgs(cell));
            // Any click in a Button or EditButton cell raises ClickCellButton here, whereas
            // Infragistics raises it only for a click on the cell's button itself.
            if (cell.Column.Style == ColumnStyle.Button || cell.Column.Style == ColumnStyle.EditButton)
            {
                ClickCellButton?.Invoke(this, new CellEventArgs(cell));
            }
        }

        private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null)
            {
                DoubleClickCell?.Invoke(this, new DoubleClickCellEventArgs(cell));
            }
            if (e.RowIndex >= 0 && e.RowIndex < viewRows.Count)
            {
                DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(viewRows[e.RowIndex]));
            }
        }

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (showing)
            {
                return;
            }
            DataGridViewCell c = view.CurrentCell;
            UltraGridRow row = c == null || c.RowIndex >= viewRows.Count ? null : viewRows[c.RowIndex];
            if (row != base.ActiveRow)
            {
                if (base.ActiveRow != null && base.ActiveRow.DataChanged)
                {
                    // A Cancel set by a BeforeRowUpdate handler is ignored in this stub: the row
                    // is still marked unchanged and AfterRowUpdate is still raised, whereas
                    // Infragistics cancels the update.
                    BeforeRowUpdate?.Invoke(this, new CancelableRowEventArgs(base.ActiveRow));
                    base.ActiveRow.DataChanged = false;
                    AfterRowUpdate?.Invoke(this, new RowEventArgs(base.ActiveRow));
                }
                base.ActiveRow = row;
            }
            AfterCellActivate?.Invoke(this, EventArgs.Empty);
        }

        private void OnCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (!view.IsCurrentCellDirty)
            {
                return;
            }
            if (view.CurrentCell is DataGridViewCheckBoxCell)
            {
                view.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            UltraGridCell cell = CellAt(view.CurrentCell.RowIndex, view.CurrentCell.ColumnIndex);
            if (cell != null && EventManager.IsEnabled(GridEventIds.CellChange))
            {
                CellChange?.Invoke(this, new CellEventArgs(cell));
            }
        }

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            HeaderClickAction action = DisplayLayout.Override.HeaderClickAction;
            if (e.ColumnIndex < 0 || e.ColumnIndex >= viewColumns.Count || action == HeaderClickAction.Select)
            {
                return;
            }
            UltraGridColumn column = viewColumns[e.ColumnIndex];
            UltraGridBand band = column.Band;
            if (!OnBeforeSortChange(band))
            {
                return;
            }
            SortIndicator next = column.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
            bool multi = (action == HeaderClickAction.SortMulti || action == HeaderClickAction.ExternalSortMulti) && (ModifierKeys & Keys.Control) != 0;
            if (!multi)
            {
                foreach (UltraGridColumn other in band.SortedColumns.ToList())
                {
                    if (other != column)
                    {
                        other.SetSortIndicator(SortIndicator.None);
                        band.SortedColumns.Drop(other);
                    }
                }
            }
            if (action == HeaderClickAction.ExternalSortSingle || action == HeaderClickAction.ExternalSortMulti)
            {
                // The caller sorts the data itself; the grid only shows the indicator.
                column.SetSortIndicator(next);
                band.SortedColumns.Keep(column);
                RefreshView();
            }
            else
            {
                column.SortIndicator = next;
            }
            AfterSortChange?.Invoke(this, new BandEventArgs(band));
        }

        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            var args = new CellDataErrorEventArgs();
            CellDataError?.Invoke(this, args);
            if (args.RestoreOriginalValue)
            {
                e.Cancel = false;
                view.CancelEdit();
            }
        }

        private void OnViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && !view.IsCurrentCellInEditMode
                && DisplayLayout.Override.AllowDelete == DefaultableBoolean.True && Selected.Rows.Count > 0)
            {
                DeleteSelectedRows(true);
                e.Handled = true;
            }
        }

        internal override bool IsSelected(UltraGridRow row)
        {
            int i = viewRows.IndexOf(row);
            return i >= 0 && i < view.RowCount ? view.Rows[i].Selected : base.IsSelected(row);
        }

        internal override void SetSelected(UltraGridRow row, bool selected)
        {
            base.SetSelected(row, selected);
            int i = viewRows.IndexOf(row);
            if (i >= 0 && i < view.RowCount)
            {
                view.Rows[i].Selected = selected;
            }
        }

        internal override List<UltraGridRow> SelectedRows()
        {
            if (view.RowCount != viewRows.Count || viewRows.Count == 0)
            {
                return base.SelectedRows();
            }
            var rows = new HashSet<int>();
            foreach (DataGridViewRow r in view.SelectedRows)
            {
                rows.Add(r.Index);
            }
            if (view.SelectionMode != DataGridViewSelectionMode.FullRowSelect)
            {
                foreach (DataGridViewCell c in view.SelectedCells)
                {
                    if (view.Rows[c.RowIndex].Selected) rows.Add(c.RowIndex);
                }
            }
            return rows.OrderBy(i => i).Where(i => i < viewRows.Count).Select(i => viewRows[i]).ToList();
        }

        internal override bool IsSelected(UltraGridCell cell)
        {
            int r = viewRows.IndexOf(cell.Row);
            int c = viewColumns.IndexOf(cell.Column);
            return r >= 0 && c >= 0 && view.Rows[r].Cells[c].Selected;
        }

        internal override void SetSelected(UltraGridCell cell, bool selected)
        {
            int r = viewRows.IndexOf(cell.Row);
            int c = viewColumns.IndexOf(cell.Column);
            if (r >= 0 && c >= 0)
            {
                view.Rows[r].Cells[c].Selected = selected;
            }
        }

        internal override List<UltraGridCell> SelectedCells()
        {
            var cells = new List<UltraGridCell>();
            foreach (DataGridViewCell c in view.SelectedCells)
            {
                UltraGridCell cell = CellAt(c.RowIndex, c.ColumnIndex);
                if (cell != null) cells.Add(cell);
            }
            return cells;
        }

        internal override string EditText(UltraGridCell cell)
        {
            if (!CellInEditMode(cell))
            {
                return null;
            }
            return view.EditingControl == null ? null : view.EditingControl.Text;
        }

        internal override TextBoxBase EditingBox(UltraGridCell cell)
        {
            return CellInEditMode(cell) ? view.EditingControl as TextBoxBase : null;
        }

        internal override bool CellInEditMode(UltraGridCell cell)
        {
            DataGridViewCell c = view.CurrentCell;
            return view.IsCurrentCellInEditMode && c != null && CellAt(c.RowIndex, c.ColumnIndex) == cell;
        }

        internal override void EndEdit()
        {
            view.EndEdit();
        }

        internal override void CancelEdit()
        {
            view.CancelEdit();
            view.EndEdit();
        }

        internal override UIElement GetUIElement()
        {
            var element = new UIElement(p => ElementAt(view.HitTest(p.X - view.Left, p.Y - view.Top).RowIndex, view.HitTest(p.X - view.Left, p.Y - view.Top).ColumnIndex));
            element.LastElementEntered = lastEntered;
            return element;
        }

        private UIElement ElementAt(int row, int column)
        {
            UltraGridRow r = row >= 0 && row < viewRows.Count ? viewRows[row] : null;
            UltraGridColumn c = column >= 0 && column < viewColumns.Count ? viewColumns[column] : null;
            Rectangle rect = row >= 0 && column >= 0 ? view.GetCellDisplayRectangle(column, row, false) : Rectangle.Empty;
            var rowElement = new UIElement(null, rect, r);
            if (c == null)
            {
                return rowElement;
            }
            return new UIElement(rowElement, rect, r == null ? null : r.Cells[c], c, row < 0 ? c.Header : null);
        }
    }
}
