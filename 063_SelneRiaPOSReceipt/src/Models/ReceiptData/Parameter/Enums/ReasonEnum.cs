namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums
{
    /// <summary>
    /// Reason codes that can be used within transactions.
    /// </summary>

    public enum ReasonEnum
    {
        /// <summary>
        /// Explicit numbers 0 to 8. reasoncodeNone is 0, the value of an unset field. Reordering
        /// keeps the numbers, while editing them changes any converted integer.
        /// </summary>
        reasoncodeNone = 0,
        reasoncodeReturnToMain = 1,
        reasoncodeReturnToOffline = 2,
        reasoncodeInventoryMainManualAdjust = 3,
        reasoncodeInventoryTransferMainToOffLineManual = 4,
        reasoncodeCustomerDiscount = 5,
        reasoncodeNoSale = 6,
        reasoncodeTaxChange = 7,
        reasoncodeAccountAdjustment = 8,
    }
}
