/*
 * Maps an item's QuantityDiscountID onto Item, with the item GUID written as SyncGuid.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "Item")]
    public class Worksheet322Model : WorksheetModelBase
    {
        public int ItemID { get; set; }
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid ItemSyncGuid { get; set; }
        [JobFieldMapping]
        public int QuantityDiscountID { get; set; }
    }
}
