using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row that is synchronized between the stores and central: SyncGuid names it in every database.
    /// </summary>
    public class SynchronizableModel
    {
        public Guid SyncGuid { get; set; }
    }
}
