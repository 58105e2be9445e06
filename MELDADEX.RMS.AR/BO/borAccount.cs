// Stand-in for the legacy AR account record: the account's ID, number and name.
namespace MELDADEX.RMS.AR.BO
{
    public class borAccount
    {
        public int ID { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
    }
}
