namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// An AR account as the account lookup lists it.
    /// </summary>
    public class borAccountList
    {
        public int ID { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string Company { get; set; }
        public string PhoneNumber { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal Balance { get; set; }
    }
}
