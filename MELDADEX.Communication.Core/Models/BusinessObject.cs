using System;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Jobs;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Core.Models
{
    /// <summary>
    /// A unit of change sent between central and the stores: the jobs of one rule file for the
    /// given entities, where it comes from and goes to, the module that made it, the group whose
    /// feedback it belongs to, and a name for the logs.
    /// </summary>
    public class BusinessObject : ICloneable
    {
        public Guid SyncGuid { get; set; }

        public string Name { get; set; }

        public string ModuleName { get; set; }

        public JobOperation JobOperation { get; set; }

        public Destination OriginalSource { get; set; }

        /// <summary>
        /// The destination it was queued for, as Destination.ToString() writes it.
        /// </summary>
        public string Destination { get; set; }

        public BusinessObjectGroup Group { get; set; }

        /// <summary>
        /// Set on a job that a hub passes on to another hub instead of applying it.
        /// </summary>
        public bool IsForwardedJob { get; set; }

        /// <summary>
        /// Whether the receiving side may write the jobs in another order than they stand in.
        /// </summary>
        public bool AllowReorderJobs { get; set; } = true;

        public JobCollection Jobs { get; set; } = new JobCollection();

        /// <summary>
        /// For a business object read from a rule file (ProcessRuleFile): the rule file and its job
        /// templates, which a job generator builds the jobs by.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string RuleFile { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public JobTemplateCollection JobTemplates { get; set; }

        /// <summary>
        /// The business object of a rule file, with no jobs yet: its name and job templates.
        /// </summary>
        public static BusinessObject ProcessRuleFile(string ruleFile)
        {
            return new BusinessObject
            {
                Name = System.IO.Path.GetFileNameWithoutExtension(ruleFile.Replace('\\', '/')),
                RuleFile = ruleFile,
                JobTemplates = JobTemplate.Load(ruleFile)
            };
        }

        /// <summary>
        /// A deep copy.
        /// </summary>
        public object Clone()
        {
            return JsonConvert.DeserializeObject<BusinessObject>(JsonConvert.SerializeObject(this));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
