namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A component of a matrix or assembly item as the item screen lists it.
    /// </summary>
    public class ItemClassComponenView
    {
    }
}
