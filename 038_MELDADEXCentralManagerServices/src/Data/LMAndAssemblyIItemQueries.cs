using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>  
    /// Performs queries on Item and ItemClassComponents tables in the database.  
    /// </summary> 
    public class LMAndAssemblyIItemQueries : ILMAndAssemblyIItemQueries
    {
        private IConnectionStringFactory _csf;

        /// <summary>  
        /// Initializes a new instance of the this class.
        /// </summary>  
        /// <param name="csf">An instance of the class that has access to the connection string factory</param> 
        public LMAndAssemblyIItemQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        private const string sqlSelectItemClassByID = @"SELECT ID, Description, ItemLookupCode, Dimensions, Title1, Title2, Title3, Price, Cost, DepartmentID, 
                CategoryID, SupplierID, BarcodeFormat, TaxID, Notes, SubDescription1, SubDescription2, SubDescription3, ClassType, UseComponentPrice,SyncGuid
                FROM ItemClass WHERE(ID = @ID)";


        /// <summary>  
        /// Get the Itemclass table values from the database for the given id.
        /// </summary> 
        /// <param name="ID">To get single ItemClass Table</param> 
        async Task<ItemClassModel> ILMAndAssemblyIItemQueries.GetItemClassByIDAsync(int ID)
        {
            // Each query opens its own connection from the factory and takes no part in a
            // command's transaction context. The connection closes when the using block ends.
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstAsync throws InvalidOperationException when no ItemClass has that ID,
                // rather than returning null.
                return await sql.QueryFirstAsync<ItemClassModel>(sqlSelectItemClassByID, new { ID });
            }
        }

        private const string SqlSelectItemByLookupCode = @"
