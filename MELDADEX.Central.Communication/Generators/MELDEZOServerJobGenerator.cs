using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.Communication.Core.Generators;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// Builds the business object of a rule file for the given entities: one job per entity and
    /// job template (the template of the entity's table, else the one that takes its type), its
    /// fields read from the entity's properties. Foreign fields get the key the foreign key holder
    /// finds: looked up through the connection or transaction the generator was made with,
    /// else in the holder it was given, else in the row among the parameters it names (same table
    /// and ID); without one they are left out. A foreign field that names
    /// a row of a table the rule file also holds makes that row a prerequisite: its job is built
    /// from the database and put before the others.
    /// </summary>
    public class MELDEZOServerJobGenerator : IDisposable
    {
        public MELDEZOServerJobGenerator()
            : this(ForeignKeyHolder.Empty)
        {
        }

        public MELDEZOServerJobGenerator(ForeignKeyHolder foreignKeyHolder)
        {
            ForeignKeyHolder = foreignKeyHolder;
        }

        public MELDEZOServerJobGenerator(SqlConnection connection)
        {
            SqlBOGenerator = new MELDEZOServerSqlBOGenerator(connection, null);
            ForeignKeyHolder = SqlBOGenerator;
        }

        public MELDEZOServerJobGenerator(SqlTransaction transaction)
        {
            SqlBOGenerator = new MELDEZOServerSqlBOGenerator(transaction.Connection, transaction);
            ForeignKeyHolder = SqlBOGenerator;
        }

        public ForeignKeyHolder ForeignKeyHolder { get; }

        protected MELDEZOServerSqlBOGenerator SqlBOGenerator { get; }

        /// <summary>
        /// Jobs already built, by sync key.
        /// </summary>
        protected Dictionary<string, Job> JobCached { get; } = new Dictionary<string, Job>();

        private JobTemplateCollection templates;

        /// <summary>
        /// The parameters of the job being built, each with the template that takes it.
        /// </summary>
        private List<(JobTemplate Template, object Parameter)> rows = new List<(JobTemplate Template, object Parameter)>();

        public BusinessObject GenerateJob(string ruleFile, JobOperation jobOperation, Destination originalSource, params object[] parameters)
        {
            templates = JobTemplate.Load(ruleFile);
            var businessObject = new BusinessObject
            {
                SyncGuid = Guid.NewGuid(),
                Name = System.IO.Path.GetFileNameWithoutExtension(ruleFile.Replace('\\', '/')),
                JobOperation = jobOperation,
                OriginalSource = originalSource
            };
            return OnGenerateJob(businessObject, jobOperation, originalSource, null, parameters ?? new object[0]);
        }

        protected virtual BusinessObject OnGenerateJob(BusinessObject businessObject, JobOperation jobOperation, Destination originalSource, string moduleName, object[] parameters)
        {
            businessObject.ModuleName = moduleName;
            var firstParameter = parameters.FirstOrDefault();
            rows = templates.SelectMany(template => parameters.Where(p => p != null && (GetTableName(p) != null ? string.Equals(GetTableName(p), template.Table, StringComparison.OrdinalIgnoreCase) : template.Takes(p, firstParameter)))
                .Select(parameter => (template, parameter))).ToList();
            foreach (var (template, parameter) in rows)
            {
                foreach (var job in MapJob(template, parameter))
                {
                    job.Operation = jobOperation;
                    OnVerifyJob(job);
                    businessObject.Jobs.Add(job);
                    if (job.SyncKey != null)
                        JobCached[job.SyncKey] = job;
                }
            }
            var prerequisites = new PrerequisiteCollection(businessObject.Jobs.SelectMany(o => o.ForeignFields)
                .Where(o => o.Value != null && templates.Any(t => string.Equals(t.Table, o.ReferenceTable, StringComparison.OrdinalIgnoreCase)))
                .Where(o => !businessObject.Jobs.Any(j => string.Equals(j.Table, o.ReferenceTable, StringComparison.OrdinalIgnoreCase) && j.Fields.Any(f => f.IsSyncKey && f.Value == o.Value)))
                .Select(o => new Prerequisite { Table = o.ReferenceTable, Value = o.Value })
                .GroupBy(o => o.Table + "/" + o.Value).Select(o => o.First()));
            if (prerequisites.Count > 0)
            {
                businessObject.Jobs.InsertRange(0, BuildPrerequisiteJobs(prerequisites, originalSource, templates, null));
            }
            return businessObject;
        }

        /// <summary>
        /// The jobs of the prerequisite rows, each read from the database by its sync key with the
        /// rule file's template of its table (none without a database).
        /// </summary>
        public virtual JobCollection BuildPrerequisiteJobs(PrerequisiteCollection prerequisites, Destination originalSource, JobTemplateCollection jobTemplates, string ruleFileFolder)
        {
            var jobs = new JobCollection();
            if (SqlBOGenerator == null)
                return jobs;
            foreach (var prerequisite in prerequisites)
            {
                var template = jobTemplates.FirstOrDefault(t => string.Equals(t.Table, prerequisite.Table, StringComparison.OrdinalIgnoreCase));
                var syncKey = template?.Fields.FirstOrDefault(f => f.IsSyncKey);
                if (syncKey == null)
                    continue;
                var sql = $"SELECT * FROM [{template.Table.Replace("]", "]]")}] WHERE [{syncKey.Name.Replace("]", "]]")}] = @Key";
                jobs.AddRange(SqlBOGenerator.MapRows(template, sql, new[] { new KeyValuePair<string, object>("@Key", prerequisite.Value) }, JobOperation.InsertOrUpdate));
            }
            return jobs;
        }

        /// <summary>
        /// The table whose template takes the model; null to take the templates by model type.
        /// </summary>
        protected virtual string GetTableName(object model)
        {
            return null;
        }

        /// <summary>
        /// The job of one entity: each template field read from the property of the same name.
        /// </summary>
        protected virtual IEnumerable<Job> MapJob(JobTemplate template, object model)
        {
            var properties = model.GetType().GetProperties()
                .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var field in template.Fields.Concat(template.ForeignFields))
            {
                if (properties.TryGetValue(field.Name, out var property) && property.GetIndexParameters().Length == 0)
                    values[field.Name] = property.GetValue(model);
            }
            yield return MELDADEX.Communication.Core.Generators.SqlBOGenerator.BuildJob(template, values, new ParameterKeyHolder(this));
        }

        /// <summary>
        /// The key the generator's holder finds, else the one of a row among the parameters: the
        /// row of the foreign field's table whose ReferenceReturn holds the value gives its
        /// ReferenceColumn (a row the database does not hold yet is found there only).
        /// </summary>
        private sealed class ParameterKeyHolder : ForeignKeyHolder
        {
            private readonly MELDEZOServerJobGenerator generator;

            public ParameterKeyHolder(MELDEZOServerJobGenerator generator)
            {
                this.generator = generator;
            }

            public override object GetForeignKey(ForeignField foreignField, string value)
            {
                return generator.ForeignKeyHolder.GetForeignKey(foreignField, value) ?? generator.rows
                    .Where(o => string.Equals(o.Template.Table, foreignField.ReferenceTable, StringComparison.OrdinalIgnoreCase) && value != null && Read(o.Parameter, foreignField.ReferenceReturn) == value)
                    .Select(o => Read(o.Parameter, foreignField.ReferenceColumn)).FirstOrDefault(o => o != null);
            }

            private static string Read(object model, string name)
            {
                var property = model.GetType().GetProperties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);
                return property == null ? null : MELDADEX.Communication.Core.Generators.SqlBOGenerator.ToText(property.GetValue(model));
            }
        }

        /// <summary>
        /// Adds a field to its list (a foreign field to the foreign fields); the sync key field
        /// also sets the job's SyncGuid.
        /// </summary>
        protected void AddFieldToJob(Job job, Field field)
        {
            if (field is ForeignField foreignField)
            {
                job.ForeignFields.Add(foreignField);
                return;
            }
            job.Fields.Add(field);
            if (field.IsSyncKey && Guid.TryParse(field.Value, out var syncGuid))
                job.SyncGuid = syncGuid;
        }

        /// <summary>
        /// Called for every job before it is added, to adjust its fields.
        /// </summary>
        protected virtual void OnVerifyJob(Job resultJob)
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
