namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// The kind of an order document (PurchaseOrder.POType): 0 a purchase order, 1 a return,
    /// 2 a transfer (in), 3 a transfer out; 4 and 5 the receiving and transfer-order documents.
    /// </summary>
    public enum PurchaseOrderType
    {
        ORDER = 0,
        Return = 1,
        Transfer = 2,
        TransferOut = 3,
        RECEIVING = 4,
        TransferOrder = 5,
    }
}
