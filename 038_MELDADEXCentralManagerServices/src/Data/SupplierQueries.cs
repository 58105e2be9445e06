/*
 * Reads supplier data outside any transaction. Each method opens a fresh SqlConnection from the
 * connection string factory, runs one or two Dapper queries, and disposes the connection when
 * done. Suppliers live in Supplier, with an optional companion POA_Supplier row of the same ID
 * that carries the inactive flag. Store assignment is read from GlobalCatalog rows matched by
 * SyncGuid under the table name Supplier. Single-row lookups return null when nothing matches.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class SupplierQueries : ISupplierQueries
    {
        /// <summary>
        /// The LEFT join keeps suppliers that have no POA_Supplier row; for them Inactive comes
        /// back as NULL.
        /// </summary>
        private const string SqlSelectSuppliers =
          @"SELECT A.*, POA_Supplier.Inactive AS [Inactive] FROM Supplier A LEFT OUTER JOIN POA_Supplier ON A.ID = POA_Supplier.ID ORDER BY SupplierName";

        /// <summary>
        /// A supplier counts as active unless its POA row has Inactive = 1, so a supplier with no
        /// POA row is listed.
        /// </summary>
        private const string SqlSelectActiveSuppliers =
          @"SELECT * FROM Supplier WHERE ID NOT IN (SELECT ID FROM POA_Supplier WHERE Inactive = 1) ORDER BY SupplierName";

        /// <summary>
        /// {0} receives a comma-separated ID list; for example, IDs 3 and 8 give ID in (3,8).
        /// </summary>
        private const string SqlSelectSuppliersByIDs =
          @"SELECT * FROM Supplier WHERE ID in ({0}) ORDER BY SupplierName";

        private const string SqlSelectSupplierById =
          @"SELECT * FROM Supplier WHERE ID = @ID ORDER BY SupplierName";

        private const string SqlSelectSupplierByCode =
          @"SELECT * FROM Supplier WHERE Code = @Code";

        private const string SqlSelectPOASupplierById =
          @"SELECT * FROM POA_Supplier WHERE ID = @ID";

        /// <summary>
        /// Excludes the supplier's own ID, so keeping a supplier's current name is not reported as
        /// a clash.
        /// </summary>
        private const string SqlSelectNumberSuppliersBySupplierName =
          @"SELECT COUNT(*) FROM Supplier WHERE SupplierName = @SupplierName AND ID <> @SupplierId";

        private readonly IConnectionStringFactory _csf;

        public SupplierQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<SupplierModel>> ISupplierQueries.GetSuppliersAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<SupplierModel>(SqlSelectSuppliers);
            }
        }



        async Task<IEnumerable<SupplierModel>> ISupplierQueries.GetActiveSuppliersAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<SupplierModel>(SqlSelectActiveSuppliers);
            }
        }



        async Task<bool> ISupplierQueries.HasOtherSupplierWithSupplierNameAsync(int supplierId, string supplierName)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // COUNT(*) always returns one row. For example, two other suppliers with that name
                // give 2, so the result is true; none gives 0 and false.
                var result = await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberSuppliersBySupplierName, new { SupplierId = supplierId, SupplierName = supplierName });
                return result > 0;
            }
        }

        async Task<IEnumerable<SupplierModel>> ISupplierQueries.GetSupplierByIdsAsync(int[] supplierIds)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The IDs are comma-joined and handed to Args to fill the {0} slot of the query
                // text.
                return await sql.QueryAsync<SupplierModel>(SqlSelectSuppliersByIDs.Args(string.Join(",", supplierIds)));
            }
        }

        async Task<SupplierModel> ISupplierQueries.GetSupplierByIdAsync(int supplierId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var result = await sql.QueryFirstOrDefaultAsync<SupplierModel>(SqlSelectSupplierById, new { ID = supplierId });
                // The POA row is loaded only for a found supplier with a nonzero ID. When none
                // exists, a blank model stands in so callers can read POASupplier without a null
                // check. Its ID of 0 tells UpdateSupplierAsync to insert the POA row.
                if (result != null && result.ID != 0)
                {
                    result.POASupplier = await sql.QueryFirstOrDefaultAsync<POA_SupplierModel>(SqlSelectPOASupplierById, new { ID = supplierId });
                    if (result.POASupplier == null)
                        result.POASupplier = new POA_SupplierModel();
                }
                return result;
            }
        }

        async Task<IEnumerable<int>> ISupplierQueries.GetSupplierStoreAvailability(int[] supplierIDs, int storeId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns the subset of the given IDs that have a GlobalCatalog entry for the
                // store. For example, IDs 3 and 8, where only 8 is catalogued for that store, give
                // just 8.
                var SqlCheckAvailabilitySupplier = @"SELECT Supplier.ID FROM
                Supplier INNER JOIN GlobalCatalog GC ON GC.SyncGuid=Supplier.SyncGuid AND GC.TableName='Supplier'
                WHERE Supplier.ID IN (" + string.Join(",", supplierIDs) + @") AND
                 GC.StoreId=@StoreId";


                return await sql.QueryAsync<int>(SqlCheckAvailabilitySupplier, new { StoreId = storeId });
            }
        }

        async Task<IEnumerable<int>> ISupplierQueries.GetSupplierStores(System.Guid SyncGuid)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // DISTINCT makes each store appear once even when several catalog rows match the
                // same SyncGuid.
                string sqlGetSelectedStore =
                  "Select Distinct StoreID From GlobalCatalog where TableName ='Supplier' and SyncGuid = @SyGuid";

                return await sql.QueryAsync<int>(sqlGetSelectedStore, new { SyGuid = SyncGuid });
            }
        }

        public async Task<SupplierModel> GetSupplierByCodeAsync(string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns the first supplier with this code, or null. Unlike the lookup by ID, the
                // POA row is not loaded here.
                return await sql.QueryFirstOrDefaultAsync<SupplierModel>(SqlSelectSupplierByCode, new { Code = code });
            }
        }

    }
}
