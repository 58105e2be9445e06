/*
 * Returns all PriceRounding rows as models, using a new connection built from the injected
 * connection-string factory.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class PriceRoundingQueries : IPriceRoundingQueries
    {
        private readonly IConnectionStringFactory _csf;
        const string sqlPriceRounding = @"SELECT * FROM PriceRounding";
        public PriceRoundingQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }
        async Task<IEnumerable<PriceRoundingModel>> IPriceRoundingQueries.GetPriceRounding()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(true);
                // Dapper's QueryAsync buffers results by default. The rows are therefore fully
                // read before the using block disposes the connection.
                return await sql.QueryAsync<PriceRoundingModel>
                (
                    sql: sqlPriceRounding
                ).ConfigureAwait(false);
            }
        }
    }
}
