/*
 * Places a task pad image at one of nine fixed spots or beside its caption; values run 0 to 12 in
 * declared order.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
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
