/*
 * Lists five UI kinds; their values run from zero to four in order.
 */
namespace MELDADEX.Central.Manager.ViewModels.Config
{
    public enum UiType
    {
        Label,
        List,
        Tree,
        Reports,
        ActiveReports
    }
}
