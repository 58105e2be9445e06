// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinToolbars that the suite names.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Bottom, Left, Right, Top }
    public enum FileMenuStyle { ApplicationMenu, Default }
    public enum RibbonToolSize { Normal, ImageOnly, Large, Medium }
    public enum ToolDisplayStyle { ImageAndText, ImageOnly, ImageOnlyOnRibbon, ImageOnlyOnToolbars, TextAndImage, TextOnlyAlways, TextOnlyInMenus }
    public enum ToolbarStyle { Office2007, Office2010, Office2013, RibbonAndMenus, ScenicRibbon, VisualStudio2010 }
}
