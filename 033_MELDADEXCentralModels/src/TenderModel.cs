namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A tender type (the Tender table).
    /// </summary>
    public class TenderModel : SynchronizableModel
    {
    }
}
