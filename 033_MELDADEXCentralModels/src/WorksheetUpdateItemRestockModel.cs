/*
 * Carries one worksheet entry for a single item, named by ItemID and ItemLookupCode: its reorder
 * point and restock level before the change (the Old pair) and after it, plus a store availability
 * flag.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that changes an item's restocking levels.
    /// </summary>
    public class WorksheetUpdateItemRestockModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int WorksheetID { get; set; }
        public string Description { get; set; }
        public int ItemID { get; set; }
        public string ItemLookupCode { get; set; }
        public double OldReorderPoint { get; set; }
        public double OldRestockLevel { get; set; }
        public double ReorderPoint { get; set; }
        public double RestockLevel { get; set; }
        public bool StoreAvailability { get; set; }
    }
}
