namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The document type an order report prints: a purchase order, or a transfer out of a store
    /// (numbered as PurchaseOrderType).
    /// </summary>
    public enum ReceiveDocTypes
    {
        PURCHASE_ORDER = (int)PurchaseOrderType.Purchase,
        TRANSFER = (int)PurchaseOrderType.TransferOut,
    }
}
