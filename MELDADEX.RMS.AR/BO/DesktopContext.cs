namespace MELDADEX.RMS.BO
{
    public class DesktopContext
    {
    }
}
