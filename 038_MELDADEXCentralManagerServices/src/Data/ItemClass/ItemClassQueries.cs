/*
 * Runs read-only lookups over item classes, their matrix attributes, components, items and
 * per-store item data, and maps the rows to models with Dapper. Methods without a transaction
 * context open a connection from the connection string factory for each call and dispose it on
 * return. Methods that take an IMeldadexTransactionContext run on its connection and transaction,
 * so they see uncommitted writes made earlier in the same unit of work. Two methods accept a null
 * context and then fall back to a connection of their own. The code checks look across item
 * classes, aliases and items, so a lookup code counts as taken if any of the three holds it.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.ViewModels;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data.ItemClass
{
    public sealed class ItemClassQueries : IItemClassQueries
    {
        private readonly IConnectionStringFactory _csf;

        /// <summary>
        /// UNION ALL keeps duplicates, so a class present in both tables appears twice. Only rows
        /// with ClassType 0 are read from each table.
        /// </summary>
        const string sqlQuery = @"SELECT ID, ItemLookupCode, Description, Dimensions, Title1, Title2, Title3, ClassType, UseComponentPrice, DepartmentID, SupplierID, CategoryID From ItemClass WHERE ClassType = 0
                    Union All
                    SELECT ID, ItemLookupCode, Description, Dimensions, Title1, Title2, Title3, ClassType, UseComponentPrice, DepartmentID, SupplierID, CategoryID From MELDADEX_ICW_ItemClass WHERE ClassType = 0";

        const string sqlGetItemClassByIDAsync = @"SELECT * From ItemClass WHERE ID = @ID";
        const string sqlGetItemByIDAsync = @"SELECT * From Item WHERE ID = @ID";

        /// <summary>
        /// Returns only the active rows of one dimension, ordered by DisplayOrder. The join to the
        /// class adds its three titles, and the inner join drops any row whose class no longer
        /// exists.
        /// </summary>
        const string sqlGetMatrixAttributeDisplayOrderByIDAsync = @"SELECT M.ID, M.ItemClassID, M.Dimension, M.Attribute , M.Code, M.DisplayOrder, M.HQID, M.Inactive, I.Title1, I.Title2, I.Title3
                    FROM         MatrixAttributeDisplayOrder AS M INNER JOIN
                                          ItemClass AS I ON I.ID = M.ItemClassID
                    WHERE     (M.Inactive = 0) AND(M.ItemClassID = @IClassID) AND(M.Dimension = @Dim)
                    ORDER BY M.Dimension, M.DisplayOrder";

        /// <summary>
        /// Uses the same filter as the query above but has no join or ordering, so it returns the
        /// raw table rows.
        /// </summary>
        const string sqlGetListMatrixAttributeDisplayOrderByIDAsync = @"SELECT * FROM MatrixAttributeDisplayOrder WHERE (Inactive = 0) AND (ItemClassID = @IClassID) AND (Dimension = @DimensionID)";

        /// <summary>
        /// Picks one active row by its own ID within a class, not by its dimension.
        /// </summary>
        const string sqlSingleGetMatrixAttributeDisplayOrderByIDAsync = @"SELECT * FROM MatrixAttributeDisplayOrder WHERE (Inactive = 0) AND (ItemClassID = @IClassID) AND(ID = @ID)";

        /// <summary>
        /// Detail1-3 are aliased to Dimension1-3, and the two SyncGuid columns get distinct aliases
        /// so that both survive mapping onto one view row.
        /// </summary>
        const string sqlGetItemClassComponentByIDAsync = @"Select ICC.ID, ICC.Detail1 as Dimension1 , ICC.Detail2 as Dimension2 , ICC.Detail3 as Dimension3, ICC.ItemID, 
                
                    	I.ItemLookupCode, I.Description, I.Price, I.Cost, I.DepartmentID, I.CategoryID, I.BarcodeFormat, I.BinLocation, I.ExtendedDescription,
	I.Inactive, I.MSRP, I.Notes, I.PriceA, I.PriceB, I.PriceC, I.ReorderPoint, I.RestockLevel, I.SaleEndDate, I.SalePrice, I.SaleStartDate,
	I.SubDescription1, I.SubDescription2, I.SubDescription3 ,I.SupplierID, I.SyncGuid as ItemSyncGuid, ICC.SyncGuid as ICCSyncGuid
                    from ItemClassComponent as ICC
                    inner Join Item as I on ICC.ItemID = I.ID
                    where ICC.ItemClassID = @ItemClassID Order by ID";

        const string sqlGetUniqItemLookupCode = @"SELECT ItemLookupCode FROM ItemClass WHERE  (ItemLookupCode = @ItemLookupCode) AND (ID <> @ID)
                    UNION
                    SELECT Alias AS ItemLookupCode FROM Alias WHERE (Alias = @ItemLookupCode)
                    UNION
                    SELECT ItemLookupCode FROM Item WHERE (ItemLookupCode = @ItemLookupCode)";

        const string sqlGetItem_GUID = @"SELECT SyncGuid FROM Item WHERE (ItemLookupCode = @ItemLookupCode)";

        /// <summary>
        /// Both of these queries key on the pair of class and item: the first returns the
        /// component's sync GUID and the second its row ID.
        /// </summary>
        const string sqlGetUniqItemClassCompLookupCode = @"SELECT SyncGuid FROM ItemClassComponent WHERE  (ItemClassID = @ICID) AND (ItemID = @ItemID)";

        const string sqlGetUniqItemClassCompID = @"SELECT ID FROM ItemClassComponent WHERE  (ItemClassID = @ICID) AND (ItemID = @ItemID)";


        const string sqlGetItemDynamicbyItemID = @"SELECT   ItemDynamic.ID,
         ItemID,
         StoreID,
         LastReceived,
         LastSold,
         CASE WHEN @IsCopy = 'true' THEN 0 ELSE Quantity END AS Quantity,         
         QuantityCommitted,
         ReorderPoint,
         RestockLevel,
         TaxID,
         Price,
         Cost,
         SnapShotCost 
FROM     ItemDynamic 
INNER JOIN  Store ON ItemDynamic.StoreID = Store.ID AND Store.Inactive = 0 
WHERE    ItemDynamic.ItemID = @ItemID
AND      ItemDynamic.StoreID = @StoreID";

        public ItemClassQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<ItemClassModel>> IItemClassQueries.GetItemsClassUnionICWItemClass()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ItemClassModel>(sqlQuery);
            }
        }

        /// <summary>
        /// Returns null when no class has the given ID.
        /// </summary>
        async Task<ItemClassModel> IItemClassQueries.GetItemsClassByIDAsync(int ItemClassID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<ItemClassModel>(sqlGetItemClassByIDAsync, new { ID = ItemClassID });
            }
        }

        /// <summary>
        /// Needs a non-null context, because its connection and transaction are used directly.
        /// </summary>
        async Task<ItemModel> IItemClassQueries.GetItemsByIDAsync(IMeldadexTransactionContext context, int ItemID)
        {
            return await context.Connection.QueryFirstOrDefaultAsync<ItemModel>(sqlGetItemByIDAsync, new { ID = ItemID }, context.Transaction);
        }

        async Task<IEnumerable<MatrixAttributeDisplayOrderView>> IItemClassQueries.GetMatrixAttributeDisplayOrderByDimIDAsync(int ItemClassID, int DimID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<MatrixAttributeDisplayOrderView>(sqlGetMatrixAttributeDisplayOrderByIDAsync, new { IClassID = ItemClassID, Dim = DimID });
            }
        }

        async Task<IEnumerable<Models.Item.MatrixAttributeDisplayOrderModel>> IItemClassQueries.GetListMatrixAttributeDisplayOrderByDimIDAsync(IMeldadexTransactionContext context, int ItemClassID, int DimID)
        {
            return await context.Connection.QueryAsync<Models.Item.MatrixAttributeDisplayOrderModel>(sqlGetListMatrixAttributeDisplayOrderByIDAsync, new { IClassID = ItemClassID, DimensionID = DimID }, context.Transaction);
        }


        async Task<Models.Item.MatrixAttributeDisplayOrderModel> IItemClassQueries.CheckMatrixAttributeDIsplayorderHasSameAttributeAsync(IMeldadexTransactionContext context, int ItemClassID, int DimID)
        {
            return await context.Connection.QueryFirstOrDefaultAsync<Models.Item.MatrixAttributeDisplayOrderModel>(sqlSingleGetMatrixAttributeDisplayOrderByIDAsync, new { IClassID = ItemClassID, ID = DimID }, context.Transaction);
        }

        /// <summary>
        /// With a null context the query runs on a separate connection outside any transaction, so
        /// it does not see uncommitted changes made in a caller's transaction.
        /// </summary>
        async Task<IEnumerable<ItemClassComponenView>> IItemClassQueries.GetItemClassComponentrByDimIDAsync(IMeldadexTransactionContext context, int ICID)
        {

            if (context == null)
            {
                using (var sql = new SqlConnection(_csf.GetConnectionString()))
                {
                    await sql.OpenAsync();
                    return await sql.QueryAsync<ItemClassComponenView>(sqlGetItemClassComponentByIDAsync, new { ItemClassID = ICID });
                }
            }
            else
            {
                return await context.Connection.QueryAsync<ItemClassComponenView>(sqlGetItemClassComponentByIDAsync, new { ItemClassID = ICID }, context.Transaction);
            }
        }

        /// <summary>
        /// Returns true when the first row of the union holds a non-empty code. No row, or a null
        /// or empty first value, yields false.
        /// </summary>
        async Task<bool> IItemClassQueries.HasOtherItemWithSameCodeAsync(string LookupCode, int ID)
        {
            var retResult = true;
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                if (string.IsNullOrEmpty(await sql.QueryFirstOrDefaultAsync<string>(sqlGetUniqItemLookupCode, new { ItemLookupCode = LookupCode, ID })))
                {
                    retResult = false;
                }
                return retResult;
            }
        }

        async Task<bool> IItemClassQueries.HasOtherItemWithSameCodeWithTransAsync(IMeldadexTransactionContext context, string LookupCode, int ID, bool IsClass = false)
        {
            string SqlColumn = string.Format(@"SELECT ItemLookupCode FROM ItemClass WHERE  (ItemLookupCode = @ItemLookupCode) {0}
                    UNION
                    SELECT Alias AS ItemLookupCode FROM Alias WHERE (Alias = @ItemLookupCode)
                    UNION
                    SELECT ItemLookupCode FROM Item WHERE (ItemLookupCode = @ItemLookupCode) {1}", IsClass ? "AND ID<>@ID" : string.Empty, IsClass ? string.Empty : "AND ID<>@ID");
            var retResult = true;
            if (string.IsNullOrEmpty(await context.Connection.QueryFirstOrDefaultAsync<string>(SqlColumn, new { ItemLookupCode = LookupCode, ID }, context.Transaction)))
            {
                retResult = false;
            }
            return retResult;
        }

        /// <summary>
        /// Dapper returns the Guid type's default when no component row matches the pair, so
        /// callers must compare against that default rather than expect null.
        /// </summary>
        async Task<System.Guid> IItemClassQueries.HasOtherItemClassComponentWithSameCodeAsync(IMeldadexTransactionContext context, int ItemClassID, int ItemID)
        {
            return await context.Connection.QueryFirstOrDefaultAsync<System.Guid>(sqlGetUniqItemClassCompLookupCode, new { ICID = ItemClassID, ItemID }, context.Transaction)
;
        }

        /// <summary>
        /// Returns 0 when the class and item pair has no component row.
        /// </summary>
        async Task<int> IItemClassQueries.GetItemClassComponent_IDAsync(IMeldadexTransactionContext context, int ItemClassID, int ItemID)
        {
            return await context.Connection.QueryFirstOrDefaultAsync<int>(sqlGetUniqItemClassCompID, new { ICID = ItemClassID, ItemID }, context.Transaction)
;
        }

        /// <summary>
        /// Matches on ItemLookupCode in Item only. If several rows match, the first one returned is
        /// taken.
        /// </summary>
        async Task<System.Guid> IItemClassQueries.GetItem_GUIDAsync(IMeldadexTransactionContext context, string LookupCode)
        {
            return await context.Connection.QueryFirstOrDefaultAsync<System.Guid>(sqlGetItem_GUID, new { ItemLookupCode = LookupCode }, context.Transaction)
;
        }

        /// <summary>
        /// A null context falls back to a private connection in the same way as the component query
        /// above.
        /// </summary>
        async Task<ItemDynamicModel> IItemClassQueries.GetItemsDynamicbyIDAsync(IMeldadexTransactionContext context, int ItemID, int StoreID, bool IsCopy)
        {
            if (context == null)
            {
                using (var sql = new SqlConnection(_csf.GetConnectionString()))
                {
                    await sql.OpenAsync();
                    return await sql.QueryFirstOrDefaultAsync<ItemDynamicModel>(sqlGetItemDynamicbyItemID, new { ItemID, StoreID, IsCopy });
                }
            }
            else
            {
                return await context.Connection.QueryFirstOrDefaultAsync<ItemDynamicModel>(sqlGetItemDynamicbyItemID, new { ItemID, StoreID, IsCopy }, context.Transaction);
            }
        }
    }
}
