namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The column chooser's view (072 ChooseColumnsViewManager); its controller works through the
    /// context it is given and calls nothing on the view.
    /// </summary>
    public interface IChooseColumnsViewModel
    {
    }
}
