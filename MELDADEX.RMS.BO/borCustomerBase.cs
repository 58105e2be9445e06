namespace MELDADEX.RMS.BO
{
    /// <summary>
    /// A store customer (Customer) as lookups list it.
    /// </summary>
    public class borCustomerBase
    {
        public int ID { get; set; }
        public string AccountNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
    }
}
