namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// The kind of order a store writes for an order document of PurchaseOrderType, numbered
    /// alike: POD for a purchase order, TFR for a return, TransferOut.
    /// </summary>
    public enum OrderType
    {
        POD = 0,
        TFR = 1,
        TransferOut = 3,
    }
}
