/*
 * Maps an item's sales-block reason, date range, type, schedule and last-updated onto Item, with
 * the item GUID written as SyncGuid.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "Item")]
    public class Worksheet321Model : WorksheetModelBase
    {
        public int ItemID { get; set; }
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid ItemSyncGuid { get; set; }
        [JobFieldMapping]
        public string BlockSalesReason { get; set; }
        [JobFieldMapping]
        public DateTime? BlockSalesAfterDate { get; set; }
        [JobFieldMapping]
        public DateTime? BlockSalesBeforeDate { get; set; }
        /// <summary>
        /// Typed as the BlockSalesType enum rather than the int used by Worksheet261Model.
        /// </summary>
        [JobFieldMapping]
        public BlockSalesType BlockSalesType { get; set; }
        [JobFieldMapping]
        public int BlockSalesScheduleID { get; set; }
        [JobFieldMapping]
        public DateTime LastUpdated { get; set; }
    }
}
