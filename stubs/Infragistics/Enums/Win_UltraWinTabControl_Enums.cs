// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinTabControl that the suite names.
namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Flat, Office2007Ribbon, Office2010, Office2010InsetTab, Office2010Ribbon, VisualStudio2005, VisualStudio2005Toolbox, Wizard }
}
