// Stand-in for the legacy AR record of a store customer to import.
namespace MELDADEX.RMS.AR.BO
{
    public class borRmsCustImport
    {
        public int ID { get; set; }
        public string AccountNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public decimal Balance { get; set; }
    }
}
