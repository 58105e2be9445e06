namespace MELDADEX.AR.Common
{
    public class ARPlaceholder
    {
    }
}
