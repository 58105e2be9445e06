namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item chooser dialog, as the screens that open it see it.
    /// </summary>
    public interface IChooseItemFormViewModel
    {
    }
}
