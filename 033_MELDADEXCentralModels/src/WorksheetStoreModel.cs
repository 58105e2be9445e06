using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store that a worksheet goes to (WorksheetStore), with its status there.
    /// </summary>
    public class WorksheetStoreModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int WorksheetID { get; set; }
        public int StoreID { get; set; }
        public int Status { get; set; }
        public DateTime? DateProcessed { get; set; }
        public int Originator { get; set; }
    }
}
