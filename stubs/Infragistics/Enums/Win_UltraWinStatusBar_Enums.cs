// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinStatusBar that the suite names.
namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Automatic, Fixed, Spring }
    public enum PanelStyle { Text, Date, Time }
}
