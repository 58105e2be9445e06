using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.Communication.Core.Generators;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// Reads the rows of a job from the central database (on the given connection, inside the
    /// given transaction when there is one), and the sync keys that foreign fields carry.
    /// </summary>
    public class MELDEZOServerSqlBOGenerator : SqlBOGenerator
    {
        public MELDEZOServerSqlBOGenerator(SqlConnection connection, SqlTransaction transaction)
            : base(connection, transaction)
        {
        }

        /// <summary>
        /// The jobs of the rows the query returns, each template field read from the column of the
        /// same name.
        /// </summary>
        public IEnumerable<Job> MELDEZOManagerMapItemJob(JobTemplate template, string processingSql)
        {
            return MapRows(template, processingSql);
        }

        /// <summary>
        /// The SyncGuid of the row of the table with the given ID; null for no ID or no row.
        /// </summary>
        public Guid? GetForeignSyncGuid(string table, object id)
        {
            var value = GetForeignKey(new ForeignField { ReferenceTable = table }, ToText(id));
            return value == null ? (Guid?)null : value is Guid guid ? guid : Guid.Parse(Convert.ToString(value));
        }
    }
}
