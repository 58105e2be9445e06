/*
 * Maps a row onto ItemClassComponent, sending the item GUID to column SyncGuid and Price by its
 * own name. ItemID stays unmapped.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "ItemClassComponent")]
    public class Worksheet252Model : WorksheetModelBase
    {
        public int ItemID { get; set; }
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid ItemSyncGuid { get; set; }
        [JobFieldMapping(Field = "Price")]
        public Decimal Price { get; set; }
    }
}
