namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A sales representative (the SalesRep table).
    /// </summary>
    public class SalesRepModel : SynchronizableModel
    {
    }
}
