namespace MELDADEX.AR.BO
{
    public class ARPlaceholder
    {
    }
}
