/*
 * Color codes: None is 0 and the plain names are 1 to 8, while the vb-prefixed names repeat the
 * same colors at 9 to 16.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum Colors : int
    {
        None,
        Black,
        Red,
        Yellow,
        Green,
        Blue,
        White,
        Cyan,
        Magenta,
        vbBlack,
        vbRed,
        vbYellow,
        vbGreen,
        vbBlue,
        vbWhite,
        vbCyan,
        vbMagenta
    }
}
