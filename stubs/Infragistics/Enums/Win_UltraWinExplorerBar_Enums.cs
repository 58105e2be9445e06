// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinExplorerBar that the suite names.
namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum GroupStyle { ControlContainer, LightTreeViewCompatible, ListView, SmallImagesWithText }
    public enum ItemStyle { Default, Header, Separator, Bar, Group }
    public enum UltraExplorerBarStyle { OutlookNavigationPane, Toolbox }
    public enum UltraExplorerBarViewStyle { ExplorerBar, Office2003, Office2007, OutlookXP }
}
