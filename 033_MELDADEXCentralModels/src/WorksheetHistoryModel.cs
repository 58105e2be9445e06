namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A history entry of a worksheet (WorksheetHistory).
    /// </summary>
    public class WorksheetHistoryModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
