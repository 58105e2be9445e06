namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A general-ledger account row of a purchase invoice.
    /// </summary>
    public class Invoice_GLAccountModel : SynchronizableModel
    {
        public int ID { get; set; }
        public bool IsDeleted { get; set; }
    }
}
