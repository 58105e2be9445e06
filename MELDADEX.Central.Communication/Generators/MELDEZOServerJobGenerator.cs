using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// Builds the business object of a rule file for the given entities: one job per entity and
    /// job template, its fields read from the entity's properties. Foreign fields get the sync key
    /// of the row they name, looked up through the connection or transaction the generator was
    /// made with; without one they are left out.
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
        }

        public MELDEZOServerJobGenerator(SqlTransaction transaction)
        {
            SqlBOGenerator = new MELDEZOServerSqlBOGenerator(transaction.Connection, transaction);
        }

        protected ForeignKeyHolder ForeignKeyHolder { get; }

        protected MELDEZOServerSqlBOGenerator SqlBOGenerator { get; }

        public BusinessObject GenerateJob(string ruleFile, JobOperation jobOperation, Destination originalSource, params object[] parameters)
        {
            var businessObject = new BusinessObject
            {
                SyncGuid = Guid.NewGuid(),
                Name = System.IO.Path.GetFileNameWithoutExtension(ruleFile),
                JobOperation = jobOperation,
                OriginalSource = originalSource
            };
            var firstParameter = parameters?.FirstOrDefault();
            foreach (var template in JobTemplate.Load(ruleFile))
            {
                foreach (var parameter in (parameters ?? new object[0]).Where(p => template.Takes(p, firstParameter)))
                {
                    foreach (var job in MapJob(template, parameter))
                    {
                        job.JobOperation = jobOperation;
                        OnVerifyJob(job);
                        businessObject.Jobs.Add(job);
                    }
                }
            }
            return businessObject;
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
            foreach (var field in template.Fields)
            {
                if (properties.TryGetValue(field.Name, out var property) && property.GetIndexParameters().Length == 0)
                    values[field.Name] = property.GetValue(model);
            }
            yield return BuildJob(template, values, SqlBOGenerator);
        }

        /// <summary>
        /// Called for every job before it is added, to adjust its fields.
        /// </summary>
        protected virtual void OnVerifyJob(Job resultJob)
        {
        }

        internal static Job BuildJob(JobTemplate template, IDictionary<string, object> values, MELDEZOServerSqlBOGenerator lookup)
        {
            var job = new Job { Table = template.Table };
            foreach (var field in template.Fields)
            {
                if (!values.TryGetValue(field.Name, out var value))
                    continue;
                if (!string.IsNullOrEmpty(field.ForeignTable))
                {
                    var foreignSyncGuid = lookup?.GetForeignSyncGuid(field.ForeignTable, value);
                    if (foreignSyncGuid.HasValue)
                        job.ForeignFields.Add(new ForeignField { Name = field.Name, Type = field.Type, ForeignTable = field.ForeignTable, Value = foreignSyncGuid.Value.ToString() });
                    continue;
                }
                job.Fields.Add(new Field { Name = field.Name, Type = field.Type, Value = MELDEZOServerSqlBOGenerator.ToText(value), IsSyncKey = field.IsSyncKey });
                if (field.IsSyncKey && value is Guid syncGuid)
                    job.SyncGuid = syncGuid;
            }
            return job;
        }

        public virtual void Dispose()
        {
        }
    }
}
