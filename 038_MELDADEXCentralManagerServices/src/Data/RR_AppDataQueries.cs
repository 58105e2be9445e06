/*
 * Reads RR_AppData rows, each call opening its own connection from the injected connection-string
 * factory. It can list all rows, fetch one row by ID, or check whether an ID is present.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class RR_AppDataQueries : IRR_AppDataQueries
    {

        const string SqlSelectAppData = @"SELECT * FROM RR_AppData";
        const string SqlSelectAppDataById = @"SELECT * FROM RR_AppData WHERE ID = @ID";
        /// <summary>
        /// Counts rows matching the ID, so the result is 0 or 1 when ID is unique.
        /// </summary>
        const string SqlSelectHasOtherAppDataWithNumAsync = @"SELECT COUNT(*) FROM RR_AppData WHERE ID = @ID";
        private readonly IConnectionStringFactory _csf;
        public RR_AppDataQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }
        async Task<IEnumerable<AppDataModel>> IRR_AppDataQueries.GetAppDataAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(true);
                return await sql.QueryAsync<AppDataModel>(SqlSelectAppData).ConfigureAwait(true);
            }
        }

        async Task<bool> IRR_AppDataQueries.HasOtherAppDataWithNumAsync(int Id)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(true);
                // Returns true whenever at least one row has the given ID, since the count is
                // compared with zero. The check is by ID, not by Number.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectHasOtherAppDataWithNumAsync, new { ID = Id }) > 0;
            }
        }

        async Task<AppDataModel> IRR_AppDataQueries.GetAppDataByNumberAsync(int ID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(true);
                // The lookup matches the ID column. It returns null when no row matches.
                return await sql.QueryFirstOrDefaultAsync<AppDataModel>(SqlSelectAppDataById, new { ID }).ConfigureAwait(true);
            }
        }
    }
}
