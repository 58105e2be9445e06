namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A worksheet as the worksheet lists show it.
    /// </summary>
    public class WorksheetViewModel
    {
    }
}
