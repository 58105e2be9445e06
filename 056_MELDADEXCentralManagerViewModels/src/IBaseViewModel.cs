namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// What every detail screen offers its controller: closing the screen.
    /// </summary>
    public interface IBaseViewModel
    {
        void CloseView();
    }
}
