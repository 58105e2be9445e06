// Stand-in for the Infragistics WinForms controls: the grid's layout (bands, columns, overrides,
// value lists). The settings that change what the grid does (hidden columns, captions, widths,
// formats, activation, sorting, selection, row selectors) reach the System.Windows.Forms
// DataGridView that shows the grid; the ones that only style it are plain properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public enum ViewStyle { MultiBand, SingleBand, Office2007 }

    public class UltraGridLayout
    {
        internal UltraGridLayout(UltraGridBase grid)
        {
            Grid = grid;
            Bands = new BandsCollection(this);
            Override = new UltraGridOverride(this);
        }

        public UltraGridBase Grid { get; }
        public BandsCollection Bands { get; }
        public UltraGridOverride Override { get; }
        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public AppearanceBase Appearance { get; set; } = new Appearance();
        public ViewStyle ViewStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public TabNavigation TabNavigation { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public bool UseFixedHeaders { get; set; }
        public DefaultableBoolean ColumnChooserEnabled { get; set; }
        public System.Drawing.Color DefaultSelectedBackColor { get; set; }
        public System.Drawing.Color DefaultSelectedForeColor { get; set; }

        public AutoFitStyle AutoFitStyle
        {
            get { return autoFitStyle; }
            set { autoFitStyle = value; Changed(); }
        }
        private AutoFitStyle autoFitStyle;

        public Scrollbars Scrollbars
        {
            get { return scrollbars; }
            set { scrollbars = value; Changed(); }
        }
        private Scrollbars scrollbars;

        public RowsCollection Rows { get { return Grid.Rows; } }

        public UIElement UIElement { get { return Grid.GetUIElement(); } }

        /// <summary>The designer's copy of the bands; the bands it holds come into the layout.</summary>
        public BandsSerializer BandsSerializer { get { return new BandsSerializer(this); } }

        /// <summary>Puts the layout's own settings back to their defaults; the bands and columns stay.</summary>
        public void Reset()
        {
            ViewStyle = default(ViewStyle);
            ViewStyleBand = default(ViewStyleBand);
            autoFitStyle = default(AutoFitStyle);
            scrollbars = default(Scrollbars);
            Changed();
        }

        public void ClearGroupByColumns()
        {
            foreach (UltraGridBand band in Bands)
            {
                foreach (UltraGridColumn c in band.Columns)
                {
                    c.IsGroupByColumn = false;
                }
            }
        }

        public void RefreshFilters()
        {
            Grid.RefreshView();
        }

        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType type)
        {
            // Both arguments are ignored and the whole view is resized, unlike Infragistics, where
            // they decide whether hidden columns are sized and which rows are measured.
            Grid.AutoResizeView();
        }

        internal void Changed()
        {
            Grid.LayoutChanged();
        }
    }

    public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }

    public class BandsSerializer
    {
        private readonly UltraGridLayout layout;

        internal BandsSerializer(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        public void Add(UltraGridBand band)
        {
            layout.Bands.Take(band);
        }
    }

    public class GroupByBox
    {
        public AppearanceBase Appearance { get; set; } = new Appearance();
        public AppearanceBase BandLabelAppearance { get; set; } = new Appearance();
        public AppearanceBase PromptAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
        public string Prompt { get; set; }
    }

    public class ValueListsCollection : IEnumerable<ValueList>
    {
        private readonly List<ValueList> lists = new List<ValueList>();

        public int Count { get { return lists.Count; } }
        public ValueList this[int index] { get { return lists[index]; } }
        public ValueList this[string key] { get { return lists.FirstOrDefault(l => l.Key == key); } }

        public ValueList Add(string key)
        {
            var list = new ValueList { Key = key };
            lists.Add(list);
            return list;
        }

        public ValueList Add(ValueList list)
        {
            lists.Add(list);
            return list;
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public void Remove(ValueList list)
        {
            lists.Remove(list);
        }

        public void Clear()
        {
            lists.Clear();
        }

        public IEnumerator<ValueList> GetEnumerator() { return lists.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return lists.GetEnumerator(); }
    }

    /// <summary>The settings a layout or a band gives all its rows, cells and headers.</summary>
    public class UltraGridOverride
    {
        private readonly UltraGridLayout layout;
        private DefaultableBoolean allowUpdate;
        private DefaultableBoolean rowSelectors;
        private CellClickAction cellClickAction;
        private SelectType selectTypeRow;
        private AllowAddNew allowAddNew;
        private DefaultableBoolean allowDelete;

        internal UltraGridOverride(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        public DefaultableBoolean AllowUpdate { get { return allowUpdate; } set { allowUpdate = value; Changed(); } }
        public DefaultableBoolean AllowDelete { get { return allowDelete; } set { allowDelete = value; Changed(); } }
        public AllowAddNew AllowAddNew { get { return allowAddNew; } set { allowAddNew = value; Changed(); } }
        public DefaultableBoolean RowSelectors { get { return rowSelectors; } set { rowSelectors = value; Changed(); } }
        public CellClickAction CellClickAction { get { return cellClickAction; } set { cellClickAction = value; Changed(); } }
        public SelectType SelectTypeRow { get { return selectTypeRow; } set { selectTypeRow = value; Changed(); } }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public AppearanceBase RowAppearance { get; set; } = new Appearance();
        public AppearanceBase CardAreaAppearance { get; set; } = new Appearance();
        public AppearanceBase HeaderAppearance { get; set; } = new Appearance();
        public AppearanceBase ActiveRowAppearance { get; set; } = new Appearance();
        public AppearanceBase ActiveCellAppearance { get; set; } = new Appearance();
        public AppearanceBase TemplateAddRowAppearance { get; set; } = new Appearance();
        public AppearanceBase AddRowAppearance { get; set; } = new Appearance();
        public AppearanceBase CellAppearance { get; set; } = new Appearance();
        public AppearanceBase GroupByRowAppearance { get; set; } = new Appearance();
        public AppearanceBase SelectedRowAppearance { get; set; } = new Appearance();
        public AppearanceBase RowSelectorAppearance { get; set; } = new Appearance();
        public int CellPadding { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public DefaultableBoolean WrapHeaderText { get; set; }
        public RowSizing RowSizing { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public FilterUIType FilterUIType { get; set; }
        public FilterOperandStyle FilterOperandStyle { get; set; }
        public FilterClearButtonLocation FilterClearButtonLocation { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public HeaderStyle RowSelectorStyle { get; set; }
        public int DefaultRowHeight { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public FixedRowIndicator FixedRowIndicator { get; set; }
        public GroupBySummaryDisplayStyle GroupBySummaryDisplayStyle { get; set; }
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
        public AppearanceBase ReadOnlyCellAppearance { get; set; } = new Appearance();
        public InvalidValueBehavior InvalidValueBehavior { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public SupportDataErrorInfo SupportDataErrorInfo { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public TipStyle TipStyleCell { get; set; }
        public int RowSelectorWidth { get; set; }
        public FixedRowStyle FixedRowStyle { get; set; }
        public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public DefaultableBoolean ActiveAppearancesEnabled { get; set; }

        public void ResetRowSelectorWidth()
        {
            RowSelectorWidth = 0;
        }

        private void Changed()
        {
            if (layout != null)
            {
                layout.Changed();
            }
        }
    }

    public enum FixedRowIndicator { Default, None, Button }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        private readonly UltraGridLayout layout;
        private readonly List<UltraGridBand> bands = new List<UltraGridBand>();

        internal BandsCollection(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        public int Count { get { return bands.Count; } }

        /// <summary>Band 0 always exists, even before the grid has a data source.</summary>
        public UltraGridBand this[int index]
        {
            get
            {
                while (bands.Count <= index && index == 0)
                {
                    bands.Add(new UltraGridBand(layout, string.Empty, 0));
                }
                return bands[index];
            }
        }

        public UltraGridBand this[string key]
        {
            get { return bands.FirstOrDefault(b => b.Key == key); }
        }

        internal void Take(UltraGridBand band)
        {
            UltraGridBand existing = bands.FirstOrDefault(b => b.Key == band.Key || (string.IsNullOrEmpty(band.Key) && b.Index == 0));
            band.Layout = layout;
            if (existing != null)
            {
                bands[bands.IndexOf(existing)] = band;
            }
            else
            {
                bands.Add(band);
            }
        }

        internal UltraGridBand GetOrAdd(string key, int index)
        {
            if (bands.Count > index)
            {
                bands[index].Key = key;
                return bands[index];
            }
            var band = new UltraGridBand(layout, key, index);
            bands.Add(band);
            return band;
        }

        internal void Trim(int count)
        {
            while (bands.Count > count)
            {
                bands.RemoveAt(bands.Count - 1);
            }
        }

        public IEnumerator<UltraGridBand> GetEnumerator() { return bands.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return bands.GetEnumerator(); }
    }

    public class UltraGridBand
    {
        public UltraGridBand(string key, int index)
            : this(null, key, index)
        {
        }

        internal UltraGridBand(UltraGridLayout layout, string key, int index)
        {
            Layout = layout;
            Key = key;
            Index = index;
            Columns = new ColumnsCollection(this);
            SortedColumns = new SortedColumnsCollection(this);
            Override = new UltraGridOverride(layout);
        }

        public UltraGridLayout Layout { get; internal set; }
        public string Key { get; internal set; }
        public int Index { get; }
        public ColumnsCollection Columns { get; }
        public SortedColumnsCollection SortedColumns { get; }
        public UltraGridOverride Override { get; }
        public bool ColHeadersVisible { get; set; } = true;
        public bool HeaderVisible { get; set; }
        public bool Hidden { get; set; }
        public SummarySettingsCollection Summaries { get; } = new SummarySettingsCollection();
        public AppearanceBase SummaryFooterCaptionAppearance { get; set; } = new Appearance();
        public bool SummaryFooterCaptionVisible { get; set; }
        public string SummaryFooterCaption { get; set; }
        public int MaxRows { get; set; }

        public void ClearGroupByColumns()
        {
            foreach (UltraGridColumn c in Columns)
            {
                c.IsGroupByColumn = false;
            }
        }

        public void UnfixAllHeaders()
        {
            foreach (UltraGridColumn c in Columns)
            {
                c.Header.Fixed = false;
            }
        }

        /// <summary>The rows of this band: the grid's rows for band 0, the child rows under them for the others.</summary>
        public IEnumerable<UltraGridRow> GetRowEnumerator(GridRowType rowType)
        {
            // The rowType argument is ignored, unlike Infragistics, where GroupByRow asks for the
            // band's group-by rows instead of its data rows.
            if (Layout == null)
            {
                return Enumerable.Empty<UltraGridRow>();
            }
            return Layout.Grid.Rows.AllRows().Where(r => r.Band == this).ToList();
        }

        internal void Changed()
        {
            if (Layout != null)
            {
                Layout.Changed();
            }
        }
    }

    public enum GridRowType { DataRow, GroupByRow }

    public class SummarySettingsCollection : IEnumerable<SummarySettings>
    {
        private readonly List<SummarySettings> summaries = new List<SummarySettings>();

        public int Count { get { return summaries.Count; } }

        public SummarySettings Add(SummaryType type, UltraGridColumn column)
        {
            var s = new SummarySettings { SummaryType = type, SourceColumn = column };
            summaries.Add(s);
            return s;
        }

        public SummarySettings Add(string key, SummaryType type, UltraGridColumn column)
        {
            SummarySettings s = Add(type, column);
            s.Key = key;
            return s;
        }

        public void Clear()
        {
            summaries.Clear();
        }

        public IEnumerator<SummarySettings> GetEnumerator() { return summaries.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return summaries.GetEnumerator(); }
    }

    public class SummarySettings
    {
        public string Key { get; set; }
        public SummaryType SummaryType { get; set; }
        public UltraGridColumn SourceColumn { get; set; }
        public string DisplayFormat { get; set; }
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
        public AppearanceBase Appearance { get; set; } = new Appearance();
    }
}
