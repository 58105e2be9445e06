namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item's type and lookup code.
    /// </summary>
    public class ItemTypeAndCode
    {
    }
}
