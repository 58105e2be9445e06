namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that changes an item's supplier ordering information.
    /// </summary>
    public class WorkSheet_SupplierUpdate : SynchronizableModel
    {
        public int ID { get; set; }
        public int SupplierID { get; set; }
        public int WorksheetID { get; set; }
    }
}
