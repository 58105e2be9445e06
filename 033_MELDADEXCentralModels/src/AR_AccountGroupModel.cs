/*
 * Holds one accounts receivable group's settings as plain values: credit limit, finance charge,
 * manager, payment terms, statement type and application method, keyed by ID and Code.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An accounts receivable account group.
    /// </summary>
    public class AR_AccountGroupModel : SynchronizableModel
    {
        public int ApplicationMethod { get; set; }
        public decimal CreditLimit { get; set; }
        public int FinChargeID { get; set; }
        public int ManagerID { get; set; }
        public int PayTermsID { get; set; }
        public int StatementType { get; set; }
        public string Code { get; set; }
        public int ID { get; set; }
    }
}
