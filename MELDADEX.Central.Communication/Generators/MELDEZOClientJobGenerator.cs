using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// A store's job generator (the POS's): the jobs of a rule file for the given entities, their
    /// foreign keys and prerequisite rows read from the store database, as central's generator
    /// builds them from the central database.
    /// </summary>
    public class MELDEZOClientJobGenerator : MELDEZOServerJobGenerator
    {
        public MELDEZOClientJobGenerator(SqlConnection connection)
            : base(connection)
        {
        }

        public MELDEZOClientJobGenerator(ForeignKeyHolder foreignKeyHolder)
            : base(foreignKeyHolder)
        {
        }

        /// <summary>
        /// The jobs of the rule file that BusinessObject.ProcessRuleFile read, under its name.
        /// </summary>
        public BusinessObject GenerateJob(BusinessObject ruleFile, JobOperation jobOperation, Destination originalSource, params object[] parameters)
        {
            var businessObject = GenerateJob(ruleFile.RuleFile, jobOperation, originalSource, parameters);
            businessObject.Name = ruleFile.Name;
            return businessObject;
        }

        /// <summary>
        /// The jobs of the rows that the job's foreign fields name in the rule file's tables, read
        /// from the database.
        /// </summary>
        public IEnumerable<Job> GetPrerequisiteJobs(Job job, BusinessObject ruleFile, Destination originalSource)
        {
            var prerequisites = new PrerequisiteCollection(job.ForeignFields
                .Where(o => o.Value != null && ruleFile.JobTemplates.Any(t => string.Equals(t.Table, o.ReferenceTable, System.StringComparison.OrdinalIgnoreCase)))
                .Select(o => new Prerequisite { Table = o.ReferenceTable, Value = o.Value }));
            return BuildPrerequisiteJobs(prerequisites, originalSource, ruleFile.JobTemplates, null);
        }
    }
}
