// Stand-in for the Infragistics WinForms controls: what the grid and the grid combo share, the
// binding to a data source. The rows are the objects of the bound list (through
// ListBindingHelper, as System.Windows.Forms binding finds them), the columns their properties.
// The list's changes come back through IBindingList.ListChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridBase : UltraControlBase
    {
        private object dataSource;
        private string dataMember = string.Empty;
        private IBindingList watchedList;
        private UltraGridRow activeRow;
        private UltraGridCell activeCell;
        private readonly HashSet<UltraGridRow> selectedRows = new HashSet<UltraGridRow>();
        private bool binding;

        public UltraGridBase()
        {
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
            Selected = new Selected(this);
        }

        public UltraGridLayout DisplayLayout { get; private set; }

        /// <summary>Drops the layout's settings (columns, overrides, appearances) for a fresh one, the data source's columns read again.</summary>
        public void ResetDisplayLayout()
        {
            DisplayLayout = new UltraGridLayout(this);
            Rebind(true);
        }
        public RowsCollection Rows { get; }
        public Selected Selected { get; }
        /// <summary>
        /// UpdateMode is only stored in this stub: SetCellValue writes each value to the list
        /// object at once, unlike the Infragistics grid, where this mode decides when edits are
        /// committed to the data source.
        /// </summary>
        public UpdateMode UpdateMode { get; set; }
        public GridEventManager EventManager { get; } = new GridEventManager();
        public bool SyncWithCurrencyManager { get; set; } = true;

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event CellEventHandler AfterCellUpdate;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event EventHandler AfterRowActivate;
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event EventHandler AfterRowsDeleted;
        public event ErrorEventHandler Error;
        public event BeforeSortChangeEventHandler BeforeSortChange;

        internal bool OnBeforeSortChange(UltraGridBand band)
        {
            var before = new BeforeSortChangeEventArgs(band, band.SortedColumns);
            BeforeSortChange?.Invoke(this, before);
            return !before.Cancel;
        }

        /// <summary>
        /// The hideNewColumns argument is ignored in this stub, which always binds every column,
        /// unlike Infragistics, where true keeps columns that the layout does not already have
        /// hidden.
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns)
        {
            SetDataBinding(dataSource, dataMember);
        }

        public object DataSource
        {
            get { return dataSource; }
            set { SetDataBinding(value, dataMember); }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { SetDataBinding(dataSource, value); }
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            this.dataSource = dataSource;
            this.dataMember = dataMember ?? string.Empty;
            Rebind(true);
        }

        /// <summary>The list bound: a data set without a member shows its first table's view (with the filter and sort set on it), as the grid does.</summary>
        internal IList BoundList
        {
            get
            {
                var set = dataSource as System.Data.DataSet;
                if (dataMember == string.Empty && set != null && set.Tables.Count > 0)
                    return set.Tables[0].DefaultView;
                return dataSource == null ? null : ListBindingHelper.GetList(dataSource, dataMember) as IList;
            }
        }

        public void DataBind()
        {
            Rebind(true);
        }

        public virtual UltraGridRow ActiveRow
        {
            get { return activeRow; }
            set
            {
                if (activeRow == value)
                {
                    return;
                }
                activeRow = value;
                if (activeCell != null && activeCell.Row != value)
                {
                    activeCell = null;
                }
                OnActiveRowChanged();
            }
        }

        public virtual UltraGridCell ActiveCell
        {
            get { return activeCell; }
            set
            {
                activeCell = value;
                if (value != null)
                {
                    ActiveRow = value.Row;
                }
            }
        }

        /// <summary>The rows shown: those that are not hidden, in their order.</summary>
        internal List<UltraGridRow> VisibleRows
        {
            get { return Rows.List.Where(r => !r.Hidden).ToList(); }
        }

        /// <summary>Reads the data source again: the columns of band 0 and a row for each list object.</summary>
        internal void Rebind(bool newSource)
        {
            if (binding)
            {
                return;
            }
            binding = true;
            try
            {
                if (watchedList != null)
                {
                    watchedList.ListChanged -= OnListChanged;
                    watchedList = null;
                }
                IList list = BoundList;
                UltraGridBand band = DisplayLayout.Bands[0];
                if (list == null)
                {
                    Rows.List.Clear();
                    selectedRows.Clear();
                    activeRow = null;
                    activeCell = null;
                    RefreshView();
                    return;
                }
                if (newSource || band.Columns.Count == 0)
                {
                    // The list's own properties; Mono has no overload that takes the data member.
                    PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(list);
                    var shown = new PropertyDescriptorCollection(null);
                    int childIndex = 1;
                    foreach (PropertyDescriptor p in properties)
                    {
                        // A property holding a list is a child band in the original grid; it shows no column
                        // here, and its band gets the columns of the list's items.
                        if (typeof(IList).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray)
                        {
                            DisplayLayout.Bands.GetOrAdd(p.Name, childIndex++).Columns.Bind(ListBindingHelper.GetListItemProperties(p.PropertyType));
                            continue;
                        }
                        shown.Add(p);
                    }
                    band.Key = list is ITypedList ? ((ITypedList)list).GetListName(null) : (list.GetType().IsGenericType ? list.GetType().GetGenericArguments()[0].Name : dataMember);
                    band.Columns.Bind(shown);
                }
                FillRows(list);
                watchedList = list as IBindingList;
                if (watchedList != null)
                {
                    watchedList.ListChanged += OnListChanged;
                }
                if (newSource)
                {
                    InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
                }
                foreach (UltraGridRow row in Rows.List.ToList())
                {
                    FireInitializeRow(row, false);
                }
                SortRows();
            }
            finally
            {
                binding = false;
            }
            RefreshView();
        }

        private void FillRows(IList list)
        {
            var old = new Dictionary<object, UltraGridRow>();
            foreach (UltraGridRow r in Rows.List)
            {
                if (r.ListObject != null && !old.ContainsKey(r.ListObject))
                {
                    old[r.ListObject] = r;
                }
            }
            Rows.List.Clear();
            UltraGridBand band = DisplayLayout.Bands[0];
            for (int i = 0; i < list.Count; i++)
            {
                object item = list[i];
                UltraGridRow row;
                if (item != null && old.TryGetValue(item, out row))
                {
                    row.ListIndex = i;
                    old.Remove(item);
                }
                else
                {
                    row = new UltraGridRow(this, band, item, i);
                }
                Rows.List.Add(row);
            }
            foreach (UltraGridRow gone in old.Values)
            {
                selectedRows.Remove(gone);
                if (activeRow == gone)
                {
                    activeRow = null;
                    activeCell = null;
                }
            }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (binding)
            {
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0)
            {
                UltraGridRow row = Rows.GetRowWithListIndex(e.NewIndex);
                if (row != null)
                {
                    FireInitializeRow(row, true);
                }
                RefreshView();
                return;
            }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded
                || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
            {
                Rebind(true);
                return;
            }
            binding = true;
            try
            {
                var before = new HashSet<UltraGridRow>(Rows.List);
                FillRows((IList)sender);
                foreach (UltraGridRow row in Rows.List.Where(r => !before.Contains(r)).ToList())
                {
                    FireInitializeRow(row, false);
                }
                SortRows();
            }
            finally
            {
                binding = false;
            }
            RefreshView();
        }

        internal void FireInitializeRow(UltraGridRow row, bool reInitialize)
        {
            if (EventManager.IsEnabled(GridEventIds.InitializeRow))
            {
                InitializeRow?.Invoke(this, new InitializeRowEventArgs(row, reInitialize));
            }
        }

        /// <summary>Orders the rows by the sorted columns of band 0, keeping the list order among equals.</summary>
        internal void SortRows()
        {
            UltraGridBand band = DisplayLayout.Bands[0];
            List<UltraGridColumn> sorted = band.SortedColumns.ToList();
            List<UltraGridRow> rows = Rows.List;
            IEnumerable<UltraGridRow> ordered = rows.OrderBy(r => 0);
            foreach (UltraGridColumn c in sorted)
            {
                UltraGridColumn column = c;
                IComparer<object> comparer = new CellComparer();
                ordered = column.SortIndicator == SortIndicator.Descending
                    ? ((IOrderedEnumerable<UltraGridRow>)ordered).ThenByDescending(r => r.Cells[column].Value, comparer)
                    : ((IOrderedEnumerable<UltraGridRow>)ordered).ThenBy(r => r.Cells[column].Value, comparer);
            }
            if (sorted.Count == 0)
            {
                ordered = rows.OrderBy(r => r.ListIndex);
            }
            List<UltraGridRow> result = ordered.ToList();
            rows.Clear();
            rows.AddRange(result);
            RefreshView();
        }

        private class CellComparer : IComparer<object>
        {
            public int Compare(object x, object y)
            {
                bool xNull = x == null || x == DBNull.Value;
                bool yNull = y == null || y == DBNull.Value;
                if (xNull || yNull)
                {
                    return xNull == yNull ? 0 : (xNull ? -1 : 1);
                }
                if (x.GetType() == y.GetType() && x is IComparable)
                {
                    return ((IComparable)x).CompareTo(y);
                }
                return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
        }

        /// <summary>
        /// Sets a cell's value as an edit does: BeforeCellUpdate may cancel it, then the value is
        /// written to the list object and AfterCellUpdate follows.
        /// </summary>
        internal bool SetCellValue(UltraGridCell cell, object value, bool fromUser)
        {
            var before = new BeforeCellUpdateEventArgs(cell, value);
            if (EventManager.IsEnabled(GridEventIds.BeforeCellUpdate))
            {
                BeforeCellUpdate?.Invoke(this, before);
            }
            if (before.Cancel)
            {
                return false;
            }
            cell.OriginalValue = cell.Value;
            try
            {
                cell.Store(value);
            }
            catch (Exception ex)
            {
                if (!fromUser)
                {
                    throw;
                }
                var error = new ErrorEventArgs(ex.Message, ex, new DataErrorInfo(cell, value, ex));
                Error?.Invoke(this, error);
                if (!error.Cancel)
                {
                    MessageBox.Show(this, ex.Message, Text);
                }
                return false;
            }
            if (EventManager.IsEnabled(GridEventIds.AfterCellUpdate))
            {
                AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
            }
            RefreshView();
            return true;
        }

        /// <summary>Removes rows from the bound list after BeforeRowsDeleted (and the prompt it asks for) let it.</summary>
        internal bool DeleteRows(UltraGridRow[] rows, bool displayPrompt)
        {
            if (rows.Length == 0)
            {
                return false;
            }
            var e = new BeforeRowsDeletedEventArgs(rows, displayPrompt);
            BeforeRowsDeleted?.Invoke(this, e);
            if (e.Cancel)
            {
                return false;
            }
            if (e.DisplayPromptMsg && MessageBox.Show(this, "Delete " + rows.Length + " row(s)?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return false;
            }
            IList list = BoundList;
            binding = true;
            try
            {
                foreach (UltraGridRow row in rows)
                {
                    if (list != null && !list.IsReadOnly && !list.IsFixedSize)
                    {
                        list.Remove(row.ListObject);
                    }
                }
                if (list != null)
                {
                    FillRows(list);
                }
                else
                {
                    Rows.List.RemoveAll(r => rows.Contains(r));
                }
                SortRows();
            }
            finally
            {
                binding = false;
            }
            AfterRowsDeleted?.Invoke(this, EventArgs.Empty);
            RefreshView();
            return true;
        }

        protected virtual void OnActiveRowChanged()
        {
            if (SyncWithCurrencyManager && activeRow != null && dataSource != null && BindingContext != null)
            {
                try
                {
                    BindingManagerBase manager = BindingContext[dataSource, dataMember];
                    if (manager.Position != activeRow.ListIndex && activeRow.ListIndex < manager.Count)
                    {
                        manager.Position = activeRow.ListIndex;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            if (EventManager.IsEnabled(GridEventIds.AfterRowActivate))
            {
                AfterRowActivate?.Invoke(this, EventArgs.Empty);
            }
        }

        // What the control showing the rows provides.
        internal virtual void RefreshView() { }
        internal virtual void LayoutChanged() { RefreshView(); }
        internal virtual void AutoResizeView() { }
        internal virtual bool IsSelected(UltraGridRow row) { return selectedRows.Contains(row); }
        internal virtual void SetSelected(UltraGridRow row, bool selected) { if (selected) selectedRows.Add(row); else selectedRows.Remove(row); }
        /// <summary>
        /// Cells are never selected in this stub: this gives false and SetSelected for a cell does
        /// nothing, unlike the Infragistics grid, which keeps a selection of cells.
        /// </summary>
        internal virtual bool IsSelected(UltraGridCell cell) { return false; }
        internal virtual void SetSelected(UltraGridCell cell, bool selected) { }
        internal virtual List<UltraGridRow> SelectedRows() { return Rows.List.Where(r => selectedRows.Contains(r)).ToList(); }
        /// <summary>
        /// Always an empty list in this stub, since no cell can be selected, unlike the
        /// Infragistics grid, where Selected.Cells holds the cells chosen.
        /// </summary>
        internal virtual List<UltraGridCell> SelectedCells() { return new List<UltraGridCell>(); }
        internal virtual string EditText(UltraGridCell cell) { return null; }
        internal virtual System.Windows.Forms.TextBoxBase EditingBox(UltraGridCell cell) { return null; }
        internal virtual bool CellInEditMode(UltraGridCell cell) { return false; }
        internal virtual void EndEdit() { }
        internal virtual void CancelEdit() { }
        internal virtual UIElement GetUIElement() { return new UIElement(null, ClientRectangle); }

        /// <summary>Whether the layout, the column, the row and the cell all let the cell be edited.</summary>
        internal virtual bool CanEdit(UltraGridCell cell)
        {
            return DisplayLayout.Override.AllowUpdate != DefaultableBoolean.False
                && cell.Band.Override.AllowUpdate != DefaultableBoolean.False
                && cell.Column.CellActivation == Activation.AllowEdit
                && cell.Row.Activation == Activation.AllowEdit
                && cell.Activation == Activation.AllowEdit
                && (cell.Column.Property == null || !cell.Column.Property.IsReadOnly);
        }
    }
}
