namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// Where a report column's text stands in its cell: horizontal part, then vertical part.
    /// </summary>
    public enum ColumnAlignment
    {
        flexAlignGeneral,
        flexAlignLeftTop,
        flexAlignLeftCenter,
        flexAlignLeftBottom,
        flexAlignCenterTop,
        flexAlignCenterCenter,
        flexAlignCenterBottom,
        flexAlignRightTop,
        flexAlignRightCenter,
        flexAlignRightBottom
    }
}
