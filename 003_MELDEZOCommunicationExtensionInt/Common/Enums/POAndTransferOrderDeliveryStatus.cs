namespace MELDEZO.Communication.Extension.InterStoreTransfer.Common.Enums
{
    /// <summary>
    /// POD_Order.DelStatus: nothing delivered, part of it, or all of it.
    /// </summary>
    public enum POAndTransferOrderDeliveryStatus
    {
        New = 0,
        PartiallyFulfilled = 1,
        Fulfilled = 2
    }
}
