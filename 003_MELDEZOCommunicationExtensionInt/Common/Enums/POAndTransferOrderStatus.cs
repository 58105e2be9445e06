namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Enums
{
    /// <summary>
    /// PurchaseOrder.Status: new, sent to the supplier or the other store, or completed.
    /// </summary>
    public enum POAndTransferOrderStatus
    {
        New = 0,
        Sent = 1,
        Completed = 2
    }
}
