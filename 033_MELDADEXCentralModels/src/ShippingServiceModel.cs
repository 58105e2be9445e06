namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A service of a shipping carrier.
    /// </summary>
    public class ShippingServiceModel : SynchronizableModel
    {
        public int CarrierID { get; set; }
        public int ID { get; set; }
    }
}
