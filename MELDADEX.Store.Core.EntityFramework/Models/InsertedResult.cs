using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row that a save inserted: the item it is about and the SyncGuid it was given.
    /// </summary>
    public class InsertedResult
    {
        public int ItemID { get; set; }
        public Guid SyncGuid { get; set; }
    }
}
