namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// How far the goods of a purchase or transfer order have arrived.
    /// </summary>
    public enum POAndTransferOrderDeliveryStatus
    {
        New = 0,
        Incoming = 1,
        PartialReceived = 2,
        Received = 3,
    }
}
