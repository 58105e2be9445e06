using System;
using System.Collections.Generic;
using MELDADEX.Communication.Core.Models.Enums;

namespace MELDADEX.Communication.Core.Models.Jobs
{
    /// <summary>
    /// One row to write at the receiving side: its table, the operation, and its fields.
    /// </summary>
    public class Job
    {
        public string Table { get; set; }

        public string Name => Table;

        public JobOperation JobOperation { get; set; }

        public Guid SyncGuid { get; set; }

        public List<Models.Field.Field> Fields { get; set; } = new List<Models.Field.Field>();

        public List<Models.Field.ForeignField> ForeignFields { get; set; } = new List<Models.Field.ForeignField>();
    }
}
