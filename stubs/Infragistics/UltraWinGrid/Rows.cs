// Stand-in for the Infragistics WinForms controls: the grid's rows and cells. A row stands for one
// object of the bound list; its cells read and write that object's properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public enum SiblingRow { First, Last, Next, Previous }

    public enum ChildRow { First, Last }

    public enum RefreshRow { FireInitializeRow, ReloadData, RefreshDisplay }

    public class UltraGridRow
    {
        private bool hidden;
        private Appearance appearance;
        private CellsCollection cells;
        internal readonly Dictionary<UltraGridColumn, object> UnboundValues = new Dictionary<UltraGridColumn, object>();

        internal UltraGridRow(UltraGridBase grid, UltraGridBand band, object listObject, int listIndex)
        {
            Grid = grid;
            Band = band;
            ListObject = listObject;
            ListIndex = listIndex;
        }

        internal UltraGridBase Grid { get; }
        public UltraGridBand Band { get; }
        public object ListObject { get; internal set; }
        public int ListIndex { get; internal set; }
        public Activation Activation { get; set; }
        public object Tag { get; set; }
        public string ToolTipText { get; set; }
        public bool Expanded { get; set; }
        /// <summary>
        /// These flags are fixed here: every row is a data row with no parent, unlike Infragistics,
        /// where group-by, add, template add and filter rows report what they are and child rows
        /// return their parent row.
        /// </summary>
        public bool IsDataRow { get { return true; } }
        public bool IsGroupByRow { get { return false; } }
        public bool IsAddRow { get { return false; } }
        public bool IsTemplateAddRow { get { return false; } }
        public bool IsFilterRow { get { return false; } }
        public UltraGridRow ParentRow { get { return null; } }
        public bool DataChanged { get; internal set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public bool IsActiveRow { get { return Grid.ActiveRow == this; } }
        /// <summary>
        /// This is always false here, unlike Infragistics, where it is true for a row that a column
        /// filter hides.
        /// </summary>
        public bool IsFilteredOut { get { return false; } }

        /// <summary>
        /// The spanBands argument is ignored here and in the overload below; the sibling is always
        /// looked up among the grid's visible rows.
        /// </summary>
        public bool HasNextSibling(bool spanBands)
        {
            return GetSibling(SiblingRow.Next) != null;
        }

        public UltraGridRow GetSibling(SiblingRow sibling, bool spanBands)
        {
            return GetSibling(sibling);
        }

        /// <summary>The first or last child row; rows here have none.</summary>
        public UltraGridRow GetChild(ChildRow child)
        {
            return null;
        }

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; }
        }

        public CellsCollection Cells
        {
            get { return cells ?? (cells = new CellsCollection(this)); }
        }

        /// <summary>The position of the row among the grid's rows, in the order they show.</summary>
        public int Index { get { return Grid.Rows.IndexOf(this); } }

        public int VisibleIndex { get { return Grid.VisibleRows.IndexOf(this); } }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Grid.RefreshView(); }
        }

        public bool Selected
        {
            get { return Grid.IsSelected(this); }
            set { Grid.SetSelected(this, value); }
        }

        public object GetCellValue(UltraGridColumn column)
        {
            return Cells[column].Value;
        }

        public object GetCellValue(string key)
        {
            return Cells[key].Value;
        }

        public UltraGridRow GetSibling(SiblingRow sibling)
        {
            List<UltraGridRow> rows = Grid.VisibleRows;
            int i = rows.IndexOf(this);
            switch (sibling)
            {
                case SiblingRow.First: return rows.FirstOrDefault();
                case SiblingRow.Last: return rows.LastOrDefault();
                case SiblingRow.Next: return i >= 0 && i + 1 < rows.Count ? rows[i + 1] : null;
                default: return i > 0 ? rows[i - 1] : null;
            }
        }

        public bool Activate()
        {
            Grid.ActiveRow = this;
            return false;
        }

        /// <summary>Shows the row's values again; FireInitializeRow also raises InitializeRow.</summary>
        public void Refresh()
        {
            Grid.RefreshView();
        }

        public void Refresh(RefreshRow action)
        {
            if (action == RefreshRow.FireInitializeRow)
            {
                Grid.FireInitializeRow(this, true);
            }
            Grid.RefreshView();
        }

        /// <summary>Moves the row to where the sort order puts it.</summary>
        public void RefreshSortPosition()
        {
            Grid.SortRows();
        }

        /// <summary>Commits the row's edits; they are written to the list object as each cell changes.</summary>
        public bool Update()
        {
            Grid.EndEdit();
            DataChanged = false;
            return true;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        public bool Delete(bool displayPrompt)
        {
            return Grid.DeleteRows(new[] { this }, displayPrompt);
        }

        public void ExpandAll()
        {
            Expanded = true;
        }

        public void CollapseAll()
        {
            Expanded = false;
        }

        public bool HasChild()
        {
            return false;
        }

        public override string ToString()
        {
            return ListObject == null ? base.ToString() : ListObject.ToString();
        }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly UltraGridRow row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row)
        {
            this.row = row;
        }

        public int Count { get { return row.Band.Columns.Count; } }

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                UltraGridCell cell;
                if (!cells.TryGetValue(column, out cell))
                {
                    cell = new UltraGridCell(row, column);
                    cells[column] = cell;
                }
                return cell;
            }
        }

        public UltraGridCell this[string key] { get { return this[row.Band.Columns[key]]; } }

        public UltraGridCell this[int index] { get { return this[row.Band.Columns[index]]; } }

        public bool Exists(string key)
        {
            return row.Band.Columns.Exists(key);
        }

        public IEnumerator<UltraGridCell> GetEnumerator()
        {
            return row.Band.Columns.Cast<UltraGridColumn>().Select(c => this[c]).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraGridCell
    {
        private Appearance appearance;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        public UltraGridBand Band { get { return Row.Band; } }
        public Activation Activation { get; set; }
        public object Tag { get; set; }
        public string ToolTipText { get; set; }
        public ColumnStyle Style { get; set; }
        public IValueList ValueList { get; set; }
        public object EditorComponent { get; set; }
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public bool Hidden { get; set; }
        public bool IsActiveCell { get { return Row.Grid.ActiveCell == this; } }
        public bool Activated { get { return IsActiveCell; } }

        /// <summary>
        /// The undo argument is ignored and no undo record is made, unlike Infragistics, which can
        /// record the change so that it can be undone.
        /// </summary>
        public void SetValue(object value, bool storeInUndoStatck)
        {
            Value = value;
        }

        /// <summary>The value before the edit that is going on, or the value now when none is.</summary>
        public object OriginalValue { get; internal set; }
        public bool DataChanged { get; internal set; }

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; }
        }

        public IValueList ValueListResolved { get { return ValueList ?? Column.ValueList; } }

        public EmbeddableEditorBase EditorResolved { get { return new EmbeddableEditorBase(() => Row.Grid.EditingBox(this)); } }

        public bool IsInEditMode { get { return Row.Grid.CellInEditMode(this); } }

        public bool CanEnterEditMode { get { return Row.Grid.CanEdit(this); } }

        public bool Selected
        {
            get { return Row.Grid.IsSelected(this); }
            set { Row.Grid.SetSelected(this, value); }
        }

        public string SelText { get { return Row.Grid.EditText(this) ?? string.Empty; } }
        public int SelStart { get; set; }
        public int SelLength { get; set; }

        /// <summary>The value: the list object's property for a bound column, the row's own store for an unbound one.</summary>
        public object Value
        {
            get
            {
                if (Column.Property != null)
                {
                    return Row.ListObject == null ? null : Column.Property.GetValue(Row.ListObject);
                }
                object v;
                return Row.UnboundValues.TryGetValue(Column, out v) ? v : Column.DefaultCellValue;
            }
            set
            {
                Row.Grid.SetCellValue(this, value, false);
            }
        }

        /// <summary>The value as shown: the value list's text for it, or the value formatted with the column's format.</summary>
        public string Text
        {
            get { return Row.Grid.EditText(this) ?? DisplayText(Value); }
        }

        /// <summary>
        /// The mode argument is ignored and the shown text is always returned, unlike Infragistics,
        /// where the mask mode decides whether literals and prompt characters are included.
        /// </summary>
        public string GetText(Infragistics.Win.UltraWinMaskedEdit.MaskMode mode)
        {
            return Text;
        }

        internal string DisplayText(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return Column.NullText ?? string.Empty;
            }
            IValueList list = ValueListResolved;
            if (list != null)
            {
                int index = -1;
                return list.GetText(value, ref index);
            }
            IFormattable f = value as IFormattable;
            if (f != null && !string.IsNullOrEmpty(Column.Format))
            {
                return f.ToString(Column.Format, Column.FormatInfo ?? CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Writes a value to the list object (or the unbound store), converting it to the column's type.</summary>
        internal void Store(object value)
        {
            if (Column.Property != null)
            {
                if (Row.ListObject != null && !Column.Property.IsReadOnly)
                {
                    Column.Property.SetValue(Row.ListObject, ConvertTo(value, Column.Property.PropertyType));
                }
            }
            else
            {
                Row.UnboundValues[Column] = value;
            }
            DataChanged = true;
            Row.DataChanged = true;
        }

        internal static object ConvertTo(object value, Type type)
        {
            Type underlying = System.Nullable.GetUnderlyingType(type);
            if (value == null || value == DBNull.Value || (value is string && ((string)value).Length == 0 && type != typeof(string)))
            {
                if (type == typeof(object) || type == typeof(DBNull))
                {
                    return value;
                }
                return underlying != null || !type.IsValueType ? null : Activator.CreateInstance(type);
            }
            Type target = underlying ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                return value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
            {
                return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
            }
            TypeConverter converter = TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(value.GetType()))
            {
                return converter.ConvertFrom(null, CultureInfo.CurrentCulture, value);
            }
            return value;
        }

        public bool Activate()
        {
            Row.Grid.ActiveCell = this;
            return false;
        }

        /// <summary>Puts back the value the cell had before the edit going on.</summary>
        public void CancelUpdate()
        {
            Row.Grid.CancelEdit();
        }

        public void Refresh()
        {
            Row.Grid.RefreshView();
        }
    }

    /// <summary>The rows of band 0, in the order they show (sorted).</summary>
    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGridBase grid;
        internal readonly List<UltraGridRow> List = new List<UltraGridRow>();

        internal RowsCollection(UltraGridBase grid)
        {
            this.grid = grid;
        }

        public int Count { get { return List.Count; } }
        public UltraGridRow this[int index] { get { return List[index]; } }
        public UltraGridBand Band { get { return grid.DisplayLayout.Bands[0]; } }
        public UltraGridRow[] All { get { return List.ToArray(); } }
        public int VisibleRowCount { get { return grid.VisibleRows.Count; } }
        public int FilteredInRowCount { get { return grid.VisibleRows.Count; } }
        /// <summary>
        /// Every read gives a new, empty collection, unlike Infragistics, where it holds the rows
        /// fixed at the top or bottom of the grid.
        /// </summary>
        public RowsCollection FixedRows { get { return new RowsCollection(grid); } }

        public int IndexOf(UltraGridRow row)
        {
            return List.IndexOf(row);
        }

        public UltraGridRow GetRowWithListIndex(int listIndex)
        {
            return List.FirstOrDefault(r => r.ListIndex == listIndex);
        }

        /// <summary>Moves a row to another position among the rows shown.</summary>
        public void Move(UltraGridRow row, int index)
        {
            List.Remove(row);
            List.Insert(Math.Max(0, Math.Min(index, List.Count)), row);
            grid.RefreshView();
        }

        public void Refresh(RefreshRow action)
        {
            if (action == RefreshRow.ReloadData)
            {
                grid.Rebind(false);
                return;
            }
            if (action == RefreshRow.FireInitializeRow)
            {
                foreach (UltraGridRow row in List.ToList())
                {
                    grid.FireInitializeRow(row, true);
                }
            }
            grid.RefreshView();
        }

        /// <summary>
        /// The recursive argument is ignored and only the band-0 rows get Expanded set, unlike
        /// Infragistics, where recursive expands their descendant rows as well.
        /// </summary>
        public void ExpandAll(bool recursive)
        {
            foreach (UltraGridRow row in List)
            {
                row.Expanded = true;
            }
        }

        public void CollapseAll(bool recursive)
        {
            foreach (UltraGridRow row in List)
            {
                row.Expanded = false;
            }
        }

        public UltraGridRow[] GetFilteredInNonGroupByRows()
        {
            return grid.VisibleRows.ToArray();
        }

        public UltraGridRow[] GetAllNonGroupByRows()
        {
            return List.ToArray();
        }

        internal IEnumerable<UltraGridRow> AllRows()
        {
            return List;
        }

        public IEnumerator<UltraGridRow> GetEnumerator() { return List.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The rows, cells and columns selected in a grid.</summary>
    public class Selected
    {
        internal Selected(UltraGridBase grid)
        {
            Rows = new SelectedRowsCollection(grid);
            Cells = new SelectedCellsCollection(grid);
        }

        public SelectedRowsCollection Rows { get; }
        public SelectedCellsCollection Cells { get; }
        public SelectedColsCollection Columns { get; } = new SelectedColsCollection();
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGridBase grid;

        internal SelectedRowsCollection(UltraGridBase grid)
        {
            this.grid = grid;
        }

        private List<UltraGridRow> Rows { get { return grid.SelectedRows(); } }

        public int Count { get { return Rows.Count; } }
        public UltraGridRow this[int index] { get { return Rows[index]; } }
        public UltraGridRow[] All { get { return Rows.ToArray(); } }

        public void Add(UltraGridRow row)
        {
            row.Selected = true;
        }

        public void AddRange(UltraGridRow[] rows)
        {
            foreach (UltraGridRow r in rows)
            {
                r.Selected = true;
            }
        }

        public void Remove(UltraGridRow row)
        {
            row.Selected = false;
        }

        public void Clear()
        {
            foreach (UltraGridRow r in Rows)
            {
                r.Selected = false;
            }
        }

        public bool Contains(UltraGridRow row)
        {
            return Rows.Contains(row);
        }

        public IEnumerator<UltraGridRow> GetEnumerator() { return Rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedCellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly UltraGridBase grid;

        internal SelectedCellsCollection(UltraGridBase grid)
        {
            this.grid = grid;
        }

        private List<UltraGridCell> Cells { get { return grid.SelectedCells(); } }

        public int Count { get { return Cells.Count; } }
        public UltraGridCell this[int index] { get { return Cells[index]; } }

        public void Clear()
        {
            foreach (UltraGridCell c in Cells)
            {
                c.Selected = false;
            }
        }

        public IEnumerator<UltraGridCell> GetEnumerator() { return Cells.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// Nothing in this class can add a header, so the collection is always empty, unlike
    /// Infragistics, where it holds the column headers the user has selected.
    /// </summary>
    public class SelectedColsCollection : IEnumerable<ColumnHeader>
    {
        private readonly List<ColumnHeader> headers = new List<ColumnHeader>();

        public int Count { get { return headers.Count; } }
        public ColumnHeader this[int index] { get { return headers[index]; } }

        public void Clear()
        {
            headers.Clear();
        }

        public IEnumerator<ColumnHeader> GetEnumerator() { return headers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