SELECT COUNT(*)
FROM
(SELECT ID FROM Item WHERE ItemLookupCode = @ItemLookupCode 
UNION ALL
SELECT ID FROM ItemClass WHERE ItemLookupCode = @ItemLookupCode AND ID <> @ID ) TempUnion
";

        /// <summary>
        /// The WHERE on ItemClassComponent drops items with no component row, so only the class's
        /// components come back, in component ID order. The component's ItemID is aliased Expr1 so
        /// it does not clash with Item.ID AS ItemID; through the join both hold the same value.
        /// </summary>
        private const string sqlSelectItemClassCompByItemClassIDAsync = @"SELECT ItemClassComponent.ID, Item.Description, Item.ID AS ItemID, Item.ItemLookupCode, 
                ItemClassComponent.ItemClassID, ItemClassComponent.ItemID AS Expr1, ItemClassComponent.Quantity, ItemClassComponent.Detail1, ItemClassComponent.Detail2,
                ItemClassComponent.Detail3,ItemClassComponent.Price,ItemClassComponent.LastUpdated,ItemClassComponent.SyncGuid FROM Item LEFT OUTER JOIN                         
                ItemClassComponent ON Item.ID = ItemClassComponent.ItemID Where ItemClassComponent.ItemClassID = @ItemClassID Order by ItemClassComponent.ID";

        /// <summary>  
        /// Get the ItemClassComponent table values from the database for the given itemClassID.
        /// </summary> 
        /// <param name="ItemClassID">To get ItemClassComponent Table values for the given Itemclass id.</param>
        async Task<IEnumerable<ItemClassComponentModel>> ILMAndAssemblyIItemQueries.GetItemClassComponentByItemClassIDAsync(int ItemClassID)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ItemClassComponentModel>(sqlSelectItemClassCompByItemClassIDAsync, new { ItemClassID });
            }
        }        



        /// <summary>  
        /// Check whether the given Itemlookcode has already been existed in the Table.
        /// </summary> 
        /// <param name="ID">ID to be exclude while looking for the ItemLookupCode under ItemClass Table.</param> 
        /// <param name="ItemLookupCode">ItemlookupCode to be checked  will be taken from ItemClass Model.</param> 
        async Task<bool> ILMAndAssemblyIItemQueries.HasOtherLMAndAssemblyItemWithCodeAndDescAsync(int ID, string ItemLookupCode)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // COUNT(*) always yields exactly one row, so QueryFirstAsync does not throw here.
                int count =  await sql.QueryFirstAsync<int>(SqlSelectItemByLookupCode, new { ID, ItemLookupCode });
                return count > 0;
            }

        }

        /// <summary>
        /// Columns that exist in both tables (ID, Price, Quantity, LastUpdated, SyncGuid) are
        /// qualified with Item and aliased, so they map onto ItemModel without ambiguity. Rows come
        /// back in component order.
        /// </summary>
        private const string sqlSelectComponentItemAttribute = @"Select Item.ID,BinLocation,BuydownPrice,BuydownQuantity,CommissionAmount,CommissionMaximum,CommissionMode,
           CommissionPercentProfit,CommissionPercentSale,Description,FoodStampable,ItemNotDiscountable,LastReceived,Item.LastUpdated as LastUpdated,Notes,QuantityCommitted,
           SerialNumberCount,TareWeightPercent,ItemLookupCode,DepartmentID,CategoryID,MessageID,Item.Price as price,PriceA,PriceB,PriceC,SalePrice,SaleStartDate,
           SaleEndDate,QuantityDiscountID,TaxID,ItemType,Cost,Item.Quantity as Quantity,ReorderPoint,RestockLevel,TareWeight,SupplierID,TagAlongItem,
	       TagAlongQuantity,ParentItem,ParentQuantity,BarcodeFormat,PriceLowerBound,PriceUpperBound,PictureName,LastSold,ExtendedDescription,SubDescription1,SubDescription2,
	       SubDescription3,UnitOfMeasure,SubCategoryID,QuantityEntryNotAllowed,PriceMustBeEntered,BlockSalesReason,BlockSalesAfterDate,Weight,Taxable,BlockSalesBeforeDate,LastCost,
	       ReplacementCost,WebItem,BlockSalesType,BlockSalesScheduleID,SaleType,SaleScheduleID,Consignment,Inactive,LastCounted,DoNotOrder,MSRP,DateCreated,Content,UsuallyShip,
	       NumberFormat,ItemCannotBeRet,ItemCannotBeSold,IsAutogenerated,IsGlobalvoucher,DeleteZeroBalanceEntry,TenderID,Item.SyncGuid as SyncGuid FROM  Item 
	       LEFT OUTER JOIN ItemClassComponent ON Item.ID = ItemClassComponent.ItemID Where ItemClassComponent.ItemClassID = @ItemClassID Order by ItemClassComponent.ID";

        /// <summary>  
        /// Get the list of attributes used for Updating items is itemclass based on given itemclassID.
        /// </summary> 
        /// <param name="ItemClassID">ItemclassId used to get attributes from Component Item from the Itemtable.</param> 
        async Task<IEnumerable<ItemModel>> ILMAndAssemblyIItemQueries.GetItemClassCompAttributeByItemClassIDAsync(int ItemClassID)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ItemModel>(sqlSelectComponentItemAttribute, new { ItemClassID });
            }        
        }

        /// <summary>  
        /// Check whether the DB has the record by executing the given count query.
        /// </summary> 
        /// <param name="sqlQuery">Query that is going to be executed.</param>
        /// <param name="ItemLookupCode">ItemlookupCode to be checked.</param> 
        async Task<bool> ILMAndAssemblyIItemQueries.CheckRecordExistInDBAsync(string sqlQuery, string ItemLookupCode)
        {
            // sqlQuery must return a count in the first column of its first row and may use only
            // the @ItemLookupCode parameter. A query that returns no rows makes QueryFirstAsync
            // throw.
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                int count = await sql.QueryFirstAsync<int>(sqlQuery, new { ItemLookupCode });
                return count > 0;
            }
        }
    }
}
