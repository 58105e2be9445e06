using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet (the Worksheet table): a batch of changes that HQ sends to its stores.
    /// </summary>
    public class WorksheetModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public Enums.WorksheetStyle Style { get; set; }
        public DateTime EffectiveDate { get; set; }
        public Enums.WorksheetStatus Status { get; set; }
        public string Notes { get; set; }
        public DateTime? FromDate { get; set; }
    }
}
