// Stand-in for the Infragistics WinForms controls: the grid's columns. A bound column reads and
// writes its property of each row's list object; an unbound one keeps its values in the rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class ColumnHeader
    {
        private string caption;
        private int visiblePosition;

        internal ColumnHeader(UltraGridColumn column)
        {
            Column = column;
        }

        public UltraGridColumn Column { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public HeaderCheckBoxVisibility CheckBoxVisibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Fixed { get; set; }
        public object Tag { get; set; }
        public string ToolTipText { get; set; }

        public string Caption
        {
            get { return caption ?? Column.Key; }
            set { caption = value; Column.Changed(); }
        }

        public int VisiblePosition
        {
            get { return visiblePosition; }
            set { visiblePosition = value; Column.Changed(); }
        }
    }

    public class UltraGridColumn
    {
        private bool hidden;
        private int width = 100;
        private string format;
        private Activation cellActivation;
        private ColumnStyle style;
        private IValueList valueList;
        private SortIndicator sortIndicator;

        public UltraGridColumn(string key)
        {
            Key = key;
            Header = new ColumnHeader(this);
        }

        internal UltraGridColumn(UltraGridBand band, string key, PropertyDescriptor property)
            : this(key)
        {
            Band = band;
            Property = property;
        }

        public string Key { get; set; }
        public UltraGridBand Band { get; internal set; }
        public ColumnHeader Header { get; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public IFormatProvider FormatInfo { get; set; }
        public Nullable Nullable { get; set; }
        public string MaskInput { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
        public char PromptChar { get; set; }
        public string NullText { get; set; }
        public bool TabStop { get; set; } = true;
        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
        public bool IsGroupByColumn { get; internal set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public object DefaultCellValue { get; set; }
        public FilterOperandStyle FilterOperandStyle { get; set; }
        public object Tag { get; set; }
        public Appearance CellButtonAppearance { get; set; } = new Appearance();
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public CellDisplayStyle CellDisplayStyle { get; set; }
        public int MaxLength { get; set; }
        public object MaxValue { get; set; }
        public object MinValue { get; set; }
        public bool ProportionalResize { get; set; }

        /// <summary>The name by which a formula refers to this column: the band and column keys.</summary>
        public string FormulaAbsoluteName
        {
            get { return "//" + (Band == null ? string.Empty : Band.Key) + "/" + Key; }
        }

        /// <summary>The property of the list objects that this column shows; null for an unbound column.</summary>
        internal PropertyDescriptor Property { get; set; }

        public bool IsBound { get { return Property != null; } }

        public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }

        public Type DataType
        {
            get { return dataType ?? (Property == null ? typeof(string) : Property.PropertyType); }
            set { dataType = value; }
        }
        private Type dataType;

        public bool Hidden { get { return hidden; } set { hidden = value; Changed(); } }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public string Format { get { return format; } set { format = value; Changed(); } }
        public Activation CellActivation { get { return cellActivation; } set { cellActivation = value; Changed(); } }
        public ColumnStyle Style { get { return style; } set { style = value; Changed(); } }
        public IValueList ValueList { get { return valueList; } set { valueList = value; Changed(); } }

        /// <summary>Setting the indicator sorts the band's rows by this column (after the columns already sorted).</summary>
        public SortIndicator SortIndicator
        {
            get { return sortIndicator; }
            set
            {
                sortIndicator = value;
                if (Band == null)
                {
                    return;
                }
                if (value == SortIndicator.None)
                {
                    Band.SortedColumns.Drop(this);
                }
                else
                {
                    Band.SortedColumns.Keep(this);
                }
                Band.SortedColumns.RefreshSort(false);
            }
        }

        internal void SetSortIndicator(SortIndicator value)
        {
            sortIndicator = value;
        }

        public void PerformAutoResize()
        {
            if (Band != null && Band.Layout != null)
            {
                Band.Layout.Grid.AutoResizeView();
            }
        }

        /// <summary>
        /// The type argument is ignored here and the whole view is resized, unlike Infragistics,
        /// where it chooses which rows the width is measured against.
        /// </summary>
        public void PerformAutoResize(PerformAutoSizeType type)
        {
            PerformAutoResize();
        }

        /// <summary>Sets this column's boolean value in every row of the collection.</summary>
        public void SetHeaderCheckedState(RowsCollection rows, bool isChecked)
        {
            foreach (UltraGridRow row in rows)
            {
                row.Cells[this].Value = isChecked;
            }
        }

        internal void Changed()
        {
            if (Band != null)
            {
                Band.Changed();
            }
        }

        public override string ToString()
        {
            return Key;
        }
    }

    public enum CellDisplayStyle { Default, PlainText }

    public class ColumnEnumerator : IEnumerator<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> columns;
        private int index = -1;

        internal ColumnEnumerator(List<UltraGridColumn> columns)
        {
            this.columns = new List<UltraGridColumn>(columns);
        }

        public UltraGridColumn Current { get { return columns[index]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++index < columns.Count; }
        public void Reset() { index = -1; }
        public void Dispose() { }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly UltraGridBand band;
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public int Count { get { return columns.Count; } }

        public UltraGridColumn this[int index] { get { return columns[index]; } }

        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn c = Find(key);
                if (c == null)
                {
                    throw new ArgumentException("Key not found: " + key, "key");
                }
                return c;
            }
        }

        public bool Exists(string key)
        {
            return Find(key) != null;
        }

        public int IndexOf(UltraGridColumn column)
        {
            return columns.IndexOf(column);
        }

        public int IndexOf(string key)
        {
            return columns.IndexOf(Find(key));
        }

        /// <summary>Adds an unbound column, whose values the rows keep.</summary>
        public UltraGridColumn Add(string key)
        {
            return Add(key, key);
        }

        public UltraGridColumn Add(string key, string caption)
        {
            var c = new UltraGridColumn(band, key, null);
            c.Header.Caption = caption;
            c.Header.VisiblePosition = columns.Count;
            columns.Add(c);
            band.Changed();
            return c;
        }

        /// <summary>Adds the columns the designer made; a data source later binds those whose key is a property.</summary>
        public void AddRange(object[] range)
        {
            foreach (UltraGridColumn c in range.OfType<UltraGridColumn>())
            {
                c.Band = band;
                columns.Add(c);
            }
            band.Changed();
        }

        public void Remove(UltraGridColumn column)
        {
            columns.Remove(column);
            band.Changed();
        }

        public void Remove(string key)
        {
            Remove(Find(key));
        }

        public void ClearUnbound()
        {
            columns.RemoveAll(c => !c.IsBound);
            band.Changed();
        }

        public UltraGridColumn[] All { get { return columns.ToArray(); } }

        internal UltraGridColumn Find(string key)
        {
            return columns.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Makes the bound columns those of the given properties, keeping the settings of the columns already there.</summary>
        internal void Bind(PropertyDescriptorCollection properties)
        {
            var bound = new List<UltraGridColumn>();
            foreach (PropertyDescriptor p in properties)
            {
                UltraGridColumn c = Find(p.Name);
                if (c == null)
                {
                    c = new UltraGridColumn(band, p.Name, p);
                    c.Header.VisiblePosition = bound.Count;
                    if (!string.IsNullOrEmpty(p.DisplayName) && p.DisplayName != p.Name)
                    {
                        c.Header.Caption = p.DisplayName;
                    }
                }
                c.Band = band;
                c.Property = p;
                bound.Add(c);
            }
            List<UltraGridColumn> unbound = columns.Where(c => c.Property == null).ToList();
            columns.Clear();
            columns.AddRange(bound);
            columns.AddRange(unbound);
        }

        public ColumnEnumerator GetEnumerator() { return new ColumnEnumerator(columns); }
        IEnumerator<UltraGridColumn> IEnumerable<UltraGridColumn>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SortedColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly UltraGridBand band;
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

        internal SortedColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public int Count { get { return columns.Count; } }
        public UltraGridColumn this[int index] { get { return columns[index]; } }
        public UltraGridColumn this[string key] { get { return columns.FirstOrDefault(c => c.Key == key); } }

        public void Add(UltraGridColumn column, bool descending)
        {
            Add(column, descending, false);
        }

        public void Add(string key, bool descending)
        {
            Add(band.Columns[key], descending, false);
        }

        public void Add(string key, bool descending, bool groupBy)
        {
            Add(band.Columns[key], descending, groupBy);
        }

        public void Add(UltraGridColumn column, bool descending, bool groupBy)
        {
            column.IsGroupByColumn = groupBy;
            column.SetSortIndicator(descending ? SortIndicator.Descending : SortIndicator.Ascending);
            Keep(column);
            RefreshSort(false);
        }

        public void Remove(UltraGridColumn column)
        {
            column.SetSortIndicator(SortIndicator.None);
            Drop(column);
            RefreshSort(false);
        }

        public void Clear()
        {
            foreach (UltraGridColumn c in columns)
            {
                c.SetSortIndicator(SortIndicator.None);
                c.IsGroupByColumn = false;
            }
            columns.Clear();
            RefreshSort(false);
        }

        /// <summary>Sorts the band's rows again by the sorted columns.</summary>
        public void RefreshSort(bool regroup)
        {
            if (band.Layout != null)
            {
                band.Layout.Grid.SortRows();
            }
        }

        internal void Keep(UltraGridColumn column)
        {
            if (!columns.Contains(column))
            {
                columns.Add(column);
            }
        }

        internal void Drop(UltraGridColumn column)
        {
            columns.Remove(column);
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return columns.GetEnumerator(); }
    }
}
