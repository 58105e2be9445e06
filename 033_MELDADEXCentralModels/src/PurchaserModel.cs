using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchaser (POA_Purchaser).
    /// </summary>
    public class PurchaserModel : SynchronizableModel
    {
        public string ExtCode { get; set; }
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}
