using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A substitute item of an item (the Substitute table).
    /// </summary>
    public class SubstituteModel : SynchronizableModel
    {
        public int ID { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
        public int ItemID { get; set; }
        public int SubstituteItemID { get; set; }
    }
}
