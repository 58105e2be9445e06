namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Enums
{
    /// <summary>
    /// PurchaseOrder.POType: a purchase order, a return, or either side of a transfer.
    /// </summary>
    public enum PurchaseOrderType
    {
        Purchase = 0,
        Return = 1,
        TransferIn = 2,
        TransferOut = 3
    }
}
