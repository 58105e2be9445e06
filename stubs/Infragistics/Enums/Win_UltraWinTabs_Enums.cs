// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinTabs that the suite names.
namespace Infragistics.Win.UltraWinTabs
{
    public enum TabLayoutStyle { Balanced, MultiRowIndented, MultiRowSizeToFit, MultiRowTabs, MultiRowTabsPerRow, SingleRowFixedSize }
    public enum TabOrientation { TopLeft }
}
