namespace MELDADEX.RMS.AR.BO
{
    public class boConfiguration
    {
    }
}
