// Stand-in for the legacy AR account record: the account's ID, number and name.
using MELDADEX.APP.BO;

namespace MELDADEX.RMS.AR.BO
{
    public class borAccount : borAccountBase
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
