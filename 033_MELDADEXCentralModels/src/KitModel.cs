using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A component of a kit item (the Kit table).
    /// </summary>
    public class KitModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int KitItemID { get; set; }
        public int ComponentItemID { get; set; }
        public int Quantity { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
    }
}
