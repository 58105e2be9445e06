namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that downloads an item to the stores.
    /// </summary>
    public class WorksheetDownloadItemModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int WorksheetID { get; set; }
    }
}
