namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A service of a shipping carrier.
    /// </summary>
    public class ShippingServiceModel : SynchronizableModel
    {
    }
}
