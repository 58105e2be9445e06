namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// Where a purchase or transfer order stands in its approval.
    /// </summary>
    public enum POAndTransferOrderStatus
    {
        New = 0,
        Approved = 1,
    }
}
