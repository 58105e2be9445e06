namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that downloads an item to the stores.
    /// </summary>
    public class WorksheetDownloadItemModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int WorksheetID { get; set; }
        public string Description { get; set; }
        public int ItemID { get; set; }
        public string ItemLookupCode { get; set; }
        public bool StoreAvailability { get; set; }
    }
}
