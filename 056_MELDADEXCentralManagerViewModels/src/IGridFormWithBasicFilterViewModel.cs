namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A list screen opened with a fixed filter. Toolbar and Grid are the screen's controls.
    /// </summary>
    public interface IGridFormWithBasicFilterViewModel : IGridFormViewModel
    {
        string BasicFilter { get; }
        object Toolbar { get; }
        object Grid { get; }
    }
}
