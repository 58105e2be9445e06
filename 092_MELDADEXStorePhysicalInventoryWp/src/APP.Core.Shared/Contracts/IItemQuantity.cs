namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// An item's quantity on hand, as told to the other programs when it is saved.
    /// </summary>
    public interface IItemQuantity
    {
        int ItemId { get; set; }

        double Quantity { get; set; }
    }
}
