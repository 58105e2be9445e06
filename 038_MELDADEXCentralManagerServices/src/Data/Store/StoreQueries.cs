/*
 * Reads stores and per-store item values from SQL Server through Dapper. Each method opens a new
 * SqlConnection from the connection-string factory, runs one of the constant SQL texts, maps the
 * rows onto a model and disposes the connection. Most per-item queries start from Store and
 * left-join ItemDynamic, so every active store gets a row even without store data for the item.
 * COALESCE then fills in zeros or item-level values. The price lookup also runs each row through
 * the tax and profit-margin calculator. Every method is an explicit IStoreQueries implementation,
 * so callers reach them only through the interface.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data.ItemTaxes;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using System;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Data.Store
{
    /// <summary>
    /// Implements <see cref="IStoreQueries"/> using <see href="https://www.nuget.org/packages/Dapper"/>
    /// </summary>
    public sealed class StoreQueries : IStoreQueries
    {
        /// <summary>
        /// Each query method calls GetConnectionString on this factory to build its own short-lived
        /// connection.
        /// </summary>
        private readonly IConnectionStringFactory _csf;
        /// <summary>
        /// Only GetStorePricesAsync uses this, to overwrite the margin the SQL computes.
        /// </summary>
        private readonly IItemTaxAndProfitMarginCalculator _itemTaxAndProfitMargin;

        private const string sqlSelectStoreList = "SELECT 0 as ID,'ALL' as Name from Store union SELECT ID,Name FROM Store";
        /// <summary>
        /// The first SELECT yields a 0/'ALL' row for each store, and UNION removes duplicates, so
        /// it appears once. It appears only if Store has at least one row. There is no ORDER BY, so
        /// row order is left to the server.
        /// </summary>
        private const string sqlSelectActiveStoreList = "SELECT 0 as ID,'ALL' as Name from Store union SELECT ID,Name FROM Store where Inactive = 0";
        /// <summary>
        /// Here and below, a store is active when its Inactive column is 0.
        /// </summary>
        private const string SqlGetStoreIds = "SELECT Id FROM Store WHERE Inactive = 0";
        private const string SqlGetActiveStores = "SELECT Id, Name FROM Store WHERE Inactive = 0";
        private const string SqlGetFullActiveStores = "SELECT * FROM Store WHERE Inactive = 0";
        private const string SqlGetStoreQuantitiesForItem = @"
            SELECT 
	            COALESCE(id.ID,0) as ItemDynamicID,
	            COALESCE(i.ID,0) as ItemID,
	            s.ID as StoreID,
	            s.Name as StoreName,
	            CASE WHEN @IsCopy = 'true' THEN NULL ELSE id.LastReceived END AS LastReceived,
				CASE WHEN @IsCopy = 'true' THEN NULL ELSE id.LastSold END AS LastSold,
	            CASE WHEN @IsCopy = 'true' THEN 0 ELSE COALESCE(id.Quantity,0) END as Quantity,
	            CASE WHEN @IsCopy = 'true' THEN 0 ELSE COALESCE(id.QuantityCommitted, 0) END as QuantityCommitted,
	            COALESCE(id.ReorderPoint, 0) as ReorderPoint,
	            COALESCE(id.RestockLevel, 0) as RestockLevel
            FROM Store s
            LEFT OUTER JOIN ItemDynamic id ON id.StoreID=s.ID AND id.ItemID = @ItemID
            LEFT OUTER JOIN Item i ON i.ID=id.ItemID AND id.ItemID = @ItemID 
            WHERE [s].[Inactive]=0
            ORDER BY s.Name";
        /// <summary>
        /// TaxID falls back to 0 for an active store with no ItemDynamic row for the item.
        /// </summary>
        private const string SqlGetStoreTaxesForItem = @"
            SELECT	COALESCE([ItemDynamic].[ID],0) AS [ItemDynamicID],
COALESCE([Item].[ID], 0) AS [ItemID],
[A].[ID] as [StoreID],
[A].[Name] AS [StoreName],
COALESCE([ItemDynamic].[TaxID],0) AS [TaxID]
FROM  [Store] [A]
LEFT OUTER JOIN [ItemDynamic] ON [ItemDynamic].[ItemID] = @ItemID AND [ItemDynamic].[StoreID] = [A].[ID]
LEFT OUTER JOIN [Item] ON [Item].[ID] =[ItemDynamic].[ItemID] AND [Item].[ID]=@ItemID
WHERE [A].[Inactive]=0
ORDER BY [StoreName]";
        /// <summary>
        /// Inner joins return only stores that have an ItemDynamic row for some component item of
        /// the class. The ItemDynamicID column actually carries the item class id. GROUP BY
        /// collapses identical store/tax pairs. If component items in one store have different
        /// TaxIDs, that store appears once for each distinct TaxID.
        /// </summary>
        private const string SqlGetStoreTaxesForMatrix = @"
SELECT   Itemclasscomponent.ItemclassID as ItemDynamicID,
         ItemDynamic.StoreID,
		 Store.Name as StoreName,
         ItemDynamic.TaxID
FROM     ItemDynamic 
inner join itemclasscomponent on ItemDynamic.itemid= itemClasscomponent.itemid 
INNER JOIN  Store ON ItemDynamic.StoreID = Store.ID AND Store.Inactive = 0 
WHERE  Itemclasscomponent.ItemclassID = @ItemclassID 
group by ItemclassID, StoreID,Store.Name,ItemDynamic.TaxID ";
        /// <summary>
        /// The aliases make the columns map onto IdAndName's Id and Name properties.
        /// </summary>
        private const string SqlGetAllItemTaxes = "SELECT ID as Id, Description as Name FROM ItemTax ORDER BY ID";
        /// <summary>
        /// Each COALESCE prefers the store's ItemDynamic value and falls back to the Item column.
        /// ProfitMargin is (Price - Cost) / Price rounded to 4 places, and 0 when Price is 0 or
        /// NULL. For example, Price 10 and Cost 7.5 give 0.25. GetStorePricesAsync replaces this
        /// value afterwards.
        /// </summary>
        private const string SqlGetStorePricesForItem = 
@"SELECT	COALESCE([ItemDynamic].[ID],0) AS [ItemDynamicID],
        COALESCE([A].[ID], 0) AS [ItemID],
        [Store].ID AS [StoreID],
        [Store].Name AS [StoreName],
        COALESCE([ItemDynamic].[Price], [A].[Price]) AS [Price],
        COALESCE([ItemDynamic].[Cost], [A].[Cost]) AS [Cost],
        COALESCE(CASE [ItemDynamic].[Price] WHEN 0 THEN 0 ELSE ROUND((([ItemDynamic].[Price] - [ItemDynamic].[Cost]) / [ItemDynamic].[Price]), 4) END,0 ) AS [ProfitMargin],
        COALESCE([ItemDynamic].[PriceLevelA], [A].[PriceA]) AS [PriceLevelA],
        COALESCE([ItemDynamic].[PriceLevelB], [A].[PriceB]) AS [PriceLevelB],
        COALESCE([ItemDynamic].[PriceLevelC], [A].[PriceC]) AS [PriceLevelC],
        COALESCE([ItemDynamic].[MSRP], [A].[MSRP]) AS [MSRP],
        COALESCE([ItemDynamic].[TaxID], [A].[TaxID]) AS [ItemTaxID]
        FROM 
        [Store] LEFT OUTER JOIN [ItemDynamic] ON [ItemDynamic].[ItemID] = @ItemID AND [ItemDynamic].[StoreID] = [Store].[ID]
        LEFT OUTER JOIN [Item] AS [A] ON [A].[ID]=[ItemDynamic].[ItemID] AND [A].ID=@ItemID
        WHERE [Store].[Inactive]=0
        ORDER BY [StoreName]";
        /// <summary>
        /// The sale start and end dates come only from ItemDynamic and have no item-level fallback.
        /// </summary>
        private const string SqlGetStoreSalePricesForItem =
        @"
                SELECT	COALESCE([ItemDynamic].[ID],0) AS [ItemDynamicID],
                COALESCE([A].[ID], 0) AS [ItemID],
                [Store].[ID] AS [StoreID],
                [Store].[Name] AS [StoreName],
                COALESCE([ItemDynamic].[SalePrice], [A].[SalePrice]) AS [SalePrice],
                [ItemDynamic].[SaleStartDate],
                [ItemDynamic].[SaleEndDate],
                COALESCE([ItemDynamic].[LowerBound], [A].[PriceLowerBound]) AS [LowerBound],
                COALESCE([ItemDynamic].[UpperBound], [A].[PriceUpperBound]) AS [UpperBound],
                COALESCE([ItemDynamic].[BuydownPrice], [A].[BuydownPrice]) AS [BuydownPrice],
                COALESCE([ItemDynamic].[BuydownQuantity], [A].[BuydownQuantity]) AS [BuydownQuantity]
                FROM [Store]
                LEFT OUTER JOIN [ItemDynamic] ON [ItemDynamic].[ItemID] = @ItemID AND [ItemDynamic].[StoreID] = [Store].[ID]
                LEFT OUTER JOIN [Item] [A] ON [A].[ID]=[ItemDynamic].[ItemID] AND [A].[ID]=@ItemID
                WHERE [Store].[Inactive]=0
                ORDER BY [StoreName]";
        private const string SqlGetStoreCostForItem =
        @"
            SELECT	COALESCE([ItemDynamic].[ID],0) AS [ItemDynamicID],
COALESCE([A].[ID], 0) AS [ItemID],
[Store].[ID] AS [StoreID],
[Store].[Name] AS [StoreName],
CASE WHEN @IsCopy = 'true' THEN [A].[Quantity] ELSE COALESCE([ItemDynamic].[Quantity], [A].[Quantity]) END as Quantity,
COALESCE([ItemDynamic].[Cost], [A].[Cost]) AS [Cost]
FROM [Store] 
LEFT OUTER JOIN [ItemDynamic] ON [ItemDynamic].[ItemID] = @ItemID AND [ItemDynamic].[StoreID] = [Store].[ID]
LEFT OUTER JOIN [Item] [A] ON [ItemDynamic].[ItemID]=[A].[ID] AND [A].[ID]=@ItemID
WHERE [Store].[Inactive]=0
ORDER BY [StoreName]";
        /// <summary>
        /// This includes inactive stores. DISTINCT returns each region once, including a single
        /// NULL if any store has no region.
        /// </summary>
        private const string SqlGetStoreRegionList = "SELECT DISTINCT Region FROM Store";

        public StoreQueries(IConnectionStringFactory csf, IItemTaxAndProfitMarginCalculator taxPrMarginCalc)
        {
            _csf = csf;
            _itemTaxAndProfitMargin = taxPrMarginCalc;
        }

        /// <summary>
        /// Gets Ids for each active store. 
        /// An active store is one for whom the 'Inactive' field is 'false'.
        /// </summary>
        /// <returns>Returns an <see cref="IEnumerable{T}"/> of active store IDs.</returns>
        async Task<IEnumerable<int>> IStoreQueries.GetActiveStoreIdsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Dapper buffers QueryAsync results by default, so the rows are read before the
                // using block closes the connection.
                return await sql.QueryAsync<int>(SqlGetStoreIds);
            }
        }
        /// <summary>
        /// Takes the itemId for an item and returns its quantity values for each active store, ordered by store name.
        /// </summary>
        /// <param name="itemID">The itemId of the item in question.</param>
        /// <param name="_IsCopy">Returns zero for qty,QtyCommitted and null for LastReceived,lastSold if true.</param>
        /// <returns>Returns <see cref="IEnumerable{StoreQuantity}"/></returns>
        async Task<IEnumerable<StoreQuantity>> IStoreQueries.GetStoreQuantitiesAsync(int itemID, bool _IsCopy)
        {
            // The anonymous object supplies @ItemID and @IsCopy. The bool is sent as a bit
            // parameter, which the SQL compares with 'true'.
            dynamic param = new 
            {
                ItemID = itemID,
                IsCopy = _IsCopy
            };
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The cast to object is needed because C# cannot call an extension method such as
                // QueryAsync with a dynamic argument.
                return await sql.QueryAsync<StoreQuantity>(SqlGetStoreQuantitiesForItem, (object)param);
            }
        }
        /// <summary>
        /// Takes an itemId and returns the item taxes for each active store, ordered by store name.
        /// </summary>
        /// <param name="itemID">The itemId of the item in question.</param>
        /// <returns>Returns <see cref="IEnumerable{StoreTax}"/>.</returns>
        async Task<IEnumerable<StoreTax>> IStoreQueries.GetStoreTaxesAsync(int itemID)
        {
            dynamic param = new { ItemID = itemID };
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<StoreTax>(SqlGetStoreTaxesForItem, (object)param);
            }
        }
        /// <summary>
        /// Takes an item class id and returns the item taxes for each active store used for ItemClass Matrix.
        /// </summary>
        /// <param name="itemClassID">The id of the item class in question.</param>
        /// <returns>Returns <see cref="IEnumerable{StoreTax}"/>.</returns>
        async Task<IEnumerable<StoreTax>> IStoreQueries.GetStoreTaxesForMatrixAsync(int itemClassID)
        {
            // The property name ItemclassID must match the @ItemclassID placeholder.
            dynamic param = new { ItemclassID = itemClassID };
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<StoreTax>(SqlGetStoreTaxesForMatrix, (object)param);
            }
        }
        /// <summary>
        /// Gets a list of all ItemTaxes for item form dropdown.
        /// </summary>
        /// <returns>Returns <see cref="IEnumerable{IdAndName}"/>.</returns>
        async Task<IEnumerable<IdAndName>> IStoreQueries.GetAllItemTaxesAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // A null parameter object means the query runs with no parameters.
                return await sql.QueryAsync<IdAndName>(SqlGetAllItemTaxes, null);
            }
        }

        /// <summary>
        /// Gets <see cref="StorePrices"/> for each active store, ordered by store name.
        /// </summary>
        /// <param name="itemID">The itemId of the item in question.</param>
        /// <returns>Returns <see cref="IEnumerable{StorePrices}"/></returns>
        async Task<IEnumerable<StorePrices>> IStoreQueries.GetStorePricesAsync(int itemID)
        {
            dynamic param = new { ItemID = itemID };
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var multi = await sql.QueryAsync<StorePrices>(SqlGetStorePricesForItem, (object)param);
                // ForAll runs the calculator on several threads at once, so its
                // GetProfitMarginAsync is called concurrently. The changes stick because each
                // StorePrices instance is modified in place inside the buffered result that is
                // then returned.
                multi.AsParallel().ForAll(sp =>
                {
                    // The calculator's result, based on the tax id, price and cost, replaces the
                    // SQL-rounded margin after conversion to decimal.
                    sp.ProfitMargin = Convert.ToDecimal(_itemTaxAndProfitMargin.GetProfitMarginAsync(sp.ItemTaxID, sp.Price, sp.Cost));
                });
                return multi;
            }
        }
        /// <summary>
        /// Gets <see cref="StoreSalePrices"/> for each active store, ordered by store name.
        /// </summary>
        /// <param name="itemID">The itemId of the item in question.</param>
        /// <returns>Returns <see cref="IEnumerable{StoreSalePrices}"/></returns>
        async Task<IEnumerable<StoreSalePrices>> IStoreQueries.GetStoreSalePricesAsync(int itemID)
        {
            dynamic param = new { ItemID = itemID };
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<StoreSalePrices>(SqlGetStoreSalePricesForItem, (object)param);
            }
        }
        /// <summary>
        /// Gets <see cref="StoreCost"/> for each active store, ordered by store name.
        /// </summary>
        /// <param name="itemID">The itemId of the item in question.</param>
        /// <param name="_IsCopy">Returns the item's own quantity instead of the store quantity if true.</param>
        /// <returns>Returns <see cref="IEnumerable{StoreCost}"/></returns>
        async Task<IEnumerable<StoreCost>> IStoreQueries.GetStoreCostAsync(int itemID, bool _IsCopy)
        {
            // With IsCopy true, each row reports the item's own quantity; otherwise it reports the
            // store's quantity when one exists.
            dynamic param = new
            {
                ItemID = itemID,
                IsCopy = _IsCopy
            };
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<StoreCost>(SqlGetStoreCostForItem, (object)param);
            }
        }

        async Task<IEnumerable<IdAndName>> IStoreQueries.GetActiveStoresAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Only Id and Name are selected, matching IdAndName.
                return await sql.QueryAsync<IdAndName>(SqlGetActiveStores);
            }
        }

        async Task<IEnumerable<StoreModel>> IStoreQueries.GetFullActiveStoresAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // This returns every Store column for active stores only. GetAllStoresAsync is the
                // variant that also includes inactive ones.
                return await sql.QueryAsync<StoreModel>(SqlGetFullActiveStores);
            }
        }
        async Task<IEnumerable<StoreModel>> IStoreQueries.GetAllStoresAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // There is no Inactive filter and no ORDER BY, so inactive stores are included in
                // server order.
                return await sql.QueryAsync<StoreModel>(SqlGetAllStores);
            }
        }
        #region Store Search
        private const string SqlGetAllStores = @"SELECT * FROM Store";
        /// <summary>
        /// AutoID and ID are each looked up by equality. QueryFirstOrDefaultAsync yields null when
        /// no store matches.
        /// </summary>
        private const string SqlSelectStoreByAutoId = "SELECT * FROM Store WHERE AutoID = @AutoID ORDER BY Name";
        private const string SqlSelectStoreById = "SELECT * FROM Store WHERE ID = @ID ORDER BY Name";
        /// <summary>
        /// Only Store columns are selected, so mapping onto StoreGroupModel relies on matching
        /// column names. The WHERE clause filters on the group list's StoreID.
        /// </summary>
        private const string SqlSelectStoreInStoreGroup = @"select Store.* from MELDADEX_StoreGroupStoreList left outer join store
                on MELDADEX_StoreGroupStoreList.StoreID = store.ID where StoreID = @StoreID";
        async Task<StoreModel> IStoreQueries.GetStoreByAutoIdAsync(int autoId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns the first matching store, or null if none matches.
                return await sql.QueryFirstOrDefaultAsync<StoreModel>(SqlSelectStoreByAutoId, new { AutoID = autoId });
            }
        }
        async Task<StoreModel> IStoreQueries.GetStoreByIdAsync(int storeId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<StoreModel>(SqlSelectStoreById, new { ID = storeId });
            }
        }
        async Task<IEnumerable<StoreModel>> IStoreQueries.GetStoreList()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // This query includes the synthetic row with ID 0 and Name 'ALL'. Every other
                // StoreModel property on that row keeps its default value.
                return await sql.QueryAsync<StoreModel>(sqlSelectActiveStoreList);
            }
        }

        async Task<StoreGroupModel> IStoreQueries.CheckStoreInStoreGroup(int StoreID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // new { StoreID } names the parameter after the argument, so it binds to @StoreID.
                // A store in no group yields null.
                return await sql.QueryFirstOrDefaultAsync<StoreGroupModel>(SqlSelectStoreInStoreGroup, new { StoreID });
            }
        }
        async Task<IEnumerable<string>> IStoreQueries.GetStoreRegionList()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Each distinct region becomes one string in the result.
                return await sql.QueryAsync<string>(SqlGetStoreRegionList);
            }
        }
        #endregion
    }
}
