/*
 * Maps a worksheet row onto the POA_Supplier table. The supplier GUID goes to column SyncGuid, and
 * TaxGroupID and MinOrderValue keep their own names.
 */
using MELDADEX.Central.Communication.Central.Worksheet;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "POA_Supplier")]
    public class Worksheet200Model : WorksheetModelBase
    {
        [JobFieldMapping(Field ="SyncGuid")]
        public Guid POA_SupplierSyncGuid { get; set; }
        [JobFieldMapping]
        public int TaxGroupID { get; set; }
        [JobFieldMapping]
        public decimal MinOrderValue { get; set; }
    }
}
