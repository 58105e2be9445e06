namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A currency (the Currency table) with its exchange rate.
    /// </summary>
    public class CurrencyModel : SynchronizableModel
    {
        public string Description { get; set; }
        public int ID { get; set; }
    }
}
