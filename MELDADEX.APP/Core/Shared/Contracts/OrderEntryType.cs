namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// The kind of an order entry: an item, a charge, or freight.
    /// </summary>
    public enum OrderEntryType
    {
        Item = 0,
        Charge = 1,
        Freight = 2,
    }
}
