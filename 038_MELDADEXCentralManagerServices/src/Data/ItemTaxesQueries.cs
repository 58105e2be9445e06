/*
 * Reads item tax and sales tax data. Most methods open their own SqlConnection from the connection
 * string factory, run one Dapper query and dispose the connection. GetSyncGuidAsync instead runs
 * on the caller's connection and transaction, so lookups made during a write can see that
 * transaction's uncommitted rows. The two Has... methods support uniqueness checks on Code and
 * Description.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using MELDADEX.Central.Manager.Interfaces.Data;
using Dapper;
using System.Data.SqlClient;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.Services.Extensions;
using System;
using System.Text.RegularExpressions;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class ItemTaxesQueries : IItemTaxesQueries
    {
        private readonly IConnectionStringFactory _csf;

        #region SQLs

        private const string sqlSelectItemTaxes = @"SELECT * FROM ItemTax";

        private const string sqlSelectIdAndNameOfSalesTaxes = @"SELECT A.ID,A.Description FROM( SELECT 0 as ID,'<none>' as description union SELECT ID,Description FROM Tax) A ORDER BY ID";

        private const string sqlSelectItemTaxByID =
        @"SELECT * FROM ITEMTAX WHERE ID = @ID";

        private const string SqlSelectItemTaxByCode = @"SELECT COUNT(*) FROM ItemTax WHERE (ID <> @ID) AND (Code = @Code)"; //Check if code is unique

        private const string SqlSelectItemTaxByDesc = @"SELECT COUNT(*) FROM ItemTax WHERE (ID <> @ID) AND (Description = @Description)"; //Check if description is unique

        #endregion

        #region  ctor
        public ItemTaxesQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        #endregion

        #region Methods
        async Task<IEnumerable<ItemTaxModel>> IItemTaxesQueries.GetItemTaxes()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var model = await sql.QueryAsync<ItemTaxModel>(sqlSelectItemTaxes);
                return model;
            }
        }

        async Task<IEnumerable<SalesTaxModel>> IItemTaxesQueries.GetIdAndNameOfSalesTaxes()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var r = await sql.QueryAsync<SalesTaxModel>(sqlSelectIdAndNameOfSalesTaxes);
                return r;
            }
        }

        async Task<IEnumerable<SalesTaxModel>> IItemTaxesQueries.GetSalesTaxes()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var r = await sql.QueryAsync<SalesTaxModel>(@"SELECT * FROM TAX");
                return r;
            }
        }

        async Task<ItemTaxModel> IItemTaxesQueries.GetItemTaxByIDAsync(int ID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstAsync throws when no row has this ID instead of returning null.
                var r = await sql.QueryFirstAsync<ItemTaxModel>(sqlSelectItemTaxByID, new { ID = ID });
                return r;
            }
        }

        async Task<bool> IItemTaxesQueries.HasOtherItemTaxWithCodeAsync(int ItemTaxId, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var r = await sql.QueryFirstAsync<int>(SqlSelectItemTaxByCode, new { ID = ItemTaxId, Code = code });
                // True when at least one other row already uses this code.
                return r > 0;
            }
        }

        async Task<bool> IItemTaxesQueries.HasOtherItemTaxWithDescAsync(int ItemTaxId, string description)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var r = await sql.QueryFirstAsync<int>(SqlSelectItemTaxByDesc, new { ID = ItemTaxId, Description = description });
                return r > 0;
            }
        }


        Task<Guid> IItemTaxesQueries.GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id)
        {
            // 0 means an empty tax slot, so no query is run and Guid.Empty is returned.
            if (id == 0) return Task.FromResult(Guid.Empty);
            // A table name cannot be passed as a SQL parameter, so every character other than
            // letters, digits and underscore is removed before the name goes into the statement.
            // For example, "Ta x-1" becomes "Tax1".
            tableName = Regex.Replace(tableName, @"[^A-Za-z_0-9]", "");
            var sql = "SELECT SyncGUID from {0} WHERE ID = @ID".Args(tableName);
            // If no row has this ID, QueryFirstOrDefaultAsync returns the default Guid, which is
            // Guid.Empty.
            return context.Connection.QueryFirstOrDefaultAsync<Guid>(sql, new { ID = id }, context.Transaction);
        }

        #endregion
    }
}
