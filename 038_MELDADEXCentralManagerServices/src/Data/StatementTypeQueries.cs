/*
 * Loads every AR_StatementType row on a connection it opens and disposes for each call, adding a
 * CheckTemplate column so that a null Template is read as 0 instead of null.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;
using System;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.ARModel;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class StatementTypeQueries : IStatementTypeQueries
    {
        private readonly IConnectionStringFactory _csf;

        /// <summary>
        /// ISNULL(Template,0) sends CheckTemplate as 0 when Template is null, while SELECT * still
        /// returns the raw Template column.
        /// </summary>
        const string SqlSelectStatementType = "SELECT *,ISNULL(Template,0) AS CheckTemplate FROM AR_StatementType";

        public StatementTypeQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<AR_StatementTypeModel>> IStatementTypeQueries.GetStatementTypeAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<AR_StatementTypeModel>(SqlSelectStatementType);
            }
        }
    }
}
