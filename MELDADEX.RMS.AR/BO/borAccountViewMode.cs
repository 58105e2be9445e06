// Stand-in for the legacy AR account's load modes.
namespace MELDADEX.RMS.AR.BO
{
    public enum borAccountViewMode
    {
        None
    }
}
