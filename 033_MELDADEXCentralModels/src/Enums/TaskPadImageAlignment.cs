/*
 * Image placements: nine grid positions numbered 0 to 8, then four positions relative to the
 * caption numbered 9 to 12.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum TaskPadImageAlignment
    {
        LeftTop,
        LeftMiddle,
        LeftBottom,
        RightTop,
        RightMiddle,
        RightBottom,
        CenterTop,
        CenterMiddle,
        CenterBottom,
        LeftOfCaption,
        RigthOfCaption,
        TopOfCaption,
        BottomOfCaption
    }
}
