namespace MELDADEX.Central.Manager.UiControllers
{
    public partial class WorksheetDetailController
    {
    }
}
