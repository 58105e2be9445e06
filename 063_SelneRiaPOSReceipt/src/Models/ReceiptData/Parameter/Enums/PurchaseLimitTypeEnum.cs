namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums
{
    public enum PurchaseLimitTypeEnum
    {
        /// <summary>
        /// Explicit numbers 0 to 3. LimitTypeNone is 0, the value of an unset field.
        /// </summary>
        LimitTypeNone = 0,
        LimitTypePurchases = 1,
        LimitTypeUnits = 2,
        LimitTypePoints = 3,
    }
}
