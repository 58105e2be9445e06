/*
 * Pairs a table name and field name with a credit and a debit account number held as text, along
 * with HQID, StoreID, DetailID, a description and a DisplayPosition.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A general-ledger account row of a batch (POA_GLAccount).
    /// </summary>
    public class Batch_GLAccountModel : SynchronizableModel
    {
        public int HQID { get; set; }
        public string Description { get; set; }
        public int DetailID { get; set; }
        public int DisplayPosition { get; set; }
        public string FieldName { get; set; }
        public int StoreID { get; set; }
        public string TableName { get; set; }
        public string CreditAccount { get; set; }
        public string DebitAccount { get; set; }
    }
}
