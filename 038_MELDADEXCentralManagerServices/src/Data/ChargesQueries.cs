/*
 * Reads charges from POA_Charge and maps the columns to ChargesModel by name. Each method opens
 * its own SqlConnection from the factory's connection string and disposes it on return. These
 * reads therefore run outside any transaction held by the caller.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Threading.Tasks;

    using Dapper;

    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Models.Item;

    public sealed class ChargesQueries : IChargesQueries
    {
        private const string SqlSelectCharges = "SELECT * FROM POA_Charge ORDER BY Code";
        private const string SqlSelectChargesById = "SELECT * FROM POA_Charge WHERE ID = @ID ORDER BY Code";
        private const string SqlSelectChargesByCode = "SELECT COUNT(*) FROM POA_Charge WHERE code = @code AND ID <> @chargesId";
        private readonly IConnectionStringFactory _csf;

        public ChargesQueries(IConnectionStringFactory csf)
        {
            this._csf = csf;
        }

        async Task<ChargesModel> IChargesQueries.GetChargesByIdAsync(int chargeId)
        {
            using (var sql = new SqlConnection(this._csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no row has this ID.
                return await sql.QueryFirstOrDefaultAsync<ChargesModel>(SqlSelectChargesById, new { ID = chargeId });
            }
        }

        async Task<IEnumerable<ChargesModel>> IChargesQueries.GetChargesAsync()
        {
            using (var sql = new SqlConnection(this._csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Rows come back ordered by Code.
                return await sql.QueryAsync<ChargesModel>(SqlSelectCharges);
            }
        }

        async Task<Boolean> IChargesQueries.HasOtherChargesWithCodeAsync(int chargesId, string code)
        {
            using (var sql = new SqlConnection(this._csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Counts rows that share the code but have a different ID, so the charge's own row
                // is excluded. For example, checking code X for charge 5 returns true only if
                // another ID holds X.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectChargesByCode, new { code = code, chargesId = chargesId }) > 0;
            }
        }
    }
}
