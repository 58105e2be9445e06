using System;

namespace MELDADEX.Communication.Core.Base
{
    /// <summary>
    /// The envelope a job stands in in the classic holder (CentralHolderUpstream) and in a central
    /// API reply: its data (JSON, possibly compressed), what the data is, and the job it was made
    /// from.
    /// </summary>
    public class DataRootObject
    {
        public string Data { get; set; }

        public DataRootType DataRootType { get; set; }

        public Guid OriginalSyncGuid { get; set; }

        public int Version { get; set; }
    }
}
