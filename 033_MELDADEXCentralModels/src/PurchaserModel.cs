namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchaser (POA_Purchaser).
    /// </summary>
    public class PurchaserModel : SynchronizableModel
    {
    }
}
