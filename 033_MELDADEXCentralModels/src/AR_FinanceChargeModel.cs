/*
 * Holds one finance charge: ID, code, name, inactive flag, minimum charge, annual interest rate
 * and the ApplyToFinCharge switch, with no logic of its own.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An accounts receivable finance charge.
    /// </summary>
    public class AR_FinanceChargeModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Inactive { get; set; }
        public bool ApplyToFinCharge { get; set; }
        public decimal MinimumCharge { get; set; }
        public decimal AnnualInterestRate { get; set; }
    }
}
