namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A number series (RR_NumberSeries) for document numbers.
    /// </summary>
    public class NumberSeriesModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
