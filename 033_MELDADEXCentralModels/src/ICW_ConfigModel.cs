namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The item creation wizard settings.
    /// </summary>
    public class ICW_ConfigModel : SynchronizableModel
    {
    }
}
