/*
 * Records one dated worksheet history entry: a comment, an int status, the store and worksheet it
 * belongs to, and the HQEntry flag.
 */
using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A history entry of a worksheet (WorksheetHistory).
    /// </summary>
    public class WorksheetHistoryModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Comment { get; set; }
        public DateTime HistoryDate { get; set; }
        public bool HQEntry { get; set; }
        public int Status { get; set; }
        public int StoreID { get; set; }
        public int WorksheetID { get; set; }
    }
}
