/*
 * Four barcode orientations, numbered 0 to 3 in declared order.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum BarCodeDirection : int
    {
        msDLeftToRight,
        msDRightToLeft,
        msDTopToBottom,
        msDBottomToTop
    }
}
