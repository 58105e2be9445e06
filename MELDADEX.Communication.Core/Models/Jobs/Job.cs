using System;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Core.Models.Jobs
{
    /// <summary>
    /// One row to write at the receiving side: its table, the operation, its fields, and the
    /// jobs of the rows that belong to it (written after it). Its name is its table's unless set.
    /// A job whose Destination is not None goes only to the stores that destination names.
    /// </summary>
    public class Job : ICloneable
    {
        private string name;

        public string Table { get; set; }

        public string Name
        {
            get { return name ?? Table; }
            set { name = value; }
        }

        public JobOperation Operation { get; set; }

        public Guid SyncGuid { get; set; }

        /// <summary>
        /// The key a generator knows the job by.
        /// </summary>
        public string SyncKey { get; set; }

        public Destination Destination { get; set; } = Destination.None;

        public FieldCollection Fields { get; set; } = new FieldCollection();

        public ForeignFieldCollection ForeignFields { get; set; } = new ForeignFieldCollection();

        public JobCollection LinkedJobs { get; set; } = new JobCollection();

        /// <summary>
        /// A deep copy.
        /// </summary>
        public object Clone()
        {
            return JsonConvert.DeserializeObject<Job>(JsonConvert.SerializeObject(this));
        }
    }
}
