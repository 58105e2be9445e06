/*
 * Maps reorder point, restock level and last-updated onto Item, with the item GUID as column
 * SyncGuid.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "Item")]
    public class Worksheet308Model : WorksheetModelBase
    {
        public int ItemID { get; set; }
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid ItemSyncGuid { get; set; }
        [JobFieldMapping]
        public double ReorderPoint { get; set; }
        [JobFieldMapping]
        public double RestockLevel { get; set; }
        [JobFieldMapping]
        public DateTime LastUpdated { get; set; }
    }
}
