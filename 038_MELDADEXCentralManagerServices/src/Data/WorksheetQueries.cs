/*
 * Reads worksheets and the rows attached to them (stores, item price, tax, discount, block-sales,
 * restock, supplier and purchase-order lines, history) from SQL Server through Dapper and maps
 * them onto model and view types. The SQL text is built once as fields. Some of it is composed by
 * formatting a shared GlobalCatalog join into item queries, or by prefixing a tax-rate temp-table
 * script onto the purchase-order queries. Most methods open their own connection from the
 * connection-string factory, run one query and return the buffered rows. The price view recomputes
 * profit margins through the injected calculator, the style filter splices a WHERE clause into a
 * template, and quantity-discount and schedule lookups go to helper query objects built in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ItemTaxes;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>
    /// Every IWorksheetQueries member here is an explicit implementation, so these methods are
    /// reachable only through an IWorksheetQueries reference; the charges overload below has to
    /// cast this to call its sibling for the same reason.
    /// </summary>
    public sealed class WorksheetQueries : IWorksheetQueries
    {
        /// <summary>
        /// Template for string.Format: {0} is the alias of the worksheet row table, {1} the alias
        /// carrying the item SyncGuid, and {2} the GlobalCatalog TableName value. Both joins are
        /// LEFT OUTER, so rows without a store or catalog match are kept with nulls. A worksheet
        /// linked to two stores yields each item row twice, once per store. The GC and WS aliases
        /// introduced here are what sqlQryStoreAvailability and the ItemDynamic join rely on.
        /// </summary>
        private static string sqlJoinGC = @"LEFT OUTER JOIN WORKSHEETSTORE WS ON {0}.WorksheetID=WS.WorksheetID
        LEFT OUTER JOIN GlobalCatalog GC ON {1}.Syncguid=GC.SyncGuid AND TableName='{2}' AND GC.StoreID=WS.StoreID";
        private const int DEFAULT_RECORDS_LIMIT_TO_LAST_3_MONTHS = 90;
        /// <summary>
        /// Only valid after sqlJoinGC has been joined in. It gives 1 when the item has a
        /// GlobalCatalog row for the worksheet's store and 0 otherwise. Queries without that join
        /// hard-code 1 AS StoreAvailability instead.
        /// </summary>
        private const string sqlQryStoreAvailability = ",CASE WHEN GC.SyncGuid is null Then 0 Else 1 End as StoreAvailability";
        // New implement for method GetWorksheetStoresAsync
        private const string SqlSelectWorksheetStores = "SELECT * FROM WorksheetStore WITH (NOLOCK) ORDER BY ID DESC";
        // New implement for method GetWorksheetByIdAsyn
        private const string SqlSelectWorksheetById = "SELECT * FROM Worksheet WITH (NOLOCK) WHERE ID = @ID";
        // New implement for method GetWorksheetStoresByWorksheetIdAsyn
        private const string SqlSelectWorksheetStoresByWorksheetId = "SELECT * FROM WorksheetStore WITH (NOLOCK) WHERE WorksheetID = @WorksheetID";
        /// <summary>
        /// Batch run by GetAllWorksheetsAsync on one connection. It drops any leftover #WSTemp in
        /// the session, fills it with one row per worksheet and store, then groups back to one row
        /// per worksheet. The style list is joined into the IN clause at type initialization. Style
        /// 340 is read in its own branch so MasterRef can come from the purchase-order and master
        /// PO headers; such a worksheet is dropped when it has no purchase-order header. Style 330
        /// rows survive only for stores whose Originator is nonzero, and only statuses up to 7
        /// pass.
        /// </summary>
        private static string sqlGetAllWorksheets = String.Concat(@"

IF OBJECT_ID('tempdb..#WSTemp') IS NOT NULL
    DROP TABLE #WSTemp

SELECT	A.*,
		[Store].[Name] AS [SingleStoreName],
		CAST([Store].[ID] AS NVarchar) AS [SingleStoreID]
	INTO #WSTemp
    FROM	(
			    SELECT [ID], [Style], [Status], null AS [MasterRef] , [Worksheet].[ID] As [WorksheetID], [Title], [EffectiveDate] 
				    FROM	[Worksheet] WITH (NOLOCK) WHERE [Style] IN (", String.Join(",", new int[]
            {
                251, 252, 303, 304, 308, 320, 330, 200, 501, 261, 351, 321, 322
            }), @")
			    UNION
			    SELECT [Worksheet].[ID], [Style], [Status], ISnull([WorksheetHeader_MasterPO].[MasterPO] ,''), [Worksheet].[ID] As [WorksheetID], [Title], [EffectiveDate] 
				    FROM		[Worksheet] WITH (NOLOCK)
				    INNER JOIN	[Worksheetheader_Purchaseorder] ON [Worksheetheader_Purchaseorder].[WorksheetID] = [Worksheet].[ID]
				    LEFT JOIN	[Worksheetheader_MasterPO] ON [Worksheetheader_Purchaseorder].[MasterPOID] = [Worksheetheader_MasterPO].[ID]
				    WHERE		[Style] = 340
		    ) AS A
	    INNER JOIN [WorksheetStore] ON A.[WorksheetID] = [WorksheetStore].[WorksheetID]
	    INNER JOIN [Store] ON [Store].[ID] = [WorksheetStore].[StoreID]
    WHERE	(A.[Style] <> 330 OR (A.[Style] = 330 AND [WorksheetStore].[Originator] <> 0)) AND A.[Status] <= 7

SELECT Cast(A.[ID] AS NVARCHAR) AS [WorksheetRef], A.[ID], A.[Style], A.[Status], A.[MasterRef], A.[WorksheetID], A.[Title], A.[EffectiveDate],
		STUFF((SELECT ', ' + B.[SingleStoreName] FROM #WSTemp AS B WHERE [B].[ID]= A.[ID] FOR XML PATH ('')), 1, 1, '' ) AS [StoreName],
		STUFF((SELECT ', ' + B.[SingleStoreID] FROM #WSTemp AS B WHERE [B].[ID]= A.[ID] FOR XML PATH ('')), 1, 1, '' ) AS [StoreID]
	FROM #WSTemp AS A
    GROUP BY A.[ID], A.[Style], A.[Status], A.[MasterRef], A.[WorksheetID], A.[Title], A.[EffectiveDate]

DROP TABLE #WSTemp");

        private static string SqlGetWorksheets =
            string.Format(@"WITH cte_data_worksheet
            AS (
              SELECT 
                WS.[ID], WS.[Style], WS.[Status], WS.[MasterRef], WS.[WorksheetID], WS.[Title], WS.[EffectiveDate],
                [Store].[Name] AS [SingleStoreName], 
                CAST([Store].[ID] AS NVarchar) AS [SingleStoreID] 
              FROM 
                (SELECT 
                    [ID], 
                    [Style], 
                    [Status], 
                    null AS [MasterRef], 
                    [Worksheet].[ID] As [WorksheetID], 
                    [Title], 
                    [EffectiveDate] 
                  FROM 
                    [Worksheet] WITH (NOLOCK) 
                  WHERE [Style] IN ({0})
                  UNION 
                  SELECT
		            [Worksheet].[ID], 
                    [Style], 
                    [Status], 
                    ISnull([WorksheetHeader_MasterPO].[MasterPO], ''), 
                    [Worksheet].[ID] As [WorksheetID], 
                    [Title], 
                    [EffectiveDate] 
                  FROM 
                    [Worksheet] WITH (NOLOCK) 
                    INNER JOIN [Worksheetheader_Purchaseorder] ON [Worksheetheader_Purchaseorder].[WorksheetID] = [Worksheet].[ID] 
                    LEFT JOIN [Worksheetheader_MasterPO] ON [Worksheetheader_Purchaseorder].[MasterPOID] = [Worksheetheader_MasterPO].[ID] 
                  WHERE [Style] = {1}
                ) AS WS 
                INNER JOIN [WorksheetStore] ON WS.[WorksheetID] = [WorksheetStore].[WorksheetID] 
                INNER JOIN [Store] ON [Store].[ID] = [WorksheetStore].[StoreID] 
              WHERE (WS.[Style] <> {2} OR (WS.[Style] = {3} AND [WorksheetStore].[Originator] <> 0)) 
                    AND WS.[Status] <= {4}                   
            ) 
            SELECT 
              Cast(cte_ws.[ID] AS NVARCHAR) AS [WorksheetRef], 
              cte_ws.[ID], 
              cte_ws.[Style], 
              cte_ws.[Status], 
              cte_ws.[MasterRef], 
              cte_ws.[WorksheetID], 
              cte_ws.[Title], 
              cte_ws.[EffectiveDate], 
              STUFF((SELECT ', ' + B.[SingleStoreName] FROM cte_data_worksheet AS B WHERE [B].[ID] = cte_ws.[ID] FOR XML PATH ('')), 1, 1, '') AS [StoreName], 
              STUFF((SELECT ', ' + B.[SingleStoreID] FROM cte_data_worksheet AS B WHERE [B].[ID] = cte_ws.[ID] FOR XML PATH ('')), 1, 1, '') AS [StoreID] 
            FROM 
              cte_data_worksheet cte_ws
            @where_clause
            GROUP BY 
              cte_ws.[ID], 
              cte_ws.[Style], 
              cte_ws.[Status], 
              cte_ws.[MasterRef], 
              cte_ws.[WorksheetID], 
              cte_ws.[Title], 
              cte_ws.[EffectiveDate]",
              // Get worksheet by style
              String.Join(",", new int[]
              {
                  251, 252, 303, 304, 308, 320, 330, 200, 501, 261, 351, 321, 322
              }),
              340,
              330,
              330,
              7
            );

        /// <summary>
        /// Selects worksheets with status 1 whose style is any WorksheetStyle enum value. The
        /// numbers are read from the enum once at type initialization, so a new enum member widens
        /// the list with no SQL change. Each row also gets a Select column of 0.
        /// </summary>
        private static readonly string SqlSelectWorksheetToApprove = @"
SELECT ID, 0 as [Select], [Status], Style, Title, EffectiveDate FROM Worksheet  WITH (NOLOCK)
WHERE status = 1  
AND [Style] in (" + string.Join(",", Enum.GetValues(typeof(WorksheetStyle)).Cast<int>()) + @") 
ORDER BY ID";

        /// <summary>
        /// Same selection as SqlSelectWorksheetToApprove, except that the status is
        /// WorksheetStatus.toacknowledge, interpolated as its integer value.
        /// </summary>
        private static readonly string SqlSelectWorksheetToAcknowledge = $@"
SELECT ID, 0 as [Select], [Status], Style, Title, EffectiveDate FROM Worksheet  WITH (NOLOCK)
WHERE status = {(int)WorksheetStatus.toacknowledge} 
AND [Style] in ( {string.Join(",", Enum.GetValues(typeof(WorksheetStyle)).Cast<int>())}) 
ORDER BY ID";

        // New implement for method GetWorkhseetDownloadItemsByWorksheetIdAsync
        private static string sqlSelectWorksheetDownloaditemsByWorksheetId = String.Concat(@"SELECT wsui.ID,wsui.ItemID,Item.ItemLookupCode,Item.Description ", sqlQryStoreAvailability, @" From
        Worksheet_ItemUpdate wsui WITH (NOLOCK) inner join Item on wsui.itemID=item.ID ", string.Format(sqlJoinGC, "wsui", "item", "Item"), @"
        where wsui.worksheetID=@worksheetId");


        /// <summary>
        /// Batch prefix shared by both purchase-order queries. It builds #Wksh340POPlanner with one
        /// summed percentage per ItemTax ID, but only when the session has no such table yet;
        /// otherwise the existing table is reused unchanged. UNION drops duplicate (ID, TaxID)
        /// pairs, so a tax entered in two slots counts once: TaxID01=3 and TaxID02=3 (5%) plus
        /// TaxID03=4 (2%) give 7. Null or unmatched slots fall out at the inner join, and an ID
        /// with no matching slot gets no row, leaving TaxPercent 0.
        /// </summary>
        private const string qryTaxRate = @"IF OBJECT_ID('tempdb..#Wksh340POPlanner') IS NULL
        SELECT A.ID, SUM([Tax].[Percentage]) AS [TaxRate] INTO #Wksh340POPlanner FROM (
        SELECT [ID],[TaxID01] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID02] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID03] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID04] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID05] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID06] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID07] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID08] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID09] AS [TaxID] FROM [ItemTax] UNION
        SELECT [ID],[TaxID10] AS [TaxID] FROM [ItemTax] )A
        INNER JOIN [TAX] ON A.[TaxID]=[TAX].[ID] GROUP BY A.ID;";
        // New implement for method GetWorksheetItemTaxByWorksheetIdAsync
        private static string SqlSelectWorksheetItemTaxByWorksheetId = String.Concat(@"SELECT i.ItemLookupCode, i.Description, wip.* ", sqlQryStoreAvailability, @" FROM Worksheet_ItemTax wip WITH (NOLOCK)
            INNER JOIN Item i ON i.ID = wip.ItemID ", string.Format(sqlJoinGC, "wip", "i", "Item"), @"
            WHERE wip.WorksheetID = @WorksheetID");

        // New implement for method GetWorksheetPurchaseOrderChargesByWorksheetIdAsync
        private static string sqlSelectWorkSheetPO_ChargesByWorksheetId = String.Concat(qryTaxRate, @"SELECT wp.ID,wp.WorkSheetId,C.[Code] AS [ItemLookupCode], WP.[ItemDescription],
        WP.QuantityOrdered as Quantity,WP.Price,Isnull(WP.QuantityOrdered,0)*Isnull(WP.Price,0) as Extended, WP.[TaxRate],WP.ITEMID,WP.DETAILID,WP.STOREID,ISNULL([tx].[TaxRate],0) AS [TaxPercent] 
        FROM  Worksheet_PurchaseOrder WP 
        LEFT OUTER JOIN #Wksh340POPlanner [tx] ON CAST([WP].[TaxRate] AS INT)=[tx].[ID]
        INNER JOIN [POA_CHARGE] C WITH (NOLOCK) ON WP.ItemID=-C.ID 
         WHERE WP.WorksheetID= @WorksheetId ");

        // New implement for method GetWorksheetPurchaseOrderByWorksheetIdAsync
        private static string sqlSelectWorkSheetPOByWorksheetId = String.Concat(qryTaxRate, @"SELECT wp.ID,wp.WorkSheetId,I.[ItemLookupCode], WP.[ItemDescription], it.Description AS TaxDescription, 
        WP.OrderNumber,WP.QuantityOrdered as Quantity,WP.Price,Isnull(WP.QuantityOrdered,0)*Isnull(WP.Price,0) as Extended, WP.[TaxRate],WP.ITEMID,WP.DETAILID,WP.STOREID,
        CASE WHEN [tx].[TaxRate] IS NULL then 0 else [tx].[TaxRate] end AS [TaxPercent] ", sqlQryStoreAvailability, @" FROM
        Worksheet_PurchaseOrder WP 
        LEFT OUTER JOIN ItemTax it ON CAST([WP].[TaxRate] AS INT)=[it].[ID]
        LEFT OUTER JOIN #Wksh340POPlanner [tx] ON CAST([WP].[TaxRate] AS INT)=[tx].[ID]
        INNER JOIN ITEM I WITH (NOLOCK) ON WP.ItemID=I.ID ", String.Format(sqlJoinGC, "WP", "i", "Item"), " WHERE WP.WorksheetID= @WorksheetId ");


        // New implement for method GetWorksheetUpdateItemPricesByIdAsync
        private const string SqlSelectWorksheetUpdateItemPricesById = "SELECT wsup.* FROM WorksheetUpdateItemPrices wsup WITH (NOLOCK) WHERE ID = @ID";
        /// <summary>
        /// ProfitMargin is (Price - Cost) / Price rounded to 4 places, dividing by 1 when Price is
        /// 0: Price 10 and Cost 7 give 0.3, while Price 0 and Cost 5 give -5.
        /// GetWorksheetUpdateItemPricesViewByWorksheetIdAsync overwrites this value afterwards.
        /// TaxID comes from ItemDynamic for the store on the ws alias from sqlJoinGC, so it is null
        /// when the item has no dynamic row for that store.
        /// </summary>
        private string SqlSelectWorksheetUpdateItemPricesViewByWorksheetId = String.Concat(@"SELECT i.ItemLookupCode, i.Description, i.DateCreated, i.WebItem, ProfitMargin = ROUND(((wuip.Price - wuip.Cost) /CASE WHEN wuip.Price=0 THEN 1 ELSE WUIP.PRICE END), 4),id.TaxID, wuip.* ", sqlQryStoreAvailability, @" FROM WorksheetUpdateItemPrices wuip WITH (NOLOCK) 
            INNER JOIN Item i ON i.ID = wuip.ItemID ", string.Format(sqlJoinGC, "wuip", "i", "Item"), @"
            LEFT OUTER JOIN [ItemDynamic] id ON ws.[StoreID] =id.[StoreID] AND i.[ID]=id.[ItemID]
            WHERE wuip.WorksheetID = @WorksheetID");
        /// <summary>
        /// Returns price rows without the GlobalCatalog join, with ProfitMargin fixed at 0 and
        /// StoreAvailability fixed at 1, so each item appears once however many stores the
        /// worksheet has.
        /// </summary>
        private string SqlSelectWorksheetUpdateItemStaticPrices_351_ViewByWorksheetId = @"SELECT i.ItemLookupCode, i.Description, 0 AS [ProfitMargin], wuip.* ,1 AS [StoreAvailability]
            FROM WorksheetUpdateItemPrices wuip WITH (NOLOCK) 
            INNER JOIN Item i ON i.ID = wuip.ItemID 
            WHERE wuip.WorksheetID = @WorksheetID";

        // New implement for method GetWorksheetUpdateItemPricesRegularAsync
        private string SqlSelectWorksheetUpdateItemPricesRegular = @"
                SELECT	[Item].[ItemLookupCode], [Item].[Description], [Item].[TaxID], [Item].[Cost], [Item].[MSRP], [Item].[Price] AS [OldPrice],
		                [Worksheet_ItemPrice].* , 1 AS [StoreAvailability]
                FROM	[Worksheet_ItemPrice] WITH (NOLOCK) 
		                INNER JOIN [Item] ON [Item].[ID] = [Worksheet_ItemPrice].[ItemID]
                WHERE	[Worksheet_ItemPrice].[WorksheetID] = @WorksheetID";

        // New implement for method GetWorksheetRestockingInfoAsync
        private string SqlSelectWorksheetUpdateItemRestockingInfo = @"
                SELECT	[Item].[ItemLookupCode], [Item].[Description], [Item].[TaxID], 
		                [Worksheet_ItemRestock].*, [Item].[RestockLevel] AS [OldRestockLevel], 
                        [Item].[ReorderPoint] AS [OldReorderPoint], 1 AS [StoreAvailability]
                FROM	[Worksheet_ItemRestock] WITH (NOLOCK) 
		                INNER JOIN [Item] ON [Item].[ID] = [Worksheet_ItemRestock].[ItemID]
                WHERE	[Worksheet_ItemRestock].[WorksheetID] = @WorksheetID";

        // New implement for method GetWorksheetHistoryByWorksheetIdAsync
        private const string SqlSelectWorksheetHistoryByWorksheetId = "SELECT * FROM WorksheetHistory WITH (NOLOCK) WHERE WorksheetID = @WorksheetID";

        // New implement for method GetWorksheetItemDiscountByWorksheetIdAsync
        private static string SqlSelectWorksheetItemDiscountByWorksheetId = @"SELECT i.ItemLookupCode, i.Description, wid.*, wid.QuantityDiscountID AS [NewQuantityDiscountID], 1 AS [StoreAvailability]
            FROM Worksheet_ItemDiscount wid WITH (NOLOCK)
            INNER JOIN Item i ON i.ID = wid.ItemID
            WHERE wid.WorksheetID = @WorksheetID";

        // New implement for method GetWorksheetItemBlockSalesByWorksheetIdAsync
        private static string SqlSelectWorksheetItemBlockSalesByWorksheetId = @"SELECT i.ItemLookupCode, i.Description, wis.*, 1 AS [StoreAvailability]
            FROM Worksheet_ItemBlockSales wis WITH (NOLOCK)
            INNER JOIN Item i ON i.ID = wis.ItemID
            WHERE wis.WorksheetID = @WorksheetID";

        // New implement for method GetWorksheetSupplierListByIdAsync
        private string sqlSelectWS_SupplierListByWorksheetID = @"SELECT	[Item].[ID] AS [ItemID],
		                [Worksheet_SupplierList].[WorksheetID],
		                [Worksheet_SupplierList].[ID],
		                [Worksheet_SupplierList].[SupplierListID],
		                [Item].[ItemLookupCode],
		                [Item].[Description],
		                [Supplier].[SupplierName],
		                [SupplierList].[MinimumOrder] AS [CurrentMinimumOrder],
		                [SupplierList].[Cost] AS [CurrentCost],
		                [SupplierList].[ReorderNumber] AS [CurrentReorderNumber],
		                [SupplierList].[MasterPackQuantity] AS [CurrentMasterPackQuantity],
		                [POA_Item].[TaxGroupID] AS [CurrentTaxRate],

		                [Worksheet_SupplierList].[MinimumOrder] AS [SL_MinimumOrder],
		                [Worksheet_SupplierList].[Cost] AS [SL_Cost],
		                [Worksheet_SupplierList].[ReorderNumber] AS [SL_ReorderNumber],
		                [Worksheet_SupplierList].[MasterPackQuantity] AS [SL_MasterPackQuantity],
		                [Worksheet_SupplierList].[TaxRate] AS [SL_TaxRate],
		                [ItemTax].[Description] AS [TaxDescription],

                        1 AS [StoreAvailability]
		 
                FROM [Worksheet_SupplierList] WITH (NOLOCK)
	                INNER JOIN (( [SupplierList]	INNER JOIN [Supplier] ON [SupplierList].[SupplierID] = [Supplier].[ID])
								                    INNER JOIN [Item] ON [SupplierList].[ItemID] = [Item].[ID]
								                    LEFT OUTER JOIN [POA_Item] ON [Item].[ID] = [POA_Item].[ID])
	                ON [Worksheet_SupplierList].[SupplierListID] = [SupplierList].[ID]
                    LEFT OUTER JOIN [ItemTax] ON [Worksheet_SupplierList].[TaxRate] = [ItemTax].[ID]
	
	                WHERE [Worksheet_SupplierList].[WorksheetID] = @WorksheetID ORDER BY [Item].[ItemLookupCode]";

        // New implement for method GetWorksheetSupplierUpdateByIdAsync
        private const string sqlSelectWS_SupplierUpdateByID = @"SELECT WorkSheet_SupplierUpdate.WorksheetID as WorkSheetID, WorkSheet_SupplierUpdate.ID,
         WorkSheet_SupplierUpdate.SupplierID,Supplier.Code as SupplierCode,Supplier.[SupplierName] as SupplierName,
		 Supplier.ContactName as SupplierContract,Supplier.PhoneNumber as SupplierPhone,
		 ISNULL(POA_Supplier.TaxGroupID, 0 ) as TaxGroupID, ISNULL(POA_Supplier.MinOrderValue, 0 ) as MinOrderValue		 
		 FROM Worksheet_SupplierUpdate WITH (NOLOCK)
		 INNER JOIN Supplier ON WorkSheet_SupplierUpdate.SupplierID = Supplier.ID
		 LEFT JOIN POA_Supplier ON POA_Supplier.ID = Supplier.ID
         WHERE WorkSheet_SupplierUpdate.WorksheetID= @WorksheetID ORDER BY SupplierCode";

        /// <summary>
        /// Supplies the connection string for every connection opened here and for both helper
        /// query objects.
        /// </summary>
        private readonly IConnectionStringFactory _csf;
        /// <summary>
        /// Called only from the parallel margin pass, so it receives concurrent calls.
        /// </summary>
        private readonly IItemTaxAndProfitMarginCalculator _itemTaxProfitMarginCalc;
        /// <summary>
        /// Created in the constructor. GetQuantityDiscountAsync and GetQuantityDiscountsByTypeAsync
        /// delegate to it.
        /// </summary>
        private readonly IQuantityDiscountQueries _quantityDiscountQueries;
        /// <summary>
        /// Created in the constructor. GetSchedulesAsync delegates to it.
        /// </summary>
        private readonly IItemQueries _itemQueries;

        /// <summary>
        /// Only the factory and the calculator are injected. The two helper query objects are built
        /// here on the same factory, so they read from the same database.
        /// </summary>
        public WorksheetQueries(IConnectionStringFactory csf, IItemTaxAndProfitMarginCalculator itemTaxAndProfitMargin)
        {
            _csf = csf;
            _itemTaxProfitMarginCalc = itemTaxAndProfitMargin;
            _quantityDiscountQueries = new QuantityDiscountQueries(_csf);
            _itemQueries = new ItemQueries(_csf);
        }

        /// <summary>
        /// Loads the supplier named on the worksheet's purchase-order header. It returns null when
        /// there is no header or the supplier ID matches no row. With several headers, TOP 1
        /// without ORDER BY leaves the choice of row to the server.
        /// </summary>
        async Task<SupplierModel> IWorksheetQueries.LoadSupplierAsync(int worksheetId)
        {
            string sqlLoadSupplier = "SELECT * FROM SUPPLIER WITH (NOLOCK) WHERE [ID]=(SELECT TOP 1 [SupplierID] FROM\r\n                WorksheetHeader_PurchaseOrder WHERE [WorksheetID]=@WorksheetID)";

            // Each call uses its own connection, disposed when the using block ends. Dapper's
            // QueryAsync buffers by default, so the returned sequences stay readable after the
            // connection closes.
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<SupplierModel>(sqlLoadSupplier,
                    new { WorksheetID = worksheetId });
            }
        }

        // New implement for method GetWorksheetStoresAsync
        async Task<IEnumerable<WorksheetStoreModel>> IWorksheetQueries.GetWorksheetStoresAsync()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // ORDER BY ID DESC returns the highest IDs first.
                return await sql.QueryAsync<WorksheetStoreModel>(SqlSelectWorksheetStores);
            }
        }

        // New implement for method GetWorksheetByIdAsync
        async Task<WorksheetModel> IWorksheetQueries.GetWorksheetByIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no worksheet has that ID.
                return await sql.QueryFirstOrDefaultAsync<WorksheetModel>(SqlSelectWorksheetById,
                    new { ID = worksheetId });
            }
        }

        // New implement for method GetWorksheetStoresByWorksheetIdAsync
        async Task<IEnumerable<WorksheetStoreModel>> IWorksheetQueries.GetWorksheetStoresByWorksheetIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<WorksheetStoreModel>(SqlSelectWorksheetStoresByWorksheetId,
                    new { WorksheetID = worksheetId });
            }
        }

        // New implement for method GetWorksheetUpdateItemPricesViewByWorksheetIdAsync
        async Task<IEnumerable<WorksheetUpdateItemPricesView>> IWorksheetQueries.GetWorksheetUpdateItemPricesViewByWorksheetIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The rows are materialized first, so the margin pass below edits the same objects
                // that are returned.
                var r = await sql.QueryAsync<WorksheetUpdateItemPricesView>(SqlSelectWorksheetUpdateItemPricesViewByWorksheetId,
                    new { WorksheetID = worksheetId });

                //do this to ensure latest tax profit calcs.
                r.AsParallel().ForAll(x =>
                {
                    // Rows are processed in parallel, and ForAll returns only after every row is
                    // done, so r is complete before the return. The calculator's margin replaces
                    // the SQL-rounded one, using the row's TaxID and the Price and Cost read
                    // through WorksheetUpdateItemPricesModel.
                    x.ProfitMargin = _itemTaxProfitMarginCalc.GetProfitMarginAsync(x.TaxID, ((WorksheetUpdateItemPricesModel)x).Price, ((WorksheetUpdateItemPricesModel)x).Cost);
                });

                return r;
            }
        }

        /// <summary>
        /// Returns the same view type from the static-price query, with no recalculation pass, so
        /// ProfitMargin stays 0.
        /// </summary>
        async Task<IEnumerable<WorksheetUpdateItemPricesView>> IWorksheetQueries.GetWorksheet351UpdateItemPricesRegularViewByWorksheetIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<WorksheetUpdateItemPricesView>(SqlSelectWorksheetUpdateItemStaticPrices_351_ViewByWorksheetId,
                    new { WorksheetID = worksheetId });
            }
        }


        // New implement for method GetWorksheetUpdateItemPricesRegularAsync
        async Task<IEnumerable<WorksheetUpdateItemPricesView>> IWorksheetQueries.GetWorksheetUpdateItemPricesRegularAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // OldPrice, Cost, MSRP and TaxID come from the Item row itself rather than a store
                // table, and StoreAvailability is fixed at 1.
                return await sql.QueryAsync<WorksheetUpdateItemPricesView>(SqlSelectWorksheetUpdateItemPricesRegular,
                    new { WorksheetID = worksheetId });
            }
        }

        // New implement for method GetWorksheetRestockingInfoAsync
        async Task<IEnumerable<WorksheetUpdateItemRestockModel>> IWorksheetQueries.GetWorksheetRestockingInfoAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // OldRestockLevel and OldReorderPoint carry the current Item values beside the
                // worksheet's new ones.
                return await sql.QueryAsync<WorksheetUpdateItemRestockModel>(SqlSelectWorksheetUpdateItemRestockingInfo,
                    new { WorksheetId = worksheetId });
            }
        }

        // New implement for method GetWorksheetHistoryByWorksheetIdAsync
        async Task<IEnumerable<WorksheetHistoryModel>> IWorksheetQueries.GetWorksheetHistoryByWorksheetIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The query has no ORDER BY, so rows come back in no guaranteed order.
                return await sql.QueryAsync<WorksheetHistoryModel>(SqlSelectWorksheetHistoryByWorksheetId,
                    new { WorksheetID = worksheetId });
            }
        }

        // New implement for method GetWorksheetUpdateItemPricesByIdAsync
        async Task<WorksheetUpdateItemPricesModel> IWorksheetQueries.GetWorksheetUpdateItemPricesByIdAsync(int worksheetUpdateItemPricesId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Looks up a single WorksheetUpdateItemPrices row by its own ID, not by worksheet;
                // returns null when it is absent.
                return await sql.QueryFirstOrDefaultAsync<WorksheetUpdateItemPricesModel>(SqlSelectWorksheetUpdateItemPricesById,
                    new { ID = worksheetUpdateItemPricesId });
            }
        }

        // New implement for method GetWorkhseetDownloadItemsByWorksheetIdAsync
        async Task<IEnumerable<WorksheetDownloadItemModel>> IWorksheetQueries.GetWorkhseetDownloadItemsByWorksheetIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Each item row carries StoreAvailability from the shared GlobalCatalog join and
                // repeats once per worksheet store.
                return await sql.QueryAsync<WorksheetDownloadItemModel>(sqlSelectWorksheetDownloaditemsByWorksheetId,
                    new { worksheetId = worksheetId });
            }
        }

        // New implement for method GetWorksheetItemTaxByWorksheetIdAsync
        async Task<IEnumerable<WorksheetItemSalesTaxView>> IWorksheetQueries.GetWorksheetItemTaxByWorksheetIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns ItemLookupCode and Description with every Worksheet_ItemTax column, plus
                // StoreAvailability per worksheet store.
                return await sql.QueryAsync<WorksheetItemSalesTaxView>(SqlSelectWorksheetItemTaxByWorksheetId,
                    new { WorksheetID = worksheetId });
            }
        }

        // New implement for method GetWorksheetPurchaseOrderByWorksheetIdAsync
        async Task<IEnumerable<WorksheetPurchaseOrderModel>> IWorksheetQueries.GetWorksheetPurchaseOrderByWorksheetIdAsync(int worksheetPurchaseId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Builds the tax temp table first if the session lacks it, then lists item lines.
                // Extended is QuantityOrdered × Price with nulls counted as 0: 3 units at 2.50
                // give 7.50, and a null quantity gives 0. TaxRate is cast to int and matched
                // against ItemTax for TaxDescription and against the temp table for TaxPercent.
                return await sql.QueryAsync<WorksheetPurchaseOrderModel>(sqlSelectWorkSheetPOByWorksheetId,
                    new { WorksheetId = worksheetPurchaseId });
            }
        }

        /// <summary>
        /// Passes null, so the query runs without a caller transaction. The cast to
        /// IWorksheetQueries is required because the overload is an explicit interface member.
        /// </summary>
        Task<IEnumerable<WorksheetPurchaseOrderModel>> IWorksheetQueries.GetWorksheetPurchaseOrderChargesByWorksheetIdAsync(int worksheetPurchaseId)
        {
            return (this as IWorksheetQueries).GetWorksheetPurchaseOrderChargesByWorksheetIdAsync(null, worksheetPurchaseId);
        }

        /// <summary>
        /// Difference is this accept transaction.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="worksheetPurchaseId"></param>
        /// <returns></returns>
        async Task<IEnumerable<WorksheetPurchaseOrderModel>> IWorksheetQueries.GetWorksheetPurchaseOrderChargesByWorksheetIdAsync(IMeldadexTransactionContext context, int worksheetPurchaseId)
        {

            // A context that holds a connection but no transaction still falls through to a new
            // private connection.
            if (context?.Transaction != null)
            {
                // Runs on the caller's connection inside its transaction and leaves the connection
                // open for the caller. #Wksh340POPlanner lasts as long as that session, so a
                // second call on the same connection reuses the table from the first. Charge lines
                // match POA_CHARGE on ItemID = -C.ID, so charge 4 appears on a line as ItemID -4,
                // and positive item IDs never match.
                return await context.Connection.QueryAsync<WorksheetPurchaseOrderModel>(sqlSelectWorkSheetPO_ChargesByWorksheetId,
                   new { WorksheetId = worksheetPurchaseId }, context.Transaction);
            }
            else
            {
                using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
                {
                    await sql.OpenAsync();
                    // Runs the same query outside any transaction on a connection opened and
                    // disposed here.
                    return await sql.QueryAsync<WorksheetPurchaseOrderModel>(sqlSelectWorkSheetPO_ChargesByWorksheetId,
                        new { WorksheetId = worksheetPurchaseId });
                }
            }
        }

        // New implement for method GetWorksheetSupplierListByIdAsync
        async Task<IEnumerable<WorkSheet_SupplierList>> IWorksheetQueries.GetWorksheetSupplierListByIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Pairs current SupplierList, Supplier and POA_Item values (Current*) with the
                // worksheet's proposed ones (SL_*), ordered by ItemLookupCode. A worksheet row
                // whose supplier-list entry, supplier or item is missing is dropped by the inner
                // joins.
                return await sql.QueryAsync<WorkSheet_SupplierList>(sqlSelectWS_SupplierListByWorksheetID,
                    new { WorksheetId = worksheetId });
            }
        }

        // New implement for method GetWorksheetSupplierUpdateByIdAsync
        async Task<IEnumerable<WorkSheet_SupplierUpdate>> IWorksheetQueries.GetWorksheetSupplierUpdateByIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // TaxGroupID and MinOrderValue become 0 when the supplier has no POA_Supplier row;
                // rows are ordered by supplier code.
                return await sql.QueryAsync<WorkSheet_SupplierUpdate>(sqlSelectWS_SupplierUpdateByID,
                    new { WorksheetId = worksheetId });
            }
        }

        // New implement for method GetAllWorksheetsAsync
        async Task<IEnumerable<WorksheetViewModel>> IWorksheetQueries.GetAllWorksheetsAsync()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns one row per worksheet after grouping, with store names and IDs as
                // comma-separated strings.
                return await sql.QueryAsync<WorksheetViewModel>(sqlGetAllWorksheets);
            }
        }

        /// <summary>
        /// Both filters are optional: style must match exactly, and effectiveDate is an inclusive
        /// lower bound.
        /// </summary>
        async Task<IEnumerable<WorksheetViewModel>> IWorksheetQueries.GetWorksheetsByStyleAsync(
            int? style = null,
            DateTime? effectiveDate = null
        )
        {
            // An empty string removes the @where_clause token entirely, so with no filters every
            // worksheet the template admits is returned.
            string whereClause = string.Empty;

            // Stays null when no filter is set; Dapper then sends no parameters, and the
            // unfiltered SQL needs none.
            object whereParam = null;

            // Style 340 with a date returns only style-340 worksheets effective on or after that
            // date.
            if (style.HasValue && effectiveDate.HasValue)
            {
                whereClause = "WHERE cte_ws.Style = @Style AND cte_ws.EffectiveDate >= @EffectiveDate";
                // Each branch builds its own anonymous object so that exactly the parameters named
                // in its clause are sent.
                whereParam = new
                {
                    Style = style,
                    EffectiveDate = effectiveDate
                };
            }
            else if (style.HasValue)
            {
                whereClause = "WHERE cte_ws.Style = @Style";
                whereParam = new { Style = style };
            }
            else if (effectiveDate.HasValue)
            {
                whereClause = "WHERE cte_ws.EffectiveDate >= @EffectiveDate";
                whereParam = new { EffectiveDate = effectiveDate };
            }

            // Plain text substitution of the token. Only the fixed clause strings above are
            // spliced in, while the style and date values travel as parameters.
            string query = SqlGetWorksheets.Replace("@where_clause", whereClause);


            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<WorksheetViewModel>(query, whereParam);
            }
        }

        async Task<IEnumerable<WorksheetModel>> IWorksheetQueries.GetWorkSheetForApprove()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns rows ordered by ID.
                return await sql.QueryAsync<WorksheetModel>(SqlSelectWorksheetToApprove);
            }
        }

        async Task<string> IWorksheetQueries.GetWorksheetMasterPONumber(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Convert.ToString turns the null from a missing header row into an empty string,
                // and ISNULL already maps a header without a master PO to '', so both cases return
                // "". With several headers, the first row the server returns wins.
                return Convert.ToString(await sql.QueryFirstOrDefaultAsync(typeof(string), @"SELECT iSNULL(MasterPO,'') AS MASTERPO FROM WorksheetHeader_PurchaseOrder WPO WITH (NOLOCK)
                                LEFT OUTER JOIN WORKSHEETHEADER_MASTERPO  WM ON WM.ID = WPO.MasterPOID
                                WHERE WPO.WorksheetID = @worksheetID",
                  new { worksheetID = worksheetId }));
            }
        }

        async Task<IEnumerable<WorksheetModel>> IWorksheetQueries.GetWorkSheetForAcknowledge()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<WorksheetModel>(SqlSelectWorksheetToAcknowledge);
            }
        }

        async Task<string> IWorksheetQueries.GetPlannerTypeAsync(int worksheetID)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // ISNULL yields 'I' when the row's PlannerType is null, but when there is no row
                // at all ExecuteScalarAsync returns null.
                return await sql.ExecuteScalarAsync<string>(@"SELECT ISNULL([PlannerType],'I') FROM [Worksheet_POLaterDisburse] WITH (NOLOCK) WHERE [WorksheetID]=@WorksheetID",
                    new { worksheetID = worksheetID });
            }
        }

        // New implement for method GetWorksheetItemBlockSalesByWorksheetIdAsync
        async Task<IEnumerable<Worksheet_ItemBlockSalesModel>> IWorksheetQueries.GetWorksheetItemBlockSalesByWorksheetIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // StoreAvailability is hard-coded to 1, since this query has no GlobalCatalog
                // join.
                return await sql.QueryAsync<Worksheet_ItemBlockSalesModel>(SqlSelectWorksheetItemBlockSalesByWorksheetId,
                    new { worksheetId = worksheetId });
            }
        }

        /// <summary>
        /// get schedule from item data
        /// </summary>
        /// <returns></returns>
        async Task<List<IdAndName>> IWorksheetQueries.GetSchedulesAsync()
        {
            // Materializes the helper's sequence into a List.
            return (await _itemQueries.GetSchedulesAsync()).ToList();
        }

        // New implement for method GetWorksheetItemDiscountByWorksheetIdAsync
        async Task<IEnumerable<Worksheet_ItemDiscountModel>> IWorksheetQueries.GetWorksheetItemDiscountByWorksheetIdAsync(int worksheetId)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // NewQuantityDiscountID starts as a copy of the current QuantityDiscountID, and
                // StoreAvailability is fixed at 1.
                return await sql.QueryAsync<Worksheet_ItemDiscountModel>(SqlSelectWorksheetItemDiscountByWorksheetId,
                    new { worksheetId = worksheetId });
            }
        }

        // New implement for method GetQuantityDiscountAsync
        Task<QuantityDiscountModel> IWorksheetQueries.GetQuantityDiscountAsync(int ID)
        {
            // Passes straight through to the helper; no connection is opened here.
            return _quantityDiscountQueries.GetQuantityDiscountByIdAsync(ID);
        }

        async Task<List<IdAndName>> IWorksheetQueries.GetQuantityDiscountsByTypeAsync(params QuantityDiscountType[] types)
        {
            // Projects each discount to IdAndName from its ID and Description.
            return (await _quantityDiscountQueries.GetQuantityDiscountsByTypeAsync(types)).Select(e => new IdAndName(e.ID, e.Description)).ToList();
        }

        /// <summary>
        /// Quantity discounts of type 0 are pricing tables; the others are head office's own.
        /// </summary>
        async Task<UserDiscountModel[]> IWorksheetQueries.GetUserDiscountsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // CASE maps Type 0 to DiscountType 2 and any other Type, including null, to 1:
                // Type 0 gives 2 and Type 5 gives 1. Rows are ordered by Description.
                var rows = await sql.QueryAsync<UserDiscountModel>(
                    "SELECT ID AS Id, Description AS Name, CASE WHEN Type = 0 THEN 2 ELSE 1 END AS DiscountType FROM QuantityDiscount ORDER BY Description");
                // Returns an empty array when the table has no rows.
                return rows.ToArray();
            }
        }
    }
}
