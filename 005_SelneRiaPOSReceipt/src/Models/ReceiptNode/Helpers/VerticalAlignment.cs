/*
 * Vertical alignment choices, numbered Top 0, Middle 1 and Bottom 2.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum VerticalAlignment : int
    {
        Top,
        Middle,
        Bottom
    }
}
