using System;

namespace MELDADEX.AR.AddIn
{
    /// <summary>
    /// An account's state after a posting: its number and name, billing account, balance, balance
    /// due, credit limit and the credit still available.
    /// </summary>
    [Serializable]
    public class recAccountState
    {
        public int ID { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string Account { get; set; }
        public decimal Balance { get; set; }
        public decimal BalanceDue { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal AvailableCredit { get; set; }
        public string Currency { get; set; }
    }
}
