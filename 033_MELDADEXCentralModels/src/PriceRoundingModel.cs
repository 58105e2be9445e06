namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A price rounding rule.
    /// </summary>
    public class PriceRoundingModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
