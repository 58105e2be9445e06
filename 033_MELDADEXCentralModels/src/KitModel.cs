namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A component of a kit item (the Kit table).
    /// </summary>
    public class KitModel : SynchronizableModel
    {
    }
}
