namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A denomination of a tender.
    /// </summary>
    public class TenderDenominationsModel : SynchronizableModel
    {
    }
}
