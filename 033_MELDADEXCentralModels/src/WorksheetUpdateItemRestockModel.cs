namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that changes an item's restocking levels.
    /// </summary>
    public class WorksheetUpdateItemRestockModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int WorksheetID { get; set; }
    }
}
