using System;
using System.Collections.Generic;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Communication.Core.Models
{
    /// <summary>
    /// A unit of change sent between central and the stores: the jobs of one rule file for the
    /// given entities, where it comes from, and a name for the logs.
    /// </summary>
    public class BusinessObject
    {
        public Guid SyncGuid { get; set; }

        public string Name { get; set; }

        public JobOperation JobOperation { get; set; }

        public Destination OriginalSource { get; set; }

        public List<Job> Jobs { get; set; } = new List<Job>();

        public override string ToString()
        {
            return Name;
        }
    }
}
