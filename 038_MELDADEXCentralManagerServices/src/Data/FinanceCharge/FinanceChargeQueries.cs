/*
 * Reads finance charge rows from AR_FinanceCharge: all of them, one by ID, or whether another
 * record already uses a code. Each call opens its own connection from the injected factory, and
 * Dapper maps columns by name.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.FinanceCharge
{
    public class FinanceChargeQueries : IFinanceChargeQueries
    {
        readonly IConnectionStringFactory _csf;

        private const string SqlSelectFinanceCharge =
            @"SELECT * FROM AR_FinanceCharge";

        private const string SqlSelectFinanceChargeById =
                  "SELECT * FROM AR_FinanceCharge where ID=@ID";

        private const string SqlSelectFinanceChargeByCodeAndDesc =
               @"SELECT COUNT(*) FROM AR_FinanceCharge WHERE (ID <> @ID) AND (Code = @Code)";


        public FinanceChargeQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<AR_FinanceChargeModel>> IFinanceChargeQueries.GetFinanceChargeAsync()
        {
            try
            {
                using (var sql = new SqlConnection(_csf.GetConnectionString()))
                {
                    await sql.OpenAsync();
                    return await sql.QueryAsync<AR_FinanceChargeModel>(SqlSelectFinanceCharge);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        async Task<AR_FinanceChargeModel> IFinanceChargeQueries.GetFinanceChargeByIDAsync(int ID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstAsync throws when no row has this ID, rather than returning null.
                return await sql.QueryFirstAsync<AR_FinanceChargeModel>(SqlSelectFinanceChargeById, new { ID });
            }
        }
        async Task<bool> IFinanceChargeQueries.HasOtherFinanceChargeWithCodeAsync(int Id, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The count leaves out the record with this ID, so an existing record can keep its
                // own code when saved. For a new record, an ID that no row has lets every match
                // count. Any count above zero means the code is taken.
                return await sql.QueryFirstAsync<int>(SqlSelectFinanceChargeByCodeAndDesc, new { Id, code })>0;
            }
        }

    }
}
