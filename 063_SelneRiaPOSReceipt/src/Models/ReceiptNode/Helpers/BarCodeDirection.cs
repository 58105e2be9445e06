namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum BarCodeDirection
    {
        /// <summary>
        /// msDLeftToRight is 0, the value of an unset field. All numbers are explicit.
        /// </summary>
        msDLeftToRight = 0,

        msDRightToLeft = 1,

        msDTopToBottom = 2,

        msDBottomToTop = 3

    }
}
