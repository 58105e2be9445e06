/*
 * Reads ReasonCode rows. Each method without a context creates its own SqlConnection from the
 * connection string factory, opens it and disposes it when the using block ends, so these calls
 * see only committed data. The overload that takes a transaction context reuses the caller's
 * connection and transaction instead, so it can read rows written earlier in that same unfinished
 * transaction. Missing rows come back as null rather than as an exception.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ReasonCodeQueries : IReasonCodeQueries
    {
        private readonly IConnectionStringFactory _csf;

        public ReasonCodeQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        #region SQL

        const string SqlSelectReasonCodes =
            "SELECT * FROM ReasonCode ORDER BY Code";
        const string SqlSelectReasonCodeById =
            "SELECT * FROM ReasonCode WHERE ID = @ID ORDER BY Code";
        /// <summary>
        /// Counts rows that share the code but have a different ID, so a record being edited is not
        /// counted as a duplicate of itself. An ID that no row has makes every row with that code
        /// count.
        /// </summary>
        const string SqlSelectNumberReasonCodesByCode =
            "SELECT COUNT(*) FROM ReasonCode WHERE Code = @Code AND ID <> @ReasonCodeId";
        const string SqlSelectNumberReasonCodeCategoriesByCode =
            "SELECT COUNT(*) FROM Category WHERE Code = @Code AND ID <> @CategoryId";
        const string SqlSelectCategoryById =
            "SELECT * FROM Category WHERE ID = @ID ORDER BY Name";
        const string SqlSelectCategoriesByReasonCodeId =
            "SELECT * FROM Category WHERE ReasonCodeID = @ReasonCodeID ORDER BY Name";

        #endregion SQL

        async Task<IEnumerable<ReasonCodeModel>> IReasonCodeQueries.GetReasonCodesAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ReasonCodeModel>(SqlSelectReasonCodes);
            }
        }

        async Task<bool> IReasonCodeQueries.HasOtherReasonCodeWithCodeAsync(int reasonCodeId, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // The properties of the anonymous object supply the @ReasonCodeId and @Code
                // parameters.
                var count = await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberReasonCodesByCode,
                    new { reasonCodeId, code});
                
                // COUNT(*) always returns exactly one row, so any value above 0 means another
                // record already uses the code.
                return count > 0;
            }
        }

        async Task<ReasonCodeModel> IReasonCodeQueries.GetReasonCodeByIdAsync(int reasonCodeId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no row has the ID.
                return await sql.QueryFirstOrDefaultAsync<ReasonCodeModel>(SqlSelectReasonCodeById, new { ID = reasonCodeId });
            }
        }

        async Task<ReasonCodeModel> IReasonCodeQueries.GetReasonCodeByIdAsync(IMeldadexTransactionContext context, int reasonCodeId)
        {
            // Runs inside the caller's transaction, so a row inserted earlier in that transaction
            // is visible here.
            return await context.Connection.QueryFirstOrDefaultAsync<ReasonCodeModel>(SqlSelectReasonCodeById, new { ID = reasonCodeId }, transaction: context.Transaction);
        }
    }
}
