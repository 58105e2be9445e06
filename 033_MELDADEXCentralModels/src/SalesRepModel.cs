using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A sales representative (the SalesRep table).
    /// </summary>
    public class SalesRepModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        public int AutoID { get; set; }
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;
    }
}
