/*
 * Reads RR_NumberSeries rows: all series ordered by Code, one by ID, and a count used to check
 * that a code is not already taken. Each method opens and disposes its own connection from the
 * factory, outside any caller transaction.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Data.NumberSeries
{
    public sealed class NumberSeriesQueries : INumberSeriesQueries
    {
        public NumberSeriesQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        #region INumberSeries Queries Members
        async Task<bool> INumberSeriesQueries.HasOtherNumberSeriesWithCodeAsync(int NumSeriesID, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // True only when another row has the code. Example: code "INV" stored on ID 4
                // gives false for NumSeriesID 4 and true for 9. Passing 0 for a new series checks
                // every row whose ID is not 0.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberNumSeriesByCode, new { code = code, NumSeriesID = NumSeriesID }) > 0;
            }
        }

        async Task<IEnumerable<NumberSeriesModel>> INumberSeriesQueries.GetNumberSeriesAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return await sql.QueryAsync<NumberSeriesModel>(SqlSelectNumSeries, null);
            }
        }

        async Task<NumberSeriesModel> INumberSeriesQueries.GetNumberSeriesByIdAsync(int NumSeriesID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // Returns null when no row has the ID.
                return await sql.QueryFirstOrDefaultAsync<NumberSeriesModel>(SqlSelectNumSeriesById,
                    new { ID = NumSeriesID });
            }
        }
        #endregion
        #region Private fields

        private readonly IConnectionStringFactory _csf;

        #endregion

        #region DB commands
        private const string SqlSelectNumSeries = "SELECT * FROM RR_NumberSeries ORDER BY Code";
        private const string SqlSelectNumSeriesById = "SELECT * FROM RR_NumberSeries WHERE ID = @ID ORDER BY Code";
        private const string SqlSelectNumberNumSeriesByCode = "SELECT COUNT(*) FROM RR_NumberSeries WHERE Code = @code AND ID <> @NumSeriesID";
        #endregion
    }
}
