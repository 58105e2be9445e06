/*
 * Reads quantity discounts for listing, lookup by ID and checks for duplicate descriptions. Each
 * method opens its own connection from _csf and disposes it on return, independent of any
 * transaction context. Dapper buffers query results by default, so the returned list stays
 * readable after the connection closes.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class DiscountQueries : IDiscountQueries
    {
        /// <summary>
        /// Rows with Type 0 never appear in either the list or the lookup by ID.
        /// </summary>
        private const string SqlSelectDiscount =
            @"SELECT * FROM QuantityDiscount Where Type <> 0 ORDER BY Description";

        private const string SqlSelectDiscountById = @"SELECT * FROM QuantityDiscount WHERE Type <> 0 And ID = @ID ORDER BY Description";

        /// <summary>
        /// Excludes the row with the given ID, so a discount being edited does not clash with its
        /// own description.
        /// </summary>
        private const string SqlSelectDiscountByDescription =
            "SELECT COUNT(*) FROM QuantityDiscount WHERE description = @description AND ID <> @DiscountId";

        private readonly IConnectionStringFactory _csf;

        public DiscountQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }        

        async Task<bool> IDiscountQueries.HasOtherDiscountWithDescriptionAsync(int discountId, string description)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var res = await sql.QueryFirstOrDefaultAsync<int>(SqlSelectDiscountByDescription, new { DiscountId = discountId, description = description});

                // True when at least one other row has the same description.
                return res > 0;                                         
            }
        }

        async Task<IEnumerable<QuantityDiscountModel>> IDiscountQueries.GetDiscountsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<QuantityDiscountModel>(SqlSelectDiscount);                
            }
        }

        async Task<QuantityDiscountModel> IDiscountQueries.GetDiscountByIdAsync(int discountId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no row has this ID, or when that row has Type 0.
                return await sql.QueryFirstOrDefaultAsync<QuantityDiscountModel>(SqlSelectDiscountById, new { ID = discountId });
            }
        }
    }
}
