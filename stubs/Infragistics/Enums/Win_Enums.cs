// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win that the suite names.
namespace Infragistics.Win
{
    public enum EditAsType { Default, Currency, Double }
    public enum Alpha { Default, Transparent }
    public enum AutoCompleteMode { None, Append, Suggest, SuggestAppend }
    public enum ButtonDisplayStyle { Always, Never, OnCellActivate, OnMouseEnter, WhenNeeded }
    public enum DefaultableBoolean { Default, False, True }
    public enum DropDownListAlignment { Left }
    public enum DropDownStyle { DropDown, DropDownList }
    public enum EmbeddableElementDisplayStyle { Office2007, WindowsVista }
    public enum GradientAlignment { Element, Row }
    public enum GradientStyle { BackwardDiagonal, Elliptical, ForwardDiagonal, GlassTop50, Horizontal, Vertical, VerticalBottomTop, VerticalBump }
    /// <summary>
    /// Infragistics also gives HAlign and VAlign a Default member, which this stub leaves out.
    /// </summary>
    public enum HAlign { Center, Left, Right }
    public enum VAlign { Middle, Top, Bottom }
    public enum HeaderStyle { Standard, WindowsXPCommand, XPThemed }
    public enum TextTrimming { EllipsisCharacter, EllipsisWord }
    public enum UIElementBorderStyle { Default, Dashed, Dotted, Inset, InsetSoft, None, Raised, RaisedSoft, Solid, SolidAutoErase }
    public enum UIElementButtonStyle { Default, Automatic, ButtonSoft, Office2003Button, Office2003ToolbarButton, Office2007RibbonButton, Office2010BackstageButton, Office2010Button, Office2010ButtonSeriesForward, Office2013, Office2013Button, VisualStudio2005Button, WindowsVista, WindowsVistaButton }
    public enum ValueListDisplayStyle { DataValue, DisplayText }
    public enum ValueListSortStyle { None, Ascending }
    public enum ImageBackgroundStyle { Default }
    public enum DrawPhase { None, BeforeDrawFocus, BeforeDrawImage }
}
