namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's sale prices in one store.
    /// </summary>
    public class StoreSalePrices
    {
    }
}
