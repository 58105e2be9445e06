namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A substitute item of an item (the Substitute table).
    /// </summary>
    public class SubstituteModel : SynchronizableModel
    {
    }
}
