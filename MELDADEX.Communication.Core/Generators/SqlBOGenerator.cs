using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework.Extensions;

namespace MELDADEX.Communication.Core.Generators
{
    /// <summary>
    /// Builds the business object of a rule file from the rows of the database, on the given
    /// connection (inside the given transaction when there is one). Each SQL query handed to
    /// GenerateJob gives the rows of the rule file's job of the same position (the last job for
    /// the queries beyond); each row is a job, each template field read from the column of the
    /// same name, followed by the jobs of its linked rows. A foreign field carries the sync key of
    /// the row its value names; one that names no row is left out. It is also the foreign key
    /// holder of its generator: keys are looked up in the database.
    /// </summary>
    public class SqlBOGenerator : ForeignKeyHolder, IDisposable
    {
        private readonly SqlConnection connection;
        private readonly SqlTransaction transaction;

        public SqlBOGenerator(SqlConnection connection)
            : this(connection, null)
        {
        }

        public SqlBOGenerator(SqlConnection connection, SqlTransaction transaction)
        {
            this.connection = connection;
            this.transaction = transaction;
        }

        public BusinessObject GenerateJob(string ruleFile, JobOperation jobOperation, Destination originalSource, params object[] parameters)
        {
            var businessObject = new BusinessObject
            {
                SyncGuid = Guid.NewGuid(),
                Name = System.IO.Path.GetFileNameWithoutExtension(ruleFile),
                JobOperation = jobOperation,
                OriginalSource = originalSource
            };
            var templates = JobTemplate.Load(ruleFile);
            var queries = (parameters ?? new object[0]).Select(o => Convert.ToString(o, CultureInfo.InvariantCulture)).ToList();
            for (int i = 0; i < queries.Count && templates.Count > 0; i++)
            {
                businessObject.Jobs.AddRange(MapRows(templates[Math.Min(i, templates.Count - 1)], queries[i], null, jobOperation));
            }
            return businessObject;
        }

        /// <summary>
        /// The jobs of the rows the query returns, with their linked jobs.
        /// </summary>
        public IEnumerable<Job> MapRows(JobTemplate template, string processingSql, IEnumerable<KeyValuePair<string, object>> parameters = null, JobOperation jobOperation = JobOperation.None)
        {
            var jobs = new List<Job>();
            foreach (var row in ReadRows(processingSql, parameters))
            {
                var job = BuildJob(template, row, this);
                job.Operation = jobOperation;
                foreach (var linked in template.LinkedJobs)
                {
                    row.TryGetValue(linked.ParentField, out var parentValue);
                    var sql = $"SELECT * FROM [{Quote(linked.Table)}] WHERE [{Quote(linked.Link)}] = @Parent";
                    job.LinkedJobs.AddRange(MapRows(linked, sql, new[] { new KeyValuePair<string, object>("@Parent", parentValue ?? DBNull.Value) }, jobOperation));
                }
                jobs.Add(job);
            }
            return jobs;
        }

        public override object GetForeignKey(ForeignField foreignField, string value)
        {
            if (string.IsNullOrEmpty(value) || value == "0")
                return null;
            var given = base.GetForeignKey(foreignField, value);
            if (given != null)
                return given;
            using (var command = new SqlCommand($"SELECT [{Quote(foreignField.ReferenceColumn)}] FROM [{Quote(foreignField.ReferenceTable)}] WHERE [{Quote(foreignField.ReferenceReturn)}] = @Value", connection, transaction))
            {
                command.Parameters.AddWithValue("@Value", value);
                var result = command.ExecuteScalar();
                return result == null || result is DBNull ? null : result;
            }
        }

        /// <summary>
        /// The job of one row or entity: each template field from the value of the same name, each
        /// foreign field as the key the holder finds for that value (left out when none).
        /// </summary>
        public static Job BuildJob(JobTemplate template, IDictionary<string, object> values, ForeignKeyHolder foreignKeyHolder)
        {
            var job = new Job { Table = template.Table, Name = template.Name };
            foreach (var templateField in template.Fields)
            {
                if (!values.TryGetValue(templateField.Name, out var value))
                    continue;
                var field = (Field)templateField.Clone();
                field.Value = ToText(value);
                if (field.Value == null && field.IsMandatory)
                    field.Value = field.DefaultValue ?? field.GetStringDefaultValue();
                job.Fields.Add(field);
                if (field.IsSyncKey && Guid.TryParse(field.Value, out var syncGuid))
                    job.SyncGuid = syncGuid;
            }
            foreach (var templateField in template.ForeignFields)
            {
                if (!values.TryGetValue(templateField.Name, out var value))
                    continue;
                var key = foreignKeyHolder?.GetForeignKey(templateField, ToText(value));
                if (key == null)
                    continue;
                var field = (ForeignField)templateField.Clone();
                field.Value = ToText(key);
                job.ForeignFields.Add(field);
            }
            return job;
        }

        /// <summary>
        /// A value as the text a job carries: invariant, dates as ISO 8601, booleans as 1 or 0,
        /// enums as their number, bytes as Base64; null for NULL.
        /// </summary>
        public static string ToText(object value)
        {
            return value.GetStringValue();
        }

        protected List<IDictionary<string, object>> ReadRows(string sql, IEnumerable<KeyValuePair<string, object>> parameters = null)
        {
            var rows = new List<IDictionary<string, object>>();
            using (var command = new SqlCommand(sql, connection, transaction))
            {
                foreach (var parameter in parameters ?? Enumerable.Empty<KeyValuePair<string, object>>())
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        private static string Quote(string name)
        {
            return (name ?? string.Empty).Replace("]", "]]");
        }

        public virtual void Dispose()
        {
        }
    }
}
