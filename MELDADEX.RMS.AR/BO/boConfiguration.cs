// Stand-in for the legacy AR module's configuration record.
namespace MELDADEX.RMS.AR.BO
{
    public class boConfiguration
    {
    }
}
