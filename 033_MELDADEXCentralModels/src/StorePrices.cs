namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's prices in one store.
    /// </summary>
    public class StorePrices
    {
    }
}
