using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A tare of the weighing scales (MELDADEX_WAM_TareConfig).
    /// </summary>
    public class WaM_TareConfigModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Label { get; set; }
        public DateTime LastUpdated { get; set; }
        public decimal Percent { get; set; }
        public decimal Weight { get; set; }
    }
}
