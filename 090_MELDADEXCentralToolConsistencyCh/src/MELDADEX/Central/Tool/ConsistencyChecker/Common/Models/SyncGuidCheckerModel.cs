using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Tool.ConsistencyChecker.Common.Models
{
    /// <summary>
    /// SyncGuids of a table's rows a store holds; in the answer, those central does not hold.
    /// </summary>
    public class SyncGuidCheckerModel
    {
        public string TableName { get; set; }

        public List<Guid> IdCollection { get; set; } = new List<Guid>();
    }
}
