using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet (the Worksheet table): a batch of changes that HQ sends to its stores. Style and
    /// Status hold the numbers of WorksheetStyle and WorksheetStatus, as the table does.
    /// </summary>
    public class WorksheetModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public int Style { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public int Status { get; set; }
        public string Notes { get; set; }
        public DateTime? FromDate { get; set; }
        // Ticked in the approve and acknowledge lists (their queries read it as 0).
        public bool Select { get; set; }
    }
}
