namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums
{
    /// <summary>
    /// Numbers are explicit, so stored values keep their meaning if entries move.
    /// </summary>
    public enum PurchaseLimitTypeEnum : int
    {
        LimitTypeNone = 0,   // Doesnt need to be meaningful since there is no limit for this type
        LimitTypePurchases = 1,
        LimitTypeUnits = 2,
        LimitTypePoints = 3
    }
}
