// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinGrid that the suite names.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, Disabled, NoEdit }
    public enum AllowAddNew { Default, FixedAddRowOnTop, No, Yes }
    public enum AllowColMoving { NotAllowed }
    public enum AllowColSizing { Free, Synchronized }
    public enum AllowColSwapping { NotAllowed }
    public enum AllowMultiCellOperation { Copy, CopyWithHeaders, None, Redo, Undo }
    public enum AutoFitStyle { None, ExtendLastColumn, ResizeAllColumns }
    public enum CellClickAction { Default, CellSelect, Edit, EditAndSelectText, RowSelect }
    public enum ColumnAutoSizeMode { AllRowsInBand }
    public enum SupportDataErrorInfo { Default, None, RowsOnly, CellsOnly, RowsAndCells }
    public enum ColumnStyle { Default, Button, CheckBox, Currency, Date, DateTime, Double, DropDownList, DropDownValidate, EditButton, Integer, IntegerNonNegative, IntegerWithSpin, RichText, TriStateCheckBox }
    public enum ExcludeFromColumnChooser { False, True }
    public enum FilterClearButtonLocation { Cell, Row, RowAndCell }
    public enum FilterOperandStyle { Combo, Disabled, DropDownList, DynamicDropDown, FilterUIProvider, SortedList, UseColumnEditor }
    public enum FilterUIType { FilterRow }
    public enum HeaderCheckBoxVisibility { Always, AlwaysVisible, WhenUsingCheckEditor }
    public enum HeaderClickAction { Default, ExternalSortMulti, ExternalSortSingle, Select, SortMulti, SortSingle }
    public enum InvalidValueBehavior { RevertValueAndRetainFocus }
    public enum Nullable { Null, Disallow, EmptyString, GetUnderlyingType, Nothing }
    public enum RowConnectorStyle { None }
    public enum RowSizing { AutoFree, Fixed, Free }
    public enum RowUpdateCancelAction { RetainDataAndActivation }
    public enum ScrollBounds { ScrollToFill, ScrollToLastItem }
    public enum ScrollStyle { Immediate }
    public enum Scrollbars { Both, None, Vertical }
    public enum SelectType { Default, Extended, None, Single }
    public enum ShowExpansionIndicator { Never }
    public enum TabNavigation { NextCell, NextControl }
    public enum UltraComboStyle { DropDownList }
    public enum UltraGridAction { AboveCell, BelowCell, CommitRow, CommitRowCellListRecordUpdate, EnterEditMode, ExitEditMode, FirstRowInBand, LastRowInBand, NextCellByTab, NextElement, NextRow, PageDownCell, PageUpCell, PrevCellByTab, PrevRow, Update }
    public enum UpdateMode { OnRowChangeOrLostFocus, OnCellChangeOrLostFocus, OnRowChange, OnUpdate }
    public enum ViewStyleBand { Vertical, Basic, Horizontal, OutlookGroupBy }
    public enum SortIndicator { None, Ascending, Descending }
    public enum TipStyle { Hide }
    public enum SummaryType { Average, Count, Maximum, Minimum, Sum }
    public enum FixedRowStyle { Bottom }
    public enum FixedHeaderIndicator { Button, None }
    [System.Flags]
    public enum SummaryDisplayAreas { BottomFixed = 0, GroupByRowsFooter = 1, InGroupByRows = 2, None = 4, TopFixed = 8 }
    public enum GroupBySummaryDisplayStyle { SummaryCells }
    public enum AllowRowSummaries { False, SingleSummaryBasedOnDataType, True }
}
