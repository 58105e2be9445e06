using System.Collections.Generic;
using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A shipping carrier.
    /// </summary>
    public class ShippingCarrierModel : SynchronizableModel
    {
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Name { get; set; }
        public string ShippingURL { get; set; }
        public string TrackingURL { get; set; }
        public string URL { get; set; }
        public string Code { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
    }
}
