namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A number series (RR_NumberSeries) for document numbers.
    /// </summary>
    public class NumberSeriesModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Inactive { get; set; }
        public string Prefix { get; set; }
        public int NoOfDigit { get; set; }
        public int LastUsed { get; set; }
    }
}
