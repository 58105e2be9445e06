/*
 * Maps an item's TaxID onto Item, keyed by the item GUID as SyncGuid.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "Item")]
    public class Worksheet320Model : WorksheetModelBase
    {
        public int ItemID { get; set; }
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid ItemSyncGuid { get; set; }
        
        /// <summary>
        /// Not mapped, so it never reaches the job.
        /// </summary>
        public Guid TaxSyncGuid { get; set;}
        [JobFieldMapping]
        public int TaxID { get; set; }
    }
}
