/*
 * Holds one job record for a store, identified by a sync GUID, with an optional date.
 */
using System;

namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models
{
    internal class JobToProcess
    {
        public Guid SyncGuid { get; set; }

        public string Job { get; set; }

        public int StoreId { get; set; }

        public DateTime? Date { get; internal set; }
    }
}
