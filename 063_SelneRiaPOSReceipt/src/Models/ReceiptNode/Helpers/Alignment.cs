namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum Alignment
    {
        /// <summary>
        /// Left is 0, so an unset Alignment field means left.
        /// </summary>
        Left = 0,

        Center = 1,

        Right = 2

    }
}
