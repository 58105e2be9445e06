/*
 * Reads store data, each call on its own SqlConnection built from the factory's connection string
 * and disposed when the call ends. Both methods run plain text SQL through Dapper and need no
 * transaction. Several SQL constants join every store to the per-item ItemDynamic rows of one
 * @ItemID with LEFT OUTER JOINs. Each of those returns one row per store, ordered by store name,
 * even for stores that have no data for the item, because COALESCE turns the missing numbers into
 * 0.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.Store;
using CYVANO.MultiLicensingManager.Models;

namespace CYVANO.MultiLicensingManager.Services.Store
{
    public sealed class StoreQueries : IStoreQueries
    {
        #region [Fields]

        /// <summary>
        /// UNION removes duplicate rows, so the 'ALL' row with ID 0 appears once even though it is
        /// produced for every Store row. If Store is empty, no rows come back, not even 'ALL'.
        /// There is no ORDER BY, so the position of 'ALL' is not fixed.
        /// </summary>
        private const string sqlSelectStoreList = 
                "SELECT 0 as ID,'ALL' as Name from Store union " +"SELECT ID,Name FROM Store";

        /// <summary>
        /// Only stores with Inactive = 0 are returned.
        /// </summary>
        private const string SqlGetStoreIds = @"SELECT Id FROM Store WHERE Inactive = 0";

        private const string SqlGetActiveStores = @"SELECT Id, Name FROM Store WHERE Inactive = 0";

        private const string SqlGetFullActiveStores = @"SELECT * FROM Store WHERE Inactive = 0";

        /// <summary>
        /// Example: with three stores and the item stocked only in one, three rows come back. The
        /// other two have ItemDynamicID 0, ItemID 0 and zero quantities, while LastReceived and
        /// LastSold stay NULL because they are not coalesced.
        /// </summary>
        private const string SqlGetStoreQuantitiesForItem = @"
            SELECT 
	            COALESCE(id.ID,0) as ItemDynamicID,
	            COALESCE(i.ID,0) as ItemID,
	            s.ID as StoreID,
	            s.Name as StoreName,
	            id.LastReceived,
	            id.LastSold,
	            COALESCE(id.Quantity, 0) as Quantity,
	            COALESCE(id.QuantityCommitted, 0) as QuantityCommitted,
	            COALESCE(id.ReorderPoint, 0) as ReorderPoint,
	            COALESCE(id.RestockLevel, 0) as RestockLevel
            FROM Store s
            LEFT OUTER JOIN ItemDynamic id ON id.StoreID=s.ID AND id.ItemID = @ItemID
            LEFT OUTER JOIN Item i ON i.ID=id.ItemID AND id.ItemID = @ItemID 
            ORDER BY s.Name
            ";

        /// <summary>
        /// TaxID is 0 for stores with no ItemDynamic row for the item.
        /// </summary>
        private const string SqlGetStoreTaxesForItem = @"
            SELECT 
	            COALESCE(id.ID,0) as ItemDynamicID,
	            COALESCE(i.ID,0) as ItemID,
	            s.ID as StoreID,
	            s.Name as StoreName,
	            COALESCE(id.TaxID, 0) as TaxID
            FROM Store s
            LEFT OUTER JOIN ItemDynamic id ON id.StoreID=s.ID AND id.ItemID = @ItemID
            LEFT OUTER JOIN Item i ON i.ID=id.ItemID AND id.ItemID = @ItemID 
            ORDER BY s.Name
            ";

        /// <summary>
        /// The aliases Id and Name match the property names of the target type.
        /// </summary>
        private const string SqlGetAllItemTaxes = @"SELECT ID as Id, Description as Name FROM ItemTax ORDER BY ID";

        private const string SqlGetStorePricesForItem = @"
            SELECT 
	            COALESCE(id.ID,0) as ItemDynamicID,
	            COALESCE(i.ID,0) as ItemID,
	            s.ID as StoreID,
	            s.Name as StoreName,
	            COALESCE(id.Price, 0) as Price,
	            COALESCE(id.Cost, 0) as Cost,
	            COALESCE(CASE id.Price WHEN 0 THEN 0 ELSE ROUND(((id.Price - id.Cost) / id.Price), 4) END, 0) as ProfitMargin,
	            COALESCE(id.PriceLevelA, 0) as PriceLevelA,
	            COALESCE(id.PriceLevelB, 0) as PriceLevelB,
	            COALESCE(id.PriceLevelC, 0) as PriceLevelC,
	            COALESCE(id.MSRP, 0) as MSRP
            FROM Store s
            LEFT OUTER JOIN ItemDynamic id ON id.StoreID=s.ID AND id.ItemID = @ItemID
            LEFT OUTER JOIN Item i ON i.ID=id.ItemID AND id.ItemID = @ItemID 
            ORDER BY s.Name 
            ";

        private const string SqlGetStoreSalePricesForItem = @"
            SELECT 
	            COALESCE(id.ID,0) as ItemDynamicID,
	            COALESCE(i.ID,0) as ItemID,
	            s.ID as StoreID,
	            s.Name as StoreName,
	            COALESCE(id.SalePrice, 0) as SalePrice,
	            id.SaleStartDate,
	            id.SaleEndDate,
	            COALESCE(id.LowerBound, 0) as LowerBound,
	            COALESCE(id.UpperBound, 0) as UpperBound,
	            COALESCE(id.BuydownPrice, 0) as BuydownPrice,
	            COALESCE(id.BuydownQuantity, 0) as BuydownQuantity
            FROM Store s
            LEFT OUTER JOIN ItemDynamic id ON id.StoreID=s.ID AND id.ItemID = @ItemID
            LEFT OUTER JOIN Item i ON i.ID=id.ItemID AND id.ItemID = @ItemID 
            ORDER BY s.Name 
            ";

        private const string SqlGetStoreCostForItem = @"
            SELECT 
	            COALESCE(id.ID,0) as ItemDynamicID,
	            COALESCE(i.ID,0) as ItemID,
	            s.ID as StoreID,
	            s.Name as StoreName,
	            COALESCE(id.Quantity, 0) as Quantity,
	            COALESCE(id.Cost, 0) as Cost
            FROM Store s
            LEFT OUTER JOIN ItemDynamic id ON id.StoreID=s.ID AND id.ItemID = @ItemID
            LEFT OUTER JOIN Item i ON i.ID=id.ItemID AND id.ItemID = @ItemID 
            ORDER BY s.Name 
            ";

        /// <summary>
        /// Supplies the connection string for every query; it is set once in the constructor.
        /// </summary>
        private readonly IConnectionStringFactory _csf;

        #endregion

        #region Constructor

        public StoreQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        #endregion

        #region Implement IStoreQueries

        async Task<IEnumerable<int>> IStoreQueries.GetActiveStoreIdsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Dapper's default buffered query reads all rows into memory before the using
                // block disposes the connection. The null arguments mean no parameters, no
                // transaction and the default timeout.
                return await sql.QueryAsync<int>(SqlGetStoreIds, null, null, null, CommandType.Text);
            }
        }
       

        async Task<IEnumerable<StoreModel>> IStoreQueries.GetStoreList()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                    // Only ID and Name are set on each StoreModel; its other properties keep their
                    // defaults.
                    return await sql.QueryAsync<StoreModel>(sqlSelectStoreList);
            }
        }

        #endregion
    }
}
