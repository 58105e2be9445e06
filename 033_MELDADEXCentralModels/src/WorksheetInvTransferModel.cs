namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An inventory transfer worksheet as the worksheet lists show it: the stores goods move from
    /// and to, and how many items and units move (-1: no rows).
    /// </summary>
    public class WorksheetInvTransferModel : WorksheetModel
    {
        public string SourceStore { get; set; }
        public string DestinationStore { get; set; }
        public int Items { get; set; }
        public int Quantity { get; set; }
    }
}
