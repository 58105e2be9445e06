/*
 * Holds a purchase invoice's general-ledger account row as a synchronizable record: its store and
 * department, the account's type code, number and description, and a textual Type.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A general-ledger account row of a purchase invoice.
    /// </summary>
    public class Invoice_GLAccountModel : SynchronizableModel
    {
        public int ID { get; set; }
        public bool IsDeleted { get; set; }
        public int StoreID { get; set; }
        public string Type { get; set; }
        public int AccountType { get; set; }
        public int DepartmentID { get; set; }
        public string AccountNo { get; set; }
        public string Description { get; set; }
    }
}
