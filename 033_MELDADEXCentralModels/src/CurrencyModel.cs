namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A currency (the Currency table) with its exchange rate.
    /// </summary>
    public class CurrencyModel : SynchronizableModel
    {
        public string Description { get; set; }
        public int ID { get; set; }
        public string Code { get; set; }
        public double? ExchangeRate { get; set; }
        public int HQID { get; set; }
        public int LocaleID { get; set; }
        public double? ConversionRate { get; set; }
    }
}
