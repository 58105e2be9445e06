namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A currency (the Currency table) with its exchange rate.
    /// </summary>
    public class CurrencyModel : SynchronizableModel
    {
    }
}
