namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The dialog that asks whether to pick an existing item or create a new one.
    /// </summary>
    public interface ISelectItemToCreateViewModel
    {
    }
}
