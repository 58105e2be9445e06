/*
 * Reads purchasers from POA_Purchaser with Dapper. Each method builds a connection string from the
 * factory, opens a new SqlConnection, runs one query without any transaction and disposes the
 * connection when the query finishes. The single-row lookups return null when nothing matches, and
 * the full list is ordered by Code.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient; 
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class PurchaserQueries : IPurchaserQueries
    {
        private readonly IConnectionStringFactory _csf;

        public PurchaserQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        private const string SqlSelectPurchaser = @"SELECT * FROM POA_Purchaser ORDER BY Code";

        /// <summary>
        /// Filters on the ID column; the ORDER BY has no effect when ID identifies a single row.
        /// </summary>
        private const string SqlSelectPurchaserById = @"SELECT * FROM POA_Purchaser WHERE ID = @ID ORDER BY Code";

        /// <summary>
        /// There is no ORDER BY, so if several rows share a Code, whichever row the server returns
        /// first is used.
        /// </summary>
        private const string SQLSELECTPURCHASERBYCODE = @"SELECT * FROM POA_Purchaser WHERE Code = @CODE";
        async Task<PurchaserModel> IPurchaserQueries.GetPurchaserByIdAsync(int chargeId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstOrDefaultAsync gives null when no purchaser has this ID.
                return await sql.QueryFirstOrDefaultAsync<PurchaserModel>(SqlSelectPurchaserById, new { ID = chargeId });
            }
        }

        async Task<PurchaserModel> IPurchaserQueries.GetPurchaserByCode(string purchaserCode)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<PurchaserModel>(SQLSELECTPURCHASERBYCODE, new { CODE = purchaserCode });
            }
        }

        async Task<IEnumerable<PurchaserModel>> IPurchaserQueries.GetPurchasersAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Dapper buffers results by default, so all rows are read into memory before the
                // using block disposes the connection.
                return await sql.QueryAsync<PurchaserModel>(SqlSelectPurchaser, null);
            }
        }
    }
}
