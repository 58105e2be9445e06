namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A shipping carrier.
    /// </summary>
    public class ShippingCarrierModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
