using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// Reads the rows of a job from the database (on the given connection, inside the given
    /// transaction when there is one), and the sync keys that foreign fields carry.
    /// </summary>
    public class MELDEZOServerSqlBOGenerator
    {
        private readonly SqlConnection connection;
        private readonly SqlTransaction transaction;

        public MELDEZOServerSqlBOGenerator(SqlConnection connection, SqlTransaction transaction)
        {
            this.connection = connection;
            this.transaction = transaction;
        }

        /// <summary>
        /// The jobs of the rows the query returns, each template field read from the column of the
        /// same name.
        /// </summary>
        public IEnumerable<Job> MELDEZOManagerMapItemJob(JobTemplate template, string processingSql)
        {
            var rows = new List<IDictionary<string, object>>();
            using (var command = new SqlCommand(processingSql, connection, transaction))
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
            return rows.Select(row => MELDEZOServerJobGenerator.BuildJob(template, row, this)).ToList();
        }

        /// <summary>
        /// The SyncGuid of the row of the table with the given ID; null for no ID or no row.
        /// </summary>
        public Guid? GetForeignSyncGuid(string table, object id)
        {
            if (id == null || id is DBNull || Convert.ToInt64(id, CultureInfo.InvariantCulture) == 0)
                return null;
            using (var command = new SqlCommand($"SELECT SyncGuid FROM [{table.Replace("]", "]]")}] WHERE ID = @ID", connection, transaction))
            {
                command.Parameters.AddWithValue("@ID", id);
                var value = command.ExecuteScalar();
                if (value == null || value is DBNull)
                    return null;
                return value is Guid guid ? guid : Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// A value as the text a job carries: invariant, dates as ISO 8601, booleans as 1 or 0,
        /// enums as their number, bytes as Base64; null for NULL.
        /// </summary>
        public static string ToText(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return null;
                case DateTime date:
                    return date.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
                case bool flag:
                    return flag ? "1" : "0";
                case Enum enumValue:
                    return Convert.ToInt64(enumValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case byte[] bytes:
                    return Convert.ToBase64String(bytes);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
