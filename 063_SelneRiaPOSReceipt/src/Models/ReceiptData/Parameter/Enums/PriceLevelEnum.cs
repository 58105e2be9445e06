namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums
{
    /// <summary>
    /// Price Level.
    /// </summary>

    public enum PriceLevelEnum
    {
        /// <summary>
        /// Default is 0, and levels A to C are 1 to 3. Numbers are explicit.
        /// </summary>
        PricelevelDefault = 0,
        PriceLevelA = 1,
        PriceLevelB = 2,
        PriceLevelC = 3,
    }
}
