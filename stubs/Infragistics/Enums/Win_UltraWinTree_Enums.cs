// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinTree that the suite names.
namespace Infragistics.Win.UltraWinTree
{
    public enum NodeStyle { Default, CheckBox }
    public enum UltraTreeDisplayStyle { WindowsXPCommand }
}
