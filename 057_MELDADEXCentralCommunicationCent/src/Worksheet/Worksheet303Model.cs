/*
 * Maps a row onto SupplierList, with the GUID written as column SyncGuid. Every attribute names
 * its column explicitly.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "SupplierList")]
    public class Worksheet303Model : WorksheetModelBase
    {
        [JobFieldMapping(Field ="SyncGuid")]
        public Guid SupplierListSyncGuid { get; set; }
        [JobFieldMapping(Field = "MinimumOrder")]
        public double MinimumOrder { get; set; }
        [JobFieldMapping(Field = "Cost")]
        public decimal Cost { get; set; }
        [JobFieldMapping(Field = "ReorderNumber")]
        public string ReorderNumber { get; set; }
        [JobFieldMapping(Field = "MasterPackQuantity")]
        public int MasterPackQuantity { get; set; }
        /// <summary>
        /// Has no attribute, so it is not written to SupplierList.
        /// </summary>
        public int TaxRate { get; set; }
        [JobFieldMapping(Field = "ItemID")]
        public int ItemID { get; set; }
        [JobFieldMapping(Field = "SupplierID")]
        public int SupplierID { get; set; }
    }
}
