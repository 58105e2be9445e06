// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.Layout that the suite names.
namespace Infragistics.Win.Layout
{
    public enum AnchorType { Bottom, Left, Right, TopLeft, TopRight }
    public enum FillType { Both, Horizontal }
}
