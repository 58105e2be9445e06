// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinListView that the suite names.
namespace Infragistics.Win.UltraWinListView
{
    public enum CheckBoxStyle { None, CheckBox }
    public enum SelectionType { Single }
    public enum UltraListViewStyle { Details, List, SingleColumn }
}
