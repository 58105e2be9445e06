namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A product licence key row (RR_AppKey or MELDADEX_Subscription).
    /// </summary>
    public class RRAppKeyModel : SynchronizableModel
    {
    }
}
