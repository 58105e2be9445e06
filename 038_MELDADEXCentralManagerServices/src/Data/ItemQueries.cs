/*
 * Reads item, item-class, supplier-list, serial and per-store data from SQL Server. Each
 * IItemQueries member either opens its own SqlConnection from the injected connection-string
 * factory or runs on a caller's connection and transaction. It runs a SQL text held in a constant
 * or built inline, then maps rows with Dapper or fills a DataSet through SqlDataAdapter. Many list
 * queries merge Item rows with ItemClass rows through UNION ALL, turning ClassType 0, 1 and 2 into
 * ItemType 2, 8 and 4 so both share one column layout. Templates carry {n} slots or #tokens that
 * each call fills with optional joins, filter text and comma-joined id lists.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.RMSPOP.Common;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Manager.Services.Extensions;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>
    /// All interface members are implemented explicitly, so callers reach them only through an
    /// IItemQueries reference. The only other members are the constructor and one private query
    /// builder, and the single field is the connection-string factory, so calls may come in any
    /// order.
    /// </summary>
    public sealed class ItemQueries : IItemQueries
    {
        private const string SqlItemAsCompForLMAndAssemblyItemById =
              "select A.* From (" + @"
            Select '' as Name, A.ID As 'ItemID',0 As Points, A.ItemLookupCode As Code, A.ItemLookupCode As 'ItemLookupCode' , A.Inactive , 
            A.ItemType,A.Description ,    SubString(A.ExtendedDescription,0,1000) as 'ExtendedDescription' , 
            A.SubDescription1 as 'SubDescription1' ,A.SubDescription2 as 'SubDescription2',A.SubDescription3 as 'SubDescription3' ,   A.Quantity ,
            A.Quantity - A.QuantityCommitted as 'AvailableQuantity' ,A.Weight, A.Price ,     A.PriceA as 'PriceA' , A.PriceB as 'PriceB' , A.PriceC as 'PriceC' , 
            A.LastCost as 'LastCost' , A.LastSold as 'LastSold' ,    A.Cost , A.MSRP ,A.DepartmentID, A.CategoryID, 
            A.BinLocation, A.QuantityCommitted,    A.ReplacementCost, A.RestockLevel, A.SerialNumberCount, A.SupplierID, A.TareWeight, A. TareWeightPercent,A.ReorderPoint,   
            A.LastReceived,A.LastUpdated, A.SyncGuid, A.BarcodeFormat, A.Notes, A.SalePrice, A.SaleStartDate, A.SaleEndDate      
            From Item A     Left Join Department D On D.ID = A.DepartmentID    Left Join Category C On C.ID = A.CategoryID    
            Left Join Supplier S On S.ID = A.SupplierID    LEFT JOIN SupplierList SL ON SL.SupplierID = A.SupplierId AND A.ID = SL.ItemID    
            Union All    
            Select  Distinct '' as Name,  A.ID as 'ItemID', 0 As Points, A.ItemLookupCode As Code, A.ItemLookupCode As 'ItemLookupCode' , 0 As Inactive ,    
            Case A.ClassType When 0 Then 2 When 1 Then 8 When 2 Then  4  End as ItemType, A.Description ,    ''  As 'ExtendedDescription' , A.SubDescription1 as 'SubDescription1' , 
            A.SubDescription2 as 'SubDescription2' , A.SubDescription3 as 'SubDescription3' ,    0 As 'Quantity', 0 as 'AvailableQuantity',0 As Weight, 0 AS Price ,      
            0 As PriceA , 0 As PriceB , 0 As PriceC , 0 As LastCost , NULL As LastSold ,    A.Cost, 0 As MSRP, 0 as DepartmentID, 0 as CategoryID, 
            '' As BinLocation, 0 As QuantityCommitted,    0 As ReplacementCost, 0 As RestockLevel, 0 As SerialNumberCount, 0 As SupplierID, 0 As TareWeight, 0 As TareWeightPercent, 
            0 As ReorderPoint,    0 As LastReceived, 0 As LastUpdated , A.SyncGuid, 0 AS BarcodeFormat, '' AS Notes, 0 AS SalePrice, '' AS SaleStartDate, '' AS SaleEndDate   
            From ItemClass A    Left Join Department D On D.ID = A.DepartmentID    
            Left Join Category C On C.ID = A.CategoryID    Left Join Supplier S On S.ID = A.SupplierID) A where ItemID = @ItemID and ItemType = @ItemType";

        /// <summary>
        /// The {0} slot lands inside IN (…) as raw SQL text, so whatever fills it must already be a
        /// comma-separated list of quoted literals. One Item row comes back per matching code.
        /// </summary>
        private const string SqlItemAsCompForLMAndAssemblyItemByItemLookupCode =
            "SELECT '' as Name, * FROM Item WHERE ItemLookupCode IN ({0})";

        /// <summary>
        /// Lists the components of one ItemClass with data from their Item rows. The component's
        /// own ItemClassComponent.Quantity is returned as AvailableQty while Item.Quantity keeps
        /// the name Quantity, and Item.ItemType is renamed ItemTypeID. Rows are sorted by lookup
        /// code.
        /// </summary>
        private const string SqlItemAsCompForLMAndAssemblyItemByItemClassID =
            @"SELECT A.ID , A.ItemClassID , A.ItemID , I.ItemLookupCode As Code, I.ItemLookupCode, I.Description , 
        I.Quantity, I.ExtendedDescription, I.QuantityCommitted, I.Cost,A.Quantity As 'AvailableQty', A.Detail1 , A.Detail2 , A.Detail3 , A.Price, I.ItemType As ItemTypeID 
        From ItemClassComponent A Inner Join Item I On I.ID = A.ItemID WHERE (A.ItemClassID = @ItemClassID)  ORDER BY I.ItemLookupCode";

        private const string SqlNumberOtherItemsWithSameCode = @"
SELECT COUNT(*)
FROM
(SELECT ItemLookupCode FROM Item WHERE ItemLookupCode = @ItemLookupCode AND ID <> @ItemID
UNION
SELECT Alias AS ItemLookupCode FROM Alias WHERE Alias = @ItemLookupCode
UNION
SELECT ItemLookupCode FROM ItemClass WHERE ItemLookupCode = @ItemLookupCode) TempUnion
";

        /// <summary>
        /// The full Item row for one ID. NumberFormat becomes '' and ItemCannotBeRet,
        /// ItemCannotBeSold, IsAutogenerated and DeleteZeroBalanceEntry become 0 when NULL, so
        /// those columns never reach the mapped ItemModel as NULL.
        /// </summary>
        private const string SqlItemModelById =
                        @"SELECT [BinLocation],[BuydownPrice],[BuydownQuantity],[CommissionAmount],[CommissionMaximum],[CommissionMode],[CommissionPercentProfit],[CommissionPercentSale],[Description],[FoodStampable],[HQID],[ItemNotDiscountable],[LastReceived],[LastUpdated],[Notes],[QuantityCommitted],[SerialNumberCount],[TareWeightPercent],[ID],[ItemLookupCode],[DepartmentID],[CategoryID]
      ,[MessageID],[Price],[PriceA],[PriceB],[PriceC],[SalePrice],[SaleStartDate],[SaleEndDate],[QuantityDiscountID],[TaxID],[ItemType],[Cost],[Quantity],[ReorderPoint],[RestockLevel],[TareWeight],[SupplierID],[TagAlongItem],[TagAlongQuantity],[ParentItem],[ParentQuantity],[BarcodeFormat],[PriceLowerBound],[PriceUpperBound],[PictureName],[LastSold],[ExtendedDescription]
      ,[SubDescription1],[SubDescription2],[SubDescription3],[UnitOfMeasure],[SubCategoryID],[QuantityEntryNotAllowed],[PriceMustBeEntered],[BlockSalesReason],[BlockSalesAfterDate],[Weight],[Taxable],[DBTimeStamp],[BlockSalesBeforeDate],[LastCost],[ReplacementCost],[WebItem],[BlockSalesType],[BlockSalesScheduleID],[SaleType],[SaleScheduleID],[Consignment],[Inactive],[LastCounted]
      ,[DoNotOrder],[MSRP],[DateCreated],[Content],[UsuallyShip]
      ,ISNULL(NumberFormat,'') as [NumberFormat]
      ,ISNULL(ItemCannotBeRet,0) as [ItemCannotBeRet]
      ,ISNULL(ItemCannotBeSold,0) as[ItemCannotBeSold]
      ,ISNULL(IsAutogenerated,0) as[IsAutogenerated]
      ,[IsGlobalvoucher]
      ,ISNULL(DeleteZeroBalanceEntry,0) as[DeleteZeroBalanceEntry]
      ,[TenderID]
      ,[SyncGuid]
  FROM Item WHERE ID = @ItemID";

        /// <summary>
        /// Cost-only read. Only ID and Cost are selected, so every other ItemModel property stays
        /// at its default when this text is used.
        /// </summary>
        private const string SqlCostItemModelById =
        @"SELECT [ID],[Cost]
  FROM Item WHERE ID = @ItemID";

        private const string SqlItemLookupCodeById =
            "SELECT ItemLookupCode FROM Item WHERE ID = @ItemID";

        /// <summary>
        /// One row per ItemClassComponent link of the item, giving the parent class's lookup code
        /// and a type letter from ClassType (0→M, 1→A, 2→LM). An item that belongs to three classes
        /// yields three rows; an item that belongs to none yields no rows.
        /// </summary>
        private const string SqlGetMemeberOf =
@"
            SELECT CASE I.CLassType WHEN 0 THEN 'M' WHEN 1 THEN 'A' WHEN 2 THEN 'LM' END AS Type, I.ItemLookupCode AS ItemLookupCode
            FROM ItemClassComponent AS Comp INNER JOIN
                    ItemClass AS I ON Comp.ItemClassID = I.ID
            WHERE (Comp.ItemID = @ItemID)";

        /// <summary>
        /// Takes the newest LastUpdated among the item's PurchaseOrderEntry rows. When the item has
        /// none, no row comes back and the caller receives null.
        /// </summary>
        private const string SqlSelectLastOrdered =
            @"SELECT TOP (1) LastUpdated as LastOrdered FROM PurchaseOrderEntry WHERE ItemID=@ItemID Order by LastUpdated DESC";

        /// <summary>
        /// Takes SnapShotLastCost from the item's ItemDynamic row with the highest DBTimeStamp.
        /// There is no StoreID filter, so the newest row of any store wins.
        /// </summary>
        private const string SqlSelectLastCost =
            @"SELECT TOP (1) SnapShotLastCost as Cost FROM ItemDynamic WHERE ItemID=@ItemID ORDER BY DBTimeStamp DESC";

        /// <summary>
        /// Open quantity on purchase documents: ordered minus received, over POD_OrderEntry lines
        /// with EntryType 2 whose order has DocType 0 or 2 and a Status other than 5. Each SUM is
        /// wrapped in ISNULL, so no matching lines gives 0 − 0 = 0. Example: lines of 10 ordered/4
        /// received and 6/6 give 16 − 10 = 6.
        /// </summary>
        private const string SqlSelectOnOrder =
@"SELECT ISNULL(SUM(POE.QUANTITY),0)- ISNULL(SUM(POE.QtyReceived), 0 )  FROM POD_OrderEntry POE join POD_Order PO on POE.OrderID = PO.ID WHERE (PO.DocType = 0 OR PO.DocType = 2)  AND PO.Status <> 5 AND POE.EntryType=2 AND POE.EntryID=@ItemID";

        /// <summary>
        /// The same ordered-minus-received sum as SqlSelectOnOrder, restricted to DocType 3
        /// documents whose Status is not 5.
        /// </summary>
        private const string SqlSelectTransferOut =
@"SELECT ISNULL(SUM(POE.Quantity), 0 )- ISNULL(SUM(POE.QtyReceived), 0 )  FROM POD_OrderEntry POE join POD_Order PO on POE.OrderID = PO.ID WHERE (PO.DocType = 3 AND PO.Status <> 5) AND POE.EntryType=2 AND POE.EntryID=@ItemID";

        /// <summary>
        /// Description is renamed Name so Dapper can fill IdAndName; rows are sorted by that text.
        /// </summary>
        private const string SqlSelectSchedules =
            @"SELECT [ID],[Description] as [Name] FROM Schedule ORDER BY [Description]";

        /// <summary>
        /// Message text is renamed Name for IdAndName, and rows are filtered by the message ID
        /// passed in.
        /// </summary>
        private const string SqlItemMessages =
            @"SELECT [ID], Message as [Name] FROM ItemMessage Where ID = @MessageID";

        /// <summary>
        /// Substitute links for one item, each carrying the substitute item's code, description and
        /// price. The INNER JOIN drops any link whose SubstituteItemID has no Item row.
        /// </summary>
        private const string SqlSelectSubstituteSummaries =
            @"
            SELECT s.ID, s.ItemID, s.SubstituteItemID, s.SyncGuid, si.ItemLookupCode, si.Description, si.Price FROM Substitute s
            INNER JOIN Item si ON si.ID = s.SubstituteItemID
            WHERE s.ItemID = @ItemID";

        /// <summary>
        /// Projects a single Item into the SubstituteSummary shape. ID here is the item's own ID,
        /// not a Substitute row ID, and ItemID/SubstituteItemID are not selected.
        /// </summary>
        private const string SqlSelectSubstituteDetails =
                    @"SELECT si.ID, si.ItemLookupCode, si.Description, si.Price FROM Item si 
            WHERE si.ID = @ItemID";

        /// <summary>
        /// At most one ItemDynamic row for the store and item pair; all columns are returned.
        /// </summary>
        private const string SqlSelectItemDynamic =
            "SELECT TOP 1 * FROM ItemDynamic WHERE StoreID = @StoreID AND ItemID = @ItemID";

        /// <summary>
        /// One row per store that has ItemDynamic data for the item, limited to tax, price, sale,
        /// bound, buydown and reorder columns.
        /// </summary>
        private const string SqlSelectItemDynamicByItemID =
            "SELECT StoreID,ItemID,TaxID,Price,PriceLevelA,PriceLevelB,PriceLevelC,MSRP,SalePrice,SaleStartDate,SaleEndDate,SalePrice,LowerBound,UpperBound,BuydownPrice,BuydownQuantity,ReorderPoint,RestockLevel FROM ItemDynamic WHERE ItemID = @ItemID";

        /// <summary>
        /// Every ItemDynamic row of one store, all columns.
        /// </summary>
        private const string SqlSelectItemDynamicByStore =
            "SELECT * FROM ItemDynamic WHERE StoreID = @StoreID";

        /// <summary>
        /// Component items of one ItemClass, found through ItemClassComponent and sorted by lookup
        /// code. GetItemViewsAsync uses this when it receives a non-zero parent ID.
        /// </summary>
        private const string sqlSelectItemViewForComponentItem = @"SELECT '' as Name, A.ID As 'ItemID',0 As Points, A.ItemLookupCode As Code, A.ItemLookupCode As 'ItemLookupCode' , A.Inactive , 
            A.ItemType,A.Description , A.SubDescription1 as 'SubDescription1' ,A.SubDescription2 as 'SubDescription2',A.SubDescription3 as 'SubDescription3' ,   A.Quantity ,
            A.Quantity - A.QuantityCommitted as 'AvailableQuantity' ,A.Weight, A.Price ,     A.PriceA as 'PriceA' , A.PriceB as 'PriceB' , A.PriceC as 'PriceC' , 
            A.LastCost as 'LastCost' , A.LastSold as 'LastSold' ,    A.Cost , A.MSRP ,A.DepartmentID, A.CategoryID, 
            A.BinLocation, A.QuantityCommitted,    A.ReplacementCost, A.SerialNumberCount, A.SupplierID, A.TareWeight, A. TareWeightPercent,   
            A.LastReceived,A.LastUpdated,A.SyncGuid FROM Item A INNER JOIN ItemClassComponent ON A.ID = ItemClassComponent.ItemID WHERE ItemClassComponent.ItemClassID = @ItemClassID ORDER BY ItemLookUpCode";

        /// <summary>
        /// The full list of items and item classes, sorted by lookup code. Department and category
        /// names fall back to '' and the supplier name to ''. Reorder Number, whose column name
        /// contains a space, comes from the SupplierList row of the item's own supplier. The Type
        /// text maps ItemType 0–9 to short letters. For ItemClass rows, ID doubles as ItemID and
        /// the stock and price columns are zeros.
        /// </summary>
        private const string SqlSelectItemsView = @"SELECT  ItemView.*,IsNull(D.Name,'') As Department
	        ,IsNull(C.Name , '') As Category, SL.ReorderNumber AS 'Reorder Number', S.Code AS SupplierCode,   IsNull(S.SupplierName ,'') As 'SupplierName'  From (
            Select A.ID As 'ID', A.ID As 'ItemID',0 As Points, A.ItemLookupCode As Code, A.ItemLookupCode As 'ItemLookupCode' , A.Inactive , 
	        A.ItemType As 'ItemTypeID',   Case A.ItemType When 0 Then ''      When 1 Then 'S/N'     When 2 Then 'M'     When 3 Then 'K'     When 4 Then 'LM'     When 5 Then 'G'     When 6 Then 'W'    When 7 Then 'NI'     When 8 Then 'A'    When 9 Then 'V' End As 'Type' 
	        , A.ItemType,A.Description , A.SubDescription1 as 'SubDescription1' ,A.SubDescription2 as 'SubDescription2'
	        ,A.SubDescription3 as 'SubDescription3' ,   A.Quantity As 'QuantityOnHand',A.Quantity - A.QuantityCommitted as 'AvailableQuantity' ,A.Weight, A.Price ,     A.PriceA as 'PriceA' 
	        , A.PriceB as 'PriceB' , A.PriceC as 'PriceC' , A.LastCost as 'LastCost' , A.LastSold as 'LastSold' ,    A.Cost , A.MSRP ,  A.DepartmentID, A.CategoryID
	        , A.BinLocation, A.QuantityCommitted,    A.ReplacementCost,  A.SerialNumberCount, A.SupplierID, A.TareWeight, A. TareWeightPercent, A.LastReceived, A.LastUpdated , A.SyncGuid   
            From Item A
        Union All 
Select  Distinct A.ID As 'ID', A.ID as 'ItemID', 0 As Points, A.ItemLookupCode As Code, A.ItemLookupCode As 'ItemLookupCode' , 0 As Inactive ,    
	Case A.ClassType When 0 Then 2 When 1 Then 8 When 2 Then  4  End As 'ItemTypeID',    Case  A.ClassType When 0 Then 'M'    When 1 Then 'A' When 2 Then 'LM' End as 'Type' 
	, Case A.ClassType When 0 Then 2 When 1 Then 8 When 2 Then  4  End as ItemType  , A.Description , A.SubDescription1 as 'SubDescription1' 
	, A.SubDescription2 as 'SubDescription2' , A.SubDescription3 as 'SubDescription3' ,    0 As 'QuantityOnHand', 0 as 'AvailableQuantity',0 As Weight, 0 AS Price ,      0 As PriceA 
	, 0 As PriceB , 0 As PriceC , 0 As LastCost , NULL As LastSold ,    A.Cost, 0 As MSRP, A.DepartmentID, A.CategoryID, '' As BinLocation, 0 As QuantityCommitted,    0 As ReplacementCost
	, 0 As SerialNumberCount, A.SupplierID, 0 As TareWeight, 0 As TareWeightPercent,    0 As LastReceived, 0 As LastUpdated, A.SyncGuid
From ItemClass A ) as ItemView
Left Join Department D On D.ID = ItemView.DepartmentID    
Left Join Category C On C.ID = ItemView.CategoryID    
Left Join Supplier S On S.ID = ItemView.SupplierID    
LEFT JOIN SupplierList SL ON SL.SupplierID = ItemView.SupplierId AND ItemView.ID = SL.ItemID 

ORDER BY ItemLookupCode";

        private const string SqlSelectAliasById = "SELECT * FROM Alias WHERE ID = @ID";

        /// <summary>
        /// The {0} slot takes an optional inactive filter that ends in AND, and {1} takes the
        /// comma-joined department IDs. When {0} is empty, the WHERE starts directly with the IN
        /// test.
        /// </summary>
        private const string SqlSelectItemsByItemByDepartmentIds = "SELECT * FROM Item WHERE {0} DepartmentID IN ({1})";

        private const string SqlSelectItemsByItemByCategoryIds = "SELECT * FROM Item WHERE {0} CategoryID IN ({1})";

        /// <summary>
        /// Same slot layout as the department and category texts. Columns are qualified with [Item]
        /// so the supplier variants stay unambiguous.
        /// </summary>
        private const string SqlSelectItemsByItemBySupplierIds =
            "SELECT [Item].* FROM [Item] WHERE {0} [Item].[SupplierID] IN ({1})";

        /// <summary>
        /// Matches items through any of their SupplierList entries, not only their primary
        /// supplier. An item listed under two of the requested suppliers comes back twice.
        /// </summary>
        private const string SqlSelectItemsByItemBySupplierList =
            "SELECT [Item].* FROM Item INNER JOIN [SupplierList] [SL] ON [Item].[ID]=[SL].[ItemID] WHERE {0} [SL].[SupplierID] IN ({1})";

        /// <summary>
        /// Lean variant that returns only ID, DepartmentID and Inactive, read WITH (NOLOCK). An
        /// ItemModel mapped from it has every other property at its default.
        /// </summary>
        private const string SqlSelectDepartmentIdItemsByDepartmentIds = "SELECT [ID], [DepartmentID], [Inactive] FROM [dbo].[Item] WITH (NOLOCK) WHERE {0} DepartmentID IN ({1})";

        private const string SqlSelectCategoryIdItemsByCategoryIds = "SELECT [ID], [CategoryID], [Inactive] FROM [dbo].[Item] WITH (NOLOCK) WHERE {0} CategoryID IN ({1})";

        private const string SqlSelectSupplierIdItemsBySupplierIds =
            "SELECT [ID], [SupplierID], [Inactive] FROM [dbo].[Item] WITH (NOLOCK) WHERE {0} [dbo].[Item].[SupplierID] IN ({1})";

        /// <summary>
        /// Lean supplier-list variant that returns only ID and Inactive; it repeats an item once
        /// per matching SupplierList row, like the full variant.
        /// </summary>
        private const string SqlSelectIDItemsBySupplierList =
            "SELECT [Item].[ID], [Item].[Inactive] FROM [dbo].[Item] WITH (NOLOCK) INNER JOIN [dbo].[SupplierList] [SL] ON [dbo].[Item].[ID]=[SL].[ItemID] WHERE {0} [SL].[SupplierID] IN ({1})";

        /// <summary>
        /// Filter template for worksheets. Before the {n} slots are filled,
        /// GetItemQueryByFilterCondition swaps the #tokens for optional joins and the alias column.
        /// Then {0} takes the caller's filter, {1} the inactive clause, {2} the tax column, {3} the
        /// store column and {4} the optional ItemDynamic join. The outer SELECT A.* lets the filter
        /// refer to computed names such as Available, TaxID and StoreID. SubString starting at 0
        /// makes SQL Server return at most 999 characters of ExtendedDescription.
        /// </summary>
        private const string SqlSelectItemsByItemFilter =
            @"SELECT A.* FROM (
        Select '' as Name, A.ID as ItemID, A.ID , 0 As Points, A.ItemLookupCode As Code, A.ItemLookupCode As 'ItemLookupCode', A.Inactive, 
        A.ItemType, A.Description ,SubString(A.ExtendedDescription,0,1000) as 'ExtendedDescription', 
        A.SubDescription1 as 'SubDescription1', A.SubDescription2 as 'SubDescription2', A.SubDescription3 as 'SubDescription3', A.Quantity,
        A.Quantity - A.QuantityCommitted as 'Available', A.Weight, A.Price, A.PriceA as 'PriceA', A.PriceB as 'PriceB', A.PriceC as 'PriceC', 
        A.LastCost as 'LastCost', A.LastSold as 'LastSold', A.Cost, A.MSRP, A.DepartmentID, A.CategoryID, 
        A.BinLocation, A.QuantityCommitted, A.ReplacementCost, A.RestockLevel, A.SerialNumberCount, A.SupplierID, A.TareWeight, A.TareWeightPercent, A.ReorderPoint,   
        A.LastReceived, A.LastUpdated, A.BlockSalesType, A.BlockSalesAfterDate, A.BlockSalesBeforeDate, A.BlockSalesReason, A.ItemNotDiscountable, A.Notes,	
        A.PriceLowerBound , A.PriceUpperBound , A.WebItem, A.DateCreated, {2} AS TaxID,{3} AS [StoreID], #AliasSelect
        From Item A
        {4}
        #DepartmentJoin
        #CategoryJoin
        #SupplierJoin
        #AliasJoin
        #TaxJoin
        )A WHERE {0} {1}";

        /// <summary>
        /// ItemClass rows matched by raw filter text in {0}; Status is always 0.
        /// </summary>
        private const string SqlSelectMatrixItemsByItemFilter =
                @"SELECT 0 as 'Status', IC.ID,IC.ItemLookupCode,IC.Description FROM ItemClass IC where {0}";

        private const string SqlSelectMatrixItemsByItemByDepartmentIds = @"SELECT 0 as 'Status', IC.ID,IC.ItemLookupCode,IC.Description FROM ItemClass IC 
                                    WHERE IC.DepartmentID IN ({0})";

        private const string SqlSelectMatrixItemsByItemByCategoryIds = @"SELECT 0 as 'Status', IC.ID,IC.ItemLookupCode,IC.Description FROM ItemClass IC 
                                    WHERE IC.CategoryID IN ({0})";

        private const string SqlSelectMatrixItemsByItemBySupplierIds = @"SELECT 0 as 'Status', IC.ID,IC.ItemLookupCode,IC.Description FROM ItemClass IC 
                                    WHERE IC.SupplierID IN ({0})";

        /// <summary>
        /// {0} takes comma-joined ItemClass IDs and {1} an optional AND clause on
        /// [Item].[Inactive]. The inner subquery finds the component item IDs of those classes.
        /// </summary>
        private const string SqlSelectMatrixCompItemsByItemIds = @"SELECT * FROM Item WHERE ID IN (SELECT ItemID FROM ItemClassComponent where ItemClassID IN ({0})) {1} ";

        /// <summary>
        /// Base SELECT for supplier-list worksheets, without a WHERE; callers append one. ID is
        /// fixed at 0. Each editable value appears twice, once under a Current… name and once under
        /// its own name, so every row starts with both copies equal. TaxGroupID is NULL when the
        /// item has no POA_Item row.
        /// </summary>
        private const string sqlSelectSupplierListByID =
          @"SELECT 0 AS ID,SupplierList.ID AS SupplierListID,SupplierList.SupplierID,Item.ID as ItemID,Item.ItemLookupCode,Item.Description,Supplier.SupplierName,
        SupplierList.MinimumOrder AS CurrentMinimumOrder,SupplierList.Cost AS CurrentCost,SupplierList.ReorderNumber AS CurrentReorderNumber,
        SupplierList.MasterPackQuantity AS CurrentMasterPackQuantity,[POA_Item].[TaxGroupID] AS CurrentTaxRate,SupplierList.MinimumOrder,SupplierList.Cost,
        SupplierList.ReorderNumber,SupplierList.MasterPackQuantity,[POA_Item].[TaxGroupID],
        Item.Price
        FROM SupplierList JOIN Supplier ON SupplierList.SupplierID = Supplier.ID 
        JOIN Item ON SupplierList.ItemID = Item.ID 
        LEFT OUTER JOIN [POA_Item] ON [Item].[ID]=[POA_Item].[ID]";

        /// <summary>
        /// Suffix appended to sqlSelectSupplierListByID to limit it to one item.
        /// </summary>
        private const string sqlSelectSupplierListByItemID =
            @"WHERE Item.ID = @ItemID  ORDER BY Item.ItemLookupCode";

        /// <summary>
        /// The SupplierList row of the item's primary supplier. The join requires
        /// SupplierList.SupplierID to equal Item.SupplierID for the same item.
        /// </summary>
        private const string SqlSelectPrimarySupplierListByItemID =
            @"
            SELECT SupplierList.* FROM SupplierList WITH (NOLOCK) 
            INNER JOIN Item WITH (NOLOCK) ON Item.SupplierID = SupplierList.SupplierID AND Item.ID = SupplierList.ItemID
            WHERE Item.ID = @ID";

        private const string SqlItemsByItemLookupCode =
            "SELECT * FROM Item WHERE ItemLookupCode = @ItemLookupCode";

        /// <summary>
        /// Counts POA_Item rows that carry this item ID.
        /// </summary>
        private const string SqlNumberOtherPOAItemsWithIDCode =
@"SELECT COUNT(*) FROM POA_Item WHERE ID = @ItemID";

        /// <summary>
        /// Counts GlobalCatalog rows that carry this SyncGuid, in any table or store.
        /// </summary>
        private const string SqlGlobalCatlogRecordsWithSync =
@"SELECT COUNT(*) FROM GlobalCatalog WHERE SyncGuid = @ItemSyncID";

        /// <summary>
        /// The subquery picks one ItemID for the alias. When no alias matches, it yields NULL and
        /// the comparison matches no Item row.
        /// </summary>
        private const string SqlItemsByAlias = "SELECT * FROM Item WHERE ID = (select TOP(1) ItemID from Alias where Alias = @Alias)";

        /// <summary>
        /// Lookup codes of items whose reorder number matches the LIKE pattern on a SupplierList
        /// row of a supplier other than the item's own.
        /// </summary>
        private const string sqlSelectItemsBySecondarySupplierReorderNumber =
                    @"SELECT Item.ItemLookupCode FROM Item
        INNER JOIN SupplierList ON SupplierList.ItemID = Item.ID WHERE (SupplierList.ReorderNumber LIKE @ReorderNumber AND SupplierList.SupplierID <> Item.SupplierID)";

        private const string SqlSelectBinLocationById = "SELECT [BinLocation] FROM [Item] WHERE (ID = @ID)";

        /// <summary>
        /// Only source of connection strings. Every self-contained method asks it for one and
        /// disposes its connection before returning.
        /// </summary>
        private readonly IConnectionStringFactory _csf;
        public ItemQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// A ParentItemID of 0 selects the full item and item-class list; any other value lists the
        /// component items of that ItemClass.
        /// </summary>
        async Task<DataSet> IItemQueries.GetItemViewsAsync(int ParentItemID = 0)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The SqlCommand is named sqlAdap. SqlDataAdapter then runs it on the connection
                // opened above.
                var sqlAdap = new SqlCommand();
                sqlAdap.Connection = sql;
                DataSet ds = new DataSet();

                if (ParentItemID == 0)
                {
                    sqlAdap.CommandText = SqlSelectItemsView;
                }
                else
                {
                    sqlAdap.CommandText = sqlSelectItemViewForComponentItem;
                    sqlAdap.Parameters.AddWithValue("@ItemClassID", ParentItemID);
                }

                SqlDataAdapter da = new SqlDataAdapter(sqlAdap);
                // Fill runs synchronously and puts the rows in the DataSet's first table. Because
                // the connection is already open, Fill leaves it open, and the using block closes
                // it.
                da.Fill(ds);

                return ds;
            }
        }

        /// <summary>
        /// Reads the item's ItemExt row; the result is null when the item has none.
        /// </summary>
        async Task<ItemModelExt> IItemQueries.GetItemsExt(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<ItemModelExt>(
                    @"SELECT * FROM [ItemExt] WHERE [ItemID] = @ItemID",
                    new { ItemID = itemId });
            }
        }

        /// <summary>
        /// Builds an item-list query in two stages. C# interpolation first inserts the parts known
        /// now: optional DISTINCT, TaxID column, basic filter and lookup-code WHERE. The doubled
        /// braces leave {0}–{3} for the Args call. basicFilter goes only into the Item branch, so
        /// ItemClass rows are never filtered by it. A non-empty ItemlookupCode limits the outer
        /// result to that code. With isMatrixKind set, it also adds the component items of the
        /// ItemClass that carries that code.
        /// </summary>
        async Task<DataSet> IItemQueries.GetAllOrSingleItemViewsAsync(string ItemlookupCode, bool isMatrixKind, bool includeAliasJoin,
            bool includeItemDynamicJoin, string basicFilter)
        {
            // DISTINCT is added only with the alias join, which otherwise repeats rows of items
            // that have several aliases. TaxID from ItemDynamic is appended only when that table
            // is joined below.
            string sqlSelectItemsView = @$"SELECT {(includeAliasJoin ? " DISTINCT" : string.Empty)} A.ID, A.ItemLookupCode, A.Inactive, A.ItemType,A.ItemTypeText,
            A.Description,A.ExtendedDescription as ExtendedDescription, A.SubDescription1, A.SubDescription2, A.SubDescription3, A.Quantity, A.Quantity - A.QuantityCommitted as Available,
        A.Weight, A.Price, A.PriceA, A.PriceB, A.PriceC, A.LastCost, A.LastSold, A.Cost,
        A.MSRP, A.DepartmentID, A.CategoryID, A.SupplierID,A.ReorderPoint,A.RestockLevel,
        A.BinLocation, A.QuantityCommitted, A.ReplacementCost, A.SerialNumberCount,
        A.TareWeight, A.TareWeightPercent, A.LastReceived, DateCreated, A.LastUpdated,A.SyncGuid        
        , IsNull(D.code,'') As DepartmentCode, IsNull(D.Name,'') As Department, IsNull(C.Code , '') As CategoryCode, IsNull(C.Name , '') As Category
        ,S.SupplierName as Supplier,SL.ReorderNumber, WebItem 
        --A.SourceTable
        {(includeItemDynamicJoin ? ", ID.TaxID" : string.Empty)}{{0}} FROM ( SELECT A.ID, A.ItemLookupCode, A.Inactive, A.ItemType,
        Case A.ItemType When 0 Then '' When 1 Then 'S/N' When 2 Then 'M' When 3 Then 'K' When 4 Then 'LM' When 5 Then 'G'  
        When 6 Then 'W' When 7 Then 'NI' When 8 Then 'A' When 9 Then 'V' End As [ItemTypeText],A.Description,
        SubString(A.ExtendedDescription, 0, 1000) as ExtendedDescription, A.SubDescription1, A.SubDescription2, A.SubDescription3, A.Quantity, A.Quantity - A.QuantityCommitted as Available,
        A.Weight, A.Price, A.PriceA, A.PriceB, A.PriceC, A.LastCost, A.LastSold, A.Cost,
        A.MSRP, A.DepartmentID, A.CategoryID, A.SupplierID,A.ReorderPoint,A.RestockLevel,
        A.BinLocation, A.QuantityCommitted, A.ReplacementCost, A.SerialNumberCount,
        A.TareWeight, A.TareWeightPercent, A.LastReceived, A.LastUpdated,A.SyncGuid, A.DateCreated, A.WebItem, A.TaxID 
        --, 'Item' AS SourceTable 
        {{1}} FROM ITEM A WITH (NOLOCK)
        {{2}}
        {(basicFilter != null ? (" WHERE " + basicFilter) : string.Empty)}
        UNION ALL
        SELECT A.ID, A.ItemLookupCode, 0 As Inactive,Case A.ClassType When 0 Then 2 When 1 Then 8 When 2 Then  4  End as ItemType,
        Case  A.ClassType When 0 Then 'M' When 1 Then 'A' When 2 Then 'LM' End AS [ItemTypeText],
        A.Description, null as ExtendedDescription, A.SubDescription1, A.SubDescription2, A.SubDescription3, 0 as Quantity, 0 as Available,
         0 As[Weight], A.Price, 0 as PriceA, 0 as PriceB, 0 as PriceC, 0 as LastCost, null as LastSold, A.Cost,
         0 as MSRP, A.DepartmentID, A.CategoryID,
         A.SupplierID,0 AS [ReorderPoint],0 AS [RestockLevel],'' As BinLocation, null as QuantityCommitted, 0 as ReplacementCost, 0 as SerialNumberCount,
        0 as TareWeight, 0 as TareWeightPercent, null as LastReceived, null as LastUpdated, A.SyncGuid, NULL AS DateCreated, 0 AS WebItem, A.TaxID 
        --'ItemClass' AS SourceTable
        {{3}} FROM ITEMCLASS A WITH (NOLOCK)
         )AS A
		LEFT OUTER JOIN Department D WITH (NOLOCK) ON A.DepartmentID=D.ID LEFT OUTER JOIN Category C WITH (NOLOCK) ON C.ID=A.CategoryID
		LEFT OUTER JOIN SUPPLIER S WITH (NOLOCK) ON A.SupplierID= S.ID LEFT OUTER JOIN SupplierList SL WITH (NOLOCK) ON A.SupplierID=SL.SupplierID AND A.ID= SL.ItemID     
        {(includeItemDynamicJoin ? (" LEFT OUTER JOIN ItemDynamic ID WITH (NOLOCK) ON A.ID=ID.ItemID ") : string.Empty)}
        {(string.IsNullOrEmpty(ItemlookupCode) ? string.Empty : ("WHERE A.ITEMLOOKUPCODE= @ItemLookupCode " + (isMatrixKind ? " OR A.ID IN " +
        "(SELECT Item.ID FROM ITEM WITH (NOLOCK)INNER JOIN ITEMCLASSCOMPONENT ICC WITH (NOLOCK) ON ITEM.ID=ICC.ITEMID INNER JOIN ITEMCLASS IC WITH (NOLOCK) ON ICC.ITEMCLASSID=IC.ID WHERE IC.ITEMLOOKUPCODE=@ItemLookupCode)" : string.Empty)))}
        ORDER BY A.[ItemLookupCode]";

            // The using declaration keeps the connection until the method ends; it is opened
            // synchronously.
            using var sql = new SqlConnection(_csf.GetConnectionString());
            sql.Open();
            string qry = sqlSelectItemsView;
            // The four values fill, in order: the outer Alias column, the Item-branch Alias
            // column, the Alias join and the ItemClass-branch NULL alias. All four are empty or
            // all four are present, so both UNION ALL branches keep the same column count.
            var sqlAdap = new SqlCommand(qry.Args
                (includeAliasJoin ? ",A.Alias" : "",
                includeAliasJoin ? ",Alias.Alias" : "",
                includeAliasJoin ? "LEFT OUTER JOIN [Alias] WITH (NOLOCK) ON [Alias].[ItemID]=[A].[ID]" : "",
                includeAliasJoin ? ",null As Alias" : ""), sql);
            // The parameter is added only when ItemlookupCode is non-empty, the same test that
            // decides whether the SQL refers to @ItemLookupCode at all.
            if (!string.IsNullOrEmpty(ItemlookupCode))
            {
                sqlAdap.Parameters.AddWithValue("@ItemLookupCode", ItemlookupCode);
            }

            // 300 seconds, because this query scans every item and item class.
            sqlAdap.CommandTimeout = 300;
            SqlDataAdapter da = new SqlDataAdapter(sqlAdap);
            var ds = new DataSet();
            da.Fill(ds);
            // SyncGuid becomes the primary key only when every row has a distinct value; otherwise
            // setting the key would fail. Example: rows with g1, g1, g2 give 2 distinct values
            // against 3 rows, so no key is set, as happens when the alias join repeats an item.
            if (ds.Tables[0].AsEnumerable().Select(r => r["SyncGuid"]).Distinct().Count() == ds.Tables[0].Rows.Count)
                ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["SyncGuid"] };
            return ds;
        }

        /// <summary>
        /// Runs on the caller's connection and transaction, so the check also sees rows written
        /// earlier in that transaction. The single COUNT row is read with FirstOrDefault and
        /// compared with 0.
        /// </summary>
        async Task<bool> IItemQueries.HasOtherItemWithSameCodeAsync(IMeldadexTransactionContext context, string code, int itemID)
        {
            return (await context.Connection.QueryAsync<int>(
                 SqlNumberOtherItemsWithSameCode,
                 new { ItemLookupCode = code, ItemID = itemID },
                 context.Transaction).ConfigureAwait(false)).FirstOrDefault() > 0;
        }

        /// <summary>
        /// Opens its own connection; the result is null when no Item has this ID.
        /// </summary>
        async Task<ItemModel> IItemQueries.GetItemByIdAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<ItemModel>(
                    SqlItemModelById,
                    new { ItemID = itemId });
            }
        }
        /// <summary>
        /// Not async: it returns Dapper's task directly. The caller must await it before committing
        /// or disposing the context. getCostOnly switches to the ID-and-Cost text.
        /// </summary>
        Task<ItemModel> IItemQueries.GetItemByIdAsync(IMeldadexTransactionContext context, int itemId, bool getCostOnly)
        {
            var qry = getCostOnly ? SqlCostItemModelById : SqlItemModelById;

            return context.Connection.QueryFirstOrDefaultAsync<ItemModel>(
                qry,
                new { ItemID = itemId },
                context.Transaction);
        }

        /// <summary>
        /// Returns null when no Item has the ID.
        /// </summary>
        async Task<string> IItemQueries.GetItemLookupCodeByIdAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<string>(
                    SqlItemLookupCodeById,
                    new { ItemID = itemId });
            }
        }

        /// <summary>
        /// Dapper's QueryAsync buffers rows by default, so the returned sequence can still be
        /// enumerated after the connection is disposed.
        /// </summary>
        async Task<IEnumerable<ItemTypeAndCode>> IItemQueries.GetMemberOfAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<ItemTypeAndCode>(
                    SqlGetMemeberOf,
                    new { ItemID = itemId });
            }
        }

        /// <summary>
        /// Null when the item has no purchase order entries.
        /// </summary>
        async Task<DateTime?> IItemQueries.GetLastOrderedDateAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<DateTime?>(
                    SqlSelectLastOrdered,
                    new { ItemID = itemId });
            }
        }

        async Task<IEnumerable<IdAndName>> IItemQueries.GetSchedulesAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<IdAndName>(
                    SqlSelectSchedules);
            }
        }

        async Task<IEnumerable<SubstituteSummary>> IItemQueries.GetSubstituteSummariesAsync(int itemID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<SubstituteSummary>(
                    SqlSelectSubstituteSummaries,
                    new { ItemID = itemID });
            }
        }

        /// <summary>
        /// Reads a single item in the SubstituteSummary shape, for adding it as a substitute.
        /// </summary>
        async Task<SubstituteSummary> IItemQueries.GetSubstitutesDetailsFromItemAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<SubstituteSummary>(
                    SqlSelectSubstituteDetails, new { ItemID = itemId });
            }
        }

        async Task<IEnumerable<IdAndName>> IItemQueries.GetItemMessagesAsync(int MessageID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<IdAndName>(SqlItemMessages, new { MessageID = MessageID });
            }
        }

        /// <summary>
        /// One entry per store row; empty when no store has ItemDynamic data for the item.
        /// </summary>
        async Task<IEnumerable<ItemDynamicModel>> IItemQueries.GetItemDynamicAsyncByItemID(int itemID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<ItemDynamicModel>(
                     SqlSelectItemDynamicByItemID,
                    new { ItemID = itemID });
            }
        }

        async Task<ItemDynamicModel> IItemQueries.GetItemDynamicAsync(int storeId, int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<ItemDynamicModel>(
                    SqlSelectItemDynamic,
                    new { StoreID = storeId, ItemID = itemId });
            }
        }

        /// <summary>
        /// Transactional overload; it reads through the caller's transaction and opens no
        /// connection of its own.
        /// </summary>
        async Task<ItemDynamicModel> IItemQueries.GetItemDynamicAsync(IMeldadexTransactionContext context, int storeId, int itemId)
        {
            return await context.Connection.QueryFirstOrDefaultAsync<ItemDynamicModel>(
                    SqlSelectItemDynamic,
                    new { StoreID = storeId, ItemID = itemId }, context.Transaction).ConfigureAwait(false);
        }

        async Task<AliasModel> IItemQueries.GetAliasByIdAsync(int aliasId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<AliasModel>(
                        SqlSelectAliasById, new { ID = aliasId });
            }
        }

        /// <summary>
        /// getDepartmentOnly picks the lean ID/DepartmentID/Inactive query. Example: IDs {3, 7}
        /// with excludeInActive set give WHERE [Inactive]=0 AND DepartmentID IN (3,7).
        /// </summary>
        async Task<IEnumerable<ItemModel>> IItemQueries.GetItemByDepartmentIdsAsync(int[] departmentIds, bool excludeInActive, bool getDepartmentOnly)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                var qry = getDepartmentOnly ? SqlSelectDepartmentIdItemsByDepartmentIds : SqlSelectItemsByItemByDepartmentIds;
                return await sql.QueryAsync<ItemModel>(
                    qry.Args(excludeInActive ? " [Inactive]=0 AND " : string.Empty, string.Join(",", departmentIds)));
            }
        }

        /// <summary>
        /// Same pattern as the department lookup, keyed on CategoryID.
        /// </summary>
        async Task<IEnumerable<ItemModel>> IItemQueries.GetItemByCategoryIdsAsync(int[] categoryIds, bool excludeInActive, bool getCategoryOnly)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                var qry = getCategoryOnly ? SqlSelectCategoryIdItemsByCategoryIds : SqlSelectItemsByItemByCategoryIds;
                return await sql.QueryAsync<ItemModel>(
                    qry.Args(excludeInActive ? " [Inactive]=0 AND " : string.Empty, string.Join(",", categoryIds)));
            }
        }

        /// <summary>
        /// Same pattern, keyed on the item's own SupplierID; the inactive test is qualified with
        /// [Item].
        /// </summary>
        async Task<IEnumerable<ItemModel>> IItemQueries.GetItemBySupplierIdsAsync(int[] supplierIds, bool excludeInActive, bool getSupplierOnly)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                var qry = getSupplierOnly ? SqlSelectSupplierIdItemsBySupplierIds : SqlSelectItemsByItemBySupplierIds;
                return await sql.QueryAsync<ItemModel>(
                    qry.Args(excludeInActive ? "[Item].[Inactive]=0 AND " : string.Empty, string.Join(",", supplierIds)));
            }
        }

        /// <summary>
        /// Matches items through SupplierList entries, so an item can appear once per matching
        /// supplier.
        /// </summary>
        async Task<IEnumerable<ItemModel>> IItemQueries.GetItemBySupplierListAsync(int[] supplierIds, bool excludeInActive, bool getSupplierListOnly)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                var qry = getSupplierListOnly ? SqlSelectIDItemsBySupplierList : SqlSelectItemsByItemBySupplierList;
                return await sql.QueryAsync<ItemModel>(
                    qry.Args(excludeInActive ? "[Item].[Inactive]=0 AND " : string.Empty, string.Join(",", supplierIds)));
            }
        }

        /// <summary>
        /// Builds the filter query and then appends a store restriction. With stores null, TaxID
        /// comes from Item, StoreID is the constant 0 and ItemDynamic is not joined. With a stores
        /// array, ItemDynamic is joined, each store row of an item becomes its own row, and TaxID
        /// and StoreID come from that row. A non-empty array also appends AND A.StoreID IN(…):
        /// stores {1, 4} give "… AND A.StoreID IN(1,4)". An empty array keeps the join but no store
        /// restriction.
        /// </summary>
        async Task<IEnumerable<WorksheetItemModel>> IItemQueries.GetItemByItemFilterAsync(string ItemFilter, bool excludeInActive, IEnumerable<string> filterFields, params int[] stores)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                string qry = GetItemQueryByFilterCondition(filterFields);
                // The caller's filter is wrapped in parentheses, so an OR inside it cannot escape
                // the inactive and store clauses joined to it with AND.
                return await sql.QueryAsync<WorksheetItemModel>(
                    qry.Args($"({ItemFilter})",
                        excludeInActive ? " AND A.Inactive=0 " : string.Empty,
                        stores == null ? "[A].[TaxID]" : "[ID].[TaxID]",
                        stores == null ? "0" : "[ID].[StoreID]",
                        stores == null ? string.Empty : "LEFT JOIN ItemDynamic ID ON ID.ItemID = A.ID"
                        ) + (stores?.Length > 0 ? " AND A.StoreID IN(" + string.Join(",", stores) + ")" : string.Empty));
            }
        }

        /// <summary>
        /// The filter text becomes the whole WHERE clause of the ItemClass query.
        /// </summary>
        async Task<IEnumerable<ItemClassModel>> IItemQueries.GetMatrixCompItemByItemFilterAsync(string itemFilter)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<ItemClassModel>(SqlSelectMatrixItemsByItemFilter.Args(itemFilter));
            }
        }

        /// <summary>
        /// Returns the IDs among itemIds that have a GlobalCatalog row for the store with TableName
        /// 'ITEM', matched by SyncGuid. Items without such a row are left out, so callers find the
        /// missing ones by comparing with the input.
        /// </summary>
        async Task<IEnumerable<int>> IItemQueries.GetItemStoreAvailability(int[] itemIds, int storeId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                string qry = "SELECT ITEM.ID FROM" + $@"
                ITEM INNER JOIN GlobalCatalog GC ON GC.SyncGuid=ITEM.SyncGuid AND GC.TableName='ITEM'
                WHERE ITEM.ID IN ({string.Join(",", itemIds)}) AND
                 GC.StoreId=@StoreId";
                return await sql.QueryAsync<int>(qry,
                     new { StoreId = storeId });
            }
        }

        async Task<IEnumerable<ItemClassModel>> IItemQueries.GetMatrixItemByDepartmentIdsAsync(int[] departmentIds)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);

                return await sql.QueryAsync<ItemClassModel>(SqlSelectMatrixItemsByItemByDepartmentIds.Args(string.Join(",", departmentIds)));
            }
        }

        async Task<IEnumerable<ItemClassModel>> IItemQueries.GetMatrixItemByCategoryIdsAsync(int[] categoryIds)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);

                return await sql.QueryAsync<ItemClassModel>(SqlSelectMatrixItemsByItemByCategoryIds.Args(string.Join(",", categoryIds)));
            }
        }

        async Task<IEnumerable<ItemClassModel>> IItemQueries.GetMatrixItemBySupplierIdsAsync(int[] supplierIds)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);

                return await sql.QueryAsync<ItemClassModel>(SqlSelectMatrixItemsByItemBySupplierIds.Args(string.Join(",", supplierIds)));
            }
        }

        /// <summary>
        /// Component items of the given item classes; excludeInactive adds AND [Item].[Inactive]=0
        /// after the subquery.
        /// </summary>
        async Task<IEnumerable<ItemModel>> IItemQueries.GetMatrixCompItemByItemIdsAsync(int[] itemClassIds, bool excludeInactive)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<ItemModel>(SqlSelectMatrixCompItemsByItemIds.Args(string.Join(",", itemClassIds),
                        excludeInactive ? " AND [Item].[Inactive]=0 " : string.Empty));
            }
        }

        /// <summary>
        /// One row per SupplierList entry of items in the departments, so an item with three
        /// suppliers yields three rows.
        /// </summary>
        async Task<IEnumerable<WorkSheet_SupplierList>> IItemQueries.GetItemSupplierListByDepartmentIdsAsync(int[] departmentIds, bool excludeInactive)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<WorkSheet_SupplierList>(
                    $@"{sqlSelectSupplierListByID}
                        WHERE {(excludeInactive ? " [Item].[Inactive]=0 AND " : string.Empty)} Item.DepartmentID in ({string.Join(",", departmentIds)}) ORDER BY Item.ItemLookupCode");
            }
        }

        /// <summary>
        /// Same as the department version, keyed on Item.CategoryID.
        /// </summary>
        async Task<IEnumerable<WorkSheet_SupplierList>> IItemQueries.GetItemSupplierListByCategoryIdsAsync(int[] categoryIds, bool excludeInactive)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<WorkSheet_SupplierList>(
                    $@"{sqlSelectSupplierListByID}
                        WHERE {(excludeInactive ? " [Item].[Inactive]=0 AND " : string.Empty)} Item.CategoryID in ({string.Join(", ", categoryIds)}) ORDER BY Item.ItemLookupCode");
            }
        }

        /// <summary>
        /// Filters on SupplierList.SupplierID, so only the entries of the requested suppliers
        /// appear, not the item's other suppliers.
        /// </summary>
        async Task<IEnumerable<WorkSheet_SupplierList>> IItemQueries.GetItemSupplierListBySupplierIdsAsync(int[] supplierIds, bool excludeInactive)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<WorkSheet_SupplierList>(
                    $@"{sqlSelectSupplierListByID}
                        WHERE {(excludeInactive ? " [Item].[Inactive]=0 AND " : string.Empty)} [SUPPLIERLIST].[SupplierID] IN ({string.Join(", ", supplierIds)}) ORDER BY [Item].[ItemLookupCode]");
            }
        }

        /// <summary>
        /// Sends one batch: it declares a table variable, inserts one row per requested item ID,
        /// then runs the supplier-list SELECT joined to it. The table variable lives only for that
        /// batch, so the DECLARE, INSERTs and SELECT must go in the same command. The filter
        /// applies to derived table A, so it refers to output names such as ItemLookupCode,
        /// Available or Inactive.
        /// </summary>
        async Task<IEnumerable<WorkSheet_SupplierList>> IItemQueries.GetItemSupplierListByItemFiltersAsync(int[] ItemIDs, bool excludeInactive, string filter)
        {
            string qry = $@"SELECT * FROM (SELECT 0 AS ID,SupplierList.ID AS SupplierListID,SupplierList.SupplierID,Supplier.SupplierName,
        SupplierList.MinimumOrder AS CurrentMinimumOrder,SupplierList.Cost AS CurrentCost,SupplierList.ReorderNumber AS CurrentReorderNumber,
        SupplierList.MasterPackQuantity AS CurrentMasterPackQuantity,[POA_Item].[TaxGroupID] AS CurrentTaxRate,SupplierList.MinimumOrder,SupplierList.Cost,
        SupplierList.ReorderNumber,SupplierList.MasterPackQuantity,[POA_Item].[TaxGroupID],
        [Item].[ID] AS [ItemID],[Item].[BinLocation],[Item].[BuydownPrice],[Item].[BuydownQuantity],[Item].[Description],[Item].[LastReceived],[Item].[LastUpdated],[Item].[QuantityCommitted],[Item].[SerialNumberCount],
        [Item].[ItemLookupCode],[Item].[DepartmentID],[Item].[CategoryID],[Price],[PriceA],[Item].[PriceB],[Item].[PriceC],[Item].[SalePrice],[Item].[SaleStartDate],[Item].[SaleEndDate],[Item].[TaxID],
        [Item].[Quantity],[Item].[ReorderPoint],[Item].[RestockLevel],[Item].[LastSold],[Item].[ExtendedDescription],[Item].[SubDescription1],[Item].[SubDescription2],
        [Item].[SubDescription3],[Item].[LastCost],[Item].[ReplacementCost],[Item].[Quantity]-[Item].[QuantityCommitted] AS [Available],[Item].[Inactive],[Item].[DateCreated],[Item].[WebItem], [Item].MSRP
        FROM SupplierList JOIN Supplier ON SupplierList.SupplierID = Supplier.ID 
        INNER JOIN @temp AS TEMP ON SupplierList.ItemID = TEMP.[ItemID]
        JOIN Item ON SupplierList.ItemID = Item.ID        
        LEFT OUTER JOIN [POA_Item] ON [Item].[ID]=[POA_Item].[ID])A";

            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);

                // The Alias join is added when the filter text contains "Alias" (case-sensitive),
                // so a filter on [Alias].[Alias] can resolve; an item with several aliases then
                // repeats.
                if (!string.IsNullOrEmpty(filter) &&filter.Contains("Alias"))
                    qry += " LEFT OUTER JOIN [Alias] ON [Alias].[ItemID]=[A].[ItemID]";
                // Example: filter "X" with excludeInactive set gives WHERE (X)  AND
                // ([A].[Inactive] = 0) ORDER BY [ItemLookupCode].
                qry += $" WHERE\r\n                    {(string.IsNullOrEmpty(filter) ? "" : "(" + filter + ") ")}" +
                    $" {(!string.IsNullOrEmpty(filter) & excludeInactive ? " AND " : string.Empty)}" +
                    $"{(excludeInactive ? "([A].[Inactive] = 0)" : string.Empty)} ORDER BY [ItemLookupCode]";
                string ItemsTableValues = @"
                                DECLARE @temp TABLE
                                (
                                    [ItemID] INT
                                )";
                // Each ID gets its own INSERT. An empty array leaves the table empty and the
                // result empty, and a repeated ID repeats that item's rows, because the join has
                // no key to merge them.
                ItemsTableValues += string.Join(string.Empty, ItemIDs.Select(itemID => $@"
                                INSERT INTO @temp ([ItemID]) VALUES ({itemID});"));

                var result = await sql.QueryAsync<WorkSheet_SupplierList>(ItemsTableValues + qry);
                return result;
            }
        }


        async Task<IEnumerable<WorkSheet_SupplierList>> IItemQueries.GetItemSupplierListByItemIdsAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                // Joins the base text and the single-item suffix with a space so WHERE follows the
                // last LEFT OUTER JOIN.
                return await sql.QueryAsync<WorkSheet_SupplierList>(
                    $@"{sqlSelectSupplierListByID} {sqlSelectSupplierListByItemID}", new { ItemID = itemId });
            }
        }

        async Task<ItemModel> IItemQueries.GetItemByItemLookupCodeAsync(string ILC)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<ItemModel>(
                    SqlItemsByItemLookupCode, new { ItemLookupCode = ILC });
            }
        }

        /// <summary>
        /// Returns null when the alias is unknown.
        /// </summary>
        async Task<ItemModel> IItemQueries.GetItemByAliasAsync(string Alias)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<ItemModel>(
                    SqlItemsByAlias, new { Alias = Alias });
            }
        }

        /// <summary>
        /// Reads serials in pages of 3000 ordered by AutoID. Each next page asks for AutoID greater
        /// than the largest of the previous page, so no row is read twice. Customer comes from the
        /// sale's transaction and is null for serials without one.
        /// </summary>
        async Task<IEnumerable<SerialViewModel>> IItemQueries.GetSerailsListByItemIdAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                string qry = @"SELECT TOP 3000 Serial.AutoID, Serial.ID, Serial.ItemID, 
                Serial.SerialNumber, Serial.SerialNumber2, Serial.SerialNumber3,   
                Serial.TransactionEntryID, Serial.Status, Serial.LastUpdated, 
                Serial.StoreID, Serial.HQID, 
                Store.Name  AS Store, 
                Customer.AccountNumber  AS Customer 
                FROM Serial WITH(NOLOCK) 
                LEFT JOIN Store WITH(NOLOCK) ON Serial.StoreID = Store.ID
                LEFT JOIN TransactionEntry WITH(NOLOCK) ON Serial.TransactionEntryID = TransactionEntry.ID AND Serial.StoreID = TransactionEntry.StoreID AND Serial.ItemID = TransactionEntry.ItemId
                LEFT JOIN [Transaction] WITH(NOLOCK) ON TransactionEntry.TransactionNumber = [Transaction].TransactionNumber AND TransactionEntry.StoreID = [Transaction].StoreID
                LEFT JOIN Customer WITH(NOLOCK) ON [Transaction].CustomerID = Customer.AutoID --AND ([Transaction].StoreID = Customer.StoreID )
                WHERE Serial.ItemID = @ItemID AND [Serial].[AutoID]>@NextPageStartAutoID
                ORDER BY Serial.AutoID, SerialNumber";
                
                // The first page uses @NextPageStartAutoID = 0 and a 100-second timeout.
                var serialList = await sql.QueryAsync<SerialViewModel>(qry, 
                    new {ItemID = itemId, NextPageStartAutoID=0},
                    commandTimeout:100);
                List<SerialViewModel> serials= new List<SerialViewModel>();
                bool hasMore = true;
                do
                {
                    // A full page means more may follow. Example: 7000 serials give pages of 3000,
                    // 3000 and 1000, and the loop stops after the third. With exactly 6000, a
                    // third query returns no rows and the loop stops.
                    hasMore = serialList is not null && serialList.Count() == 3000;
                    if (hasMore)
                    {
                        // The largest AutoID of the page becomes the lower bound of the next
                        // query; Max keeps this independent of row order.
                        var nextPageStartAutoID = serialList.Max(sn => sn.AutoID);
                        serials.AddRange(serialList);
                        // Later pages run synchronously on the same open connection, buffered,
                        // with the same timeout.
                        serialList = sql.Query<SerialViewModel>(qry,
                            new { ItemID = itemId, NextPageStartAutoID = nextPageStartAutoID },
                            buffered: true,
                            commandTimeout: 100);
                    }
                    else
                        serials.AddRange(serialList);

                } while (hasMore);
          
                return serials;
            }
        }

        /// <summary>
        /// ItemType decides whether the ID is looked up among Item rows or ItemClass rows (2, 8 or
        /// 4 reach ItemClass), because both tables can hold the same ID.
        /// </summary>
        async Task<ItemModel> IItemQueries.GetItemAsCompForLMAndAssemblyItemByIdAsync(int itemId, int ItemType)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<ItemModel>(
                    SqlItemAsCompForLMAndAssemblyItemById,
                    new { ItemID = itemId, ItemType = ItemType });
            }
        }

        async Task<IEnumerable<ItemModel>> IItemQueries.GetItemAsCompForLMAndAssemblyItemByItemLookupCodeAsync(string itemLookupCode)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                // The string is placed into the IN list unchanged.
                return await sql.QueryAsync<ItemModel>(
                    SqlItemAsCompForLMAndAssemblyItemByItemLookupCode.Args(itemLookupCode));
            }
        }

        //Assembly Item kitTab content
        async Task<IEnumerable<KitTabViewModel>> IItemQueries.GetKitItemsByItemIdAsync(int itemId)
        {
            // Kit rows of the assembly with the component's code, description and price. The INNER
            // JOIN drops kit rows whose component item no longer exists.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<KitTabViewModel>(@"Select Kit.ID,Kit.KitItemID,ComponentItemID,ItemLookupcode,[Description],Price,Kit.Quantity,Kit.SyncGuid 
                from Kit inner join Item on Kit.ComponentItemID=Item.ID
                where Kit.KitItemId=@KitItemId", new { KitItemId = itemId });
            }
        }

        /// <summary>
        /// LocalCost turns a foreign-currency cost into local terms by dividing by the currency's
        /// exchange rate; a NULL or zero rate counts as 1. Example: cost 50 at rate 1.25 gives 40.
        /// A supplier with CurrencyID 0 or NULL keeps its cost unchanged.
        /// </summary>
        async Task<IEnumerable<SupplierListViewModel>> IItemQueries.GetSupplierList(int itemID)
        {
            using (SqlConnection con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync().ConfigureAwait(false);
                return await con.QueryAsync<SupplierListViewModel>(
          @"SELECT SupplierList.ID, SupplierList.ItemID,
                SupplierList.SupplierID, Supplier.Code AS SupplierCode, Supplier.SupplierName, Supplier.CurrencyID, SupplierList.Cost, SupplierList.ReorderNumber,
                SupplierList.MinimumOrder, SupplierList.MasterPackQuantity, SupplierList.TaxRate,
                Case When Supplier.CurrencyID>0 Then 
                    SupplierList.Cost/ Case when Isnull(C.ExchangeRate,0)=0 Then 1 Else c.ExchangeRate End
                else
                    SupplierList.Cost
                End As LocalCost,
                SupplierList.SyncGuid
                FROM SupplierList INNER JOIN Supplier ON
                SupplierList.SupplierID = Supplier.ID 
                LEFT OUTER JOIN CURRENCY C ON Supplier.CurrencyID=C.ID
                WHERE (SupplierList.ItemID = @ID) ORDER BY Supplier.Code", new { ID = itemID });
            }
        }

        /// <summary>
        /// Returns null when the item's own supplier has no SupplierList entry for it.
        /// </summary>
        async Task<SupplierItemModel> IItemQueries.GetPrimarySupplierItemAsync(int itemID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<SupplierItemModel>(SqlSelectPrimarySupplierListByItemID, new { ID = itemID });
            }
        }
        /// <summary>
        /// Same LocalCost rule as GetSupplierList, but on POC_ItemPrice.UnitCost with the price
        /// row's own CurrencyID. Supplier is left-joined, so prices without a supplier still
        /// appear, with a NULL code that sorts first. Rows are ordered by supplier code, start date
        /// and minimum quantity.
        /// </summary>
        async Task<IEnumerable<SupplierCostViewModel>> IItemQueries.GetSupplierCostList(int itemID)
        {
            using (SqlConnection con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync().ConfigureAwait(false);
                return await con.QueryAsync<SupplierCostViewModel>(
                                        @"SELECT POC_ItemPrice.ID, POC_ItemPrice.DBTimeStamp, POC_ItemPrice.ItemID, POC_ItemPrice.SupplierID, 
                POC_ItemPrice.CurrencyID, POC_ItemPrice.StartingDate, POC_ItemPrice.EndingDate, POC_ItemPrice.UOMID, 
                POC_ItemPrice.MinQuantity, POC_ItemPrice.UnitCost, Supplier.Code AS SupplierCode,  
                Case When POC_ItemPrice.CurrencyID>0 Then 
                    POC_ItemPrice.UnitCost/ Case when Isnull(Currency.ExchangeRate,0)=0 Then 1 Else Currency.ExchangeRate End
                else
                    POC_ItemPrice.UnitCost
                End As LocalCost,
                POC_ItemPrice.SyncGuid

                FROM POC_ItemPrice 
                left JOIN 
                Supplier ON POC_ItemPrice.SupplierID = Supplier.ID 
                LEFT OUTER JOIN 
                Currency ON POC_ItemPrice.CurrencyID = Currency.ID
                WHERE (POC_ItemPrice.ItemID = @ID) 
                ORDER BY Supplier.Code, POC_ItemPrice.StartingDate, POC_ItemPrice.MinQuantity", new { ID = itemID });
            }
        }
        
        async Task<POA_ItemModel> IItemQueries.GetPOAItemDataAsync(int ItemID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<POA_ItemModel>(@"SELECT ID, DBTimeStamp, ExtCode, TaxGroupID, ChildReorder,
                     UnitOfMeasure, LastUpdated, PurchaseUOM, PurchUOMID1, PurchQtyUOM1, PurchUOMID2, PurchQtyUOM2, PurchUOMID3,
                    PurchQtyUOM3,SyncGuid,HQId FROM POA_Item WHERE (ID = @ID)", new { ID = ItemID });
            }
        }

        /// <summary>
        /// Returns true whenever a POA_Item row with this ID exists.
        /// </summary>
        async Task<bool> IItemQueries.HasOtherPOAItemWithSameIDAsync(int ItemID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<int>(
                     SqlNumberOtherPOAItemsWithIDCode,
                     new { ItemID = ItemID }) > 0;
            }
        }

        /// <summary>
        /// When no ItemDynamic row exists, QueryFirstOrDefault&lt;decimal&gt; returns 0.
        /// </summary>
        async Task<decimal> IItemQueries.GetLastCostAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<decimal>(
                    SqlSelectLastCost,
                    new { ItemID = itemId });
            }
        }

        /// <summary>
        /// The SQL wraps both sums in ISNULL, so an item with no open lines yields 0.
        /// </summary>
        async Task<double> IItemQueries.GetInventory_OnOrderAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<double>(
                    SqlSelectOnOrder, new { ItemID = itemId });
            }
        }

        async Task<double> IItemQueries.GetInventory_TransferOutAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<double>(SqlSelectTransferOut,
               new { ItemID = itemId });
            }
        }

        async Task<IEnumerable<ItemDynamicModel>> IItemQueries.GetItemStoreQuantity(int storeId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryAsync<ItemDynamicModel>(
                    SqlSelectItemDynamicByStore,
                    new { StoreId = storeId });
            }
        }

        /// <summary>
        /// True when any GlobalCatalog row carries this SyncGuid.
        /// </summary>
        async Task<bool> IItemQueries.ISItemAlreadySync(Guid ItemSyncID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<int>(SqlGlobalCatlogRecordsWithSync, new { ItemSyncID = ItemSyncID }) > 0;
            }
        }

        /// <summary>
        /// Reads one item's values for one store, each falling back to the Item column through
        /// ISNULL. The store test sits in the ON clause, so the item is still returned when the
        /// store has no ItemDynamic row, and then every value comes from Item. Fallback is per
        /// column: a store row with Quantity 12 and a NULL Price returns 12 and Item.Price.
        /// </summary>
        async Task<ItemDynamicViewModel> IItemQueries.GetItemDynamicDataByItemIDAndStoreIdAsync(int itemID, int storeId)
        {
            string qry = @"SELECT 
            I.ID as ItemID,
            I.ItemLookupCode,I.Description,
            Isnull(id.TaxID,I.TaxId) as TaxId,
            Isnull(id.Quantity,I.Quantity) as Quantity,
            Isnull(id.QuantityCommitted,I.QuantityCommitted) as QuantityCommitted,
            Isnull(id.ReorderPoint,I.ReorderPoint) as ReorderPoint,
            Isnull(id.RestockLevel,I.RestockLevel) as RestockLevel,
            Isnull(id.LastReceived,I.LastReceived) as LastReceived,
            Isnull(id.LastSold,I.LastSold) as LastSold,
            Isnull(id.Price,I.Price) as Price,
            Isnull(id.Cost,I.Cost) as Cost,
            Isnull(id.PriceLevelA,I.PriceA) as PriceLevelA,
            Isnull(id.PriceLevelB,I.PriceB) as PriceLevelB,
            Isnull(id.PriceLevelC,I.PriceC) as PriceLevelC,
            Isnull(id.MSRP,I.MSRP) as MSRP,
            Isnull(id.SalePrice,I.SalePrice) as SalePrice,
            Isnull(id.SaleStartDate,I.SaleStartDate) as SaleStartDate,
            Isnull(id.SaleEndDate,I.SaleEndDate) as SaleEndDate,
            Isnull(id.LowerBound,I.PriceLowerBound) as PriceLowerBound,
            Isnull(id.UpperBound,I.PriceUpperBound) as PriceUpperBound,
            Isnull(id.BuydownPrice,I.BuydownPrice) as BuydownPrice,
            Isnull(id.BuydownQuantity,I.BuydownQuantity) as BuydownQuantity
            FROM ITEM I LEFT OUTER JOIN  ItemDynamic id
            on I.ID=id.ItemId AND ID.StoreID=@StoreId
            where I.ID=@ItemId";
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<ItemDynamicViewModel>(qry,
                   new { ItemId = itemID, StoreId = storeId });
            }
        }

        /// <summary>
        /// Same per-store fallback as the ID version, found by lookup code; QueryFirstOrDefault
        /// returns the first row if several items share the code.
        /// </summary>
        async Task<ItemDynamicViewModel> IItemQueries.GetItemDynamicByItemLookupCodeAndStoreIdAsync(string itemLookupCode, int storeId)
        {
            string qry = @"SELECT 
            I.ID as ItemID,
            I.ItemLookupCode,I.Description,
            Isnull(id.TaxID,I.TaxId) as TaxId,
            Isnull(id.Quantity,I.Quantity) as Quantity,
            Isnull(id.QuantityCommitted,I.QuantityCommitted) as QuantityCommitted,
            Isnull(id.ReorderPoint,I.ReorderPoint) as ReorderPoint,
            Isnull(id.RestockLevel,I.RestockLevel) as RestockLevel,
            Isnull(id.LastReceived,I.LastReceived) as LastReceived,
            Isnull(id.LastSold,I.LastSold) as LastSold,
            Isnull(id.Price,I.Price) as Price,
            Isnull(id.Cost,I.Cost) as Cost,
            Isnull(id.PriceLevelA,I.PriceA) as PriceLevelA,
            Isnull(id.PriceLevelB,I.PriceB) as PriceLevelB,
            Isnull(id.PriceLevelC,I.PriceC) as PriceLevelC,
            Isnull(id.MSRP,I.MSRP) as MSRP,
            Isnull(id.SalePrice,I.SalePrice) as SalePrice,
            Isnull(id.SaleStartDate,I.SaleStartDate) as SaleStartDate,
            Isnull(id.SaleEndDate,I.SaleEndDate) as SaleEndDate,
            Isnull(id.LowerBound,I.PriceLowerBound) as PriceLowerBound,
            Isnull(id.UpperBound,I.PriceUpperBound) as PriceUpperBound,
            Isnull(id.BuydownPrice,I.BuydownPrice) as BuydownPrice,
            Isnull(id.BuydownQuantity,I.BuydownQuantity) as BuydownQuantity
            FROM ITEM I LEFT OUTER JOIN  ItemDynamic id
            on I.ID=id.ItemId AND ID.StoreID=@StoreId
            where I.ItemLookupCode=@ItemLookupCode";

            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                return await sql.QueryFirstOrDefaultAsync<ItemDynamicViewModel>(qry,
                    new { ItemLookupCode = itemLookupCode, StoreId = storeId });
            }
        }

        async Task<DataSet> IItemQueries.GetItemsExtDescriptionAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                // Returns only SyncGuid and the first 999 characters of ExtendedDescription
                // (SubString from position 0), over every item, with a 300-second timeout.
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(@"SELECT ITEM.SyncGuid, SubString(ITEM.ExtendedDescription, 0, 1000) AS [ExtendedDescription] FROM ITEM WITH (NOLOCK)",
                    sql)
                { CommandTimeout = 300 });
                DataSet ds = new DataSet();
                da.Fill(ds);
                // Same rule as elsewhere: SyncGuid becomes the key only when no value repeats.
                if (ds.Tables[0].AsEnumerable().Select(r => r["SyncGuid"]).Distinct().Count() == ds.Tables[0].Rows.Count)
                    ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["SyncGuid"] };
                return ds;
            }
        }

        /// <summary>
        /// Removes every ItemDynamic row whose ItemID is 0 and returns nothing.
        /// </summary>
        async Task IItemQueries.DeleteItemDynamicWithItemIDZeroAsync()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                var deleteQuery = "DELETE FROM [ITEMDYNAMIC] WHERE [ItemID]=0";
                await sql.ExecuteAsync(deleteQuery);
            }
        }

        /// <summary>
        /// Contains-search on aliases. The text is wrapped in % on both sides, so % or _ typed by
        /// the user act as LIKE wildcards. Rows are read through Dapper's ExecuteReader and loaded
        /// into a new first table of the DataSet.
        /// </summary>
        async Task<DataSet> IItemQueries.SearchMatchingAliasesAsync(string searchText)
        {
            DataSet ds = null;
            using (SqlConnection conn = new SqlConnection(_csf.GetConnectionString()))
            {
                conn.Open();
                using (var queryReader = Dapper.SqlMapper.ExecuteReader(conn,
                        @"SELECT I.ItemLookupCode, A.Alias FROM Item I 
                    INNER JOIN Alias A on A.ItemID = I.ID where (A.Alias like @Alias)",
                        new { Alias = "%" + searchText + "%" }))
                {
                    ds = new DataSet();
                    ds.Tables.Add();
                    // OverwriteChanges loads rows as unchanged, with original and current values
                    // equal.
                    ds.Load(queryReader, LoadOption.OverwriteChanges, ds.Tables[0]);
                    queryReader.Close();
                    return ds;
                }
            }
        }

        async Task<DataSet> IItemQueries.SearchMatchingAliasesFullItemAsync(string alias)
        {
            // Item rows only, with no ItemClass branch, one row per matching alias, so an item
            // with two matching aliases appears twice. ExtendedDescription is returned as '' here.
            string sqlSelectItemsView =
@"SELECT 
  A.ID, 
  A.ItemLookupCode, 
  A.Inactive, 
  A.ItemType, 
  A.ItemTypeText, 
  A.Description, 
  A.ExtendedDescription as ExtendedDescription, 
  A.SubDescription1, 
  A.SubDescription2, 
  A.SubDescription3, 
  A.Quantity, 
  A.Quantity - A.QuantityCommitted as Available, 
  A.Weight, 
  A.Price, 
  A.PriceA, 
  A.PriceB, 
  A.PriceC, 
  A.LastCost, 
  A.LastSold, 
  A.Cost, 
  A.MSRP, 
  A.DepartmentID, 
  A.CategoryID, 
  A.SupplierID, 
  A.ReorderPoint, 
  A.RestockLevel, 
  A.BinLocation, 
  A.QuantityCommitted, 
  A.ReplacementCost, 
  A.SerialNumberCount, 
  A.TareWeight, 
  A.TareWeightPercent, 
  A.LastReceived, 
  DateCreated, 
  A.LastUpdated, 
  A.SyncGuid, 
  IsNull(D.code, '') As DepartmentCode, 
  IsNull(D.Name, '') As Department, 
  IsNull(C.Code, '') As CategoryCode, 
  IsNull(C.Name, '') As Category, 
  S.SupplierName as Supplier, 
  SL.ReorderNumber, 
  WebItem, 
  A.Alias 
FROM 
  (
    SELECT 
      A.ID, 
      A.ItemLookupCode, 
      A.Inactive, 
      A.ItemType, 
      Case A.ItemType When 0 Then '' When 1 Then 'S/N' When 2 Then 'M' When 3 Then 'K' When 4 Then 'LM' When 5 Then 'G' When 6 Then 'W' When 7 Then 'NI' When 8 Then 'A' When 9 Then 'V' End As [ItemTypeText], 
      A.Description, 
      '' as ExtendedDescription, 
      A.SubDescription1, 
      A.SubDescription2, 
      A.SubDescription3, 
      A.Quantity, 
      A.Quantity - A.QuantityCommitted as Available, 
      A.Weight, 
      A.Price, 
      A.PriceA, 
      A.PriceB, 
      A.PriceC, 
      A.LastCost, 
      A.LastSold, 
      A.Cost, 
      A.MSRP, 
      A.DepartmentID, 
      A.CategoryID, 
      A.SupplierID, 
      A.ReorderPoint, 
      A.RestockLevel, 
      A.BinLocation, 
      A.QuantityCommitted, 
      A.ReplacementCost, 
      A.SerialNumberCount, 
      A.TareWeight, 
      A.TareWeightPercent, 
      A.LastReceived, 
      A.LastUpdated, 
      A.SyncGuid, 
      A.DateCreated, 
      A.WebItem, 
      A.TaxID, 
      Alias.Alias 
    FROM 
      ITEM A WITH (NOLOCK) 
      LEFT OUTER JOIN [Alias] WITH (NOLOCK) ON [Alias].[ItemID] = [A].[ID] 
   ) AS A 
  LEFT OUTER JOIN Department D WITH (NOLOCK) ON A.DepartmentID = D.ID 
  LEFT OUTER JOIN Category C WITH (NOLOCK) ON C.ID = A.CategoryID 
  LEFT OUTER JOIN SUPPLIER S WITH (NOLOCK) ON A.SupplierID = S.ID 
  LEFT OUTER JOIN SupplierList SL WITH (NOLOCK) ON A.SupplierID = SL.SupplierID 
  AND A.ID = SL.ItemID
      WHERE 
      A.Alias LIKE @Alias";
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                SqlCommand sqlAdap = new SqlCommand(sqlSelectItemsView, sql);

                // The alias is wrapped in % for a contains match; % or _ inside it act as
                // wildcards.
                sqlAdap.Parameters.AddWithValue("@Alias", "%" + alias + "%");
                sqlAdap.CommandTimeout = 300;
                SqlDataAdapter da = new SqlDataAdapter(sqlAdap);
                var ds = new DataSet();
                da.Fill(ds);
                // An item repeated by several matching aliases shares one SyncGuid, which keeps
                // the primary key from being set.
                if (ds.Tables[0].AsEnumerable().Select(r => r["SyncGuid"]).Distinct().Count() == ds.Tables[0].Rows.Count)
                    ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["SyncGuid"] };
                return ds;
            }
        }

        async Task<DataSet> IItemQueries.SearchMatchingSecondarySupplierReorderNumberAsync(string searchText)
        {
            DataSet ds = null;
            using (SqlConnection conn = new SqlConnection(_csf.GetConnectionString()))
            {
                await conn.OpenAsync().ConfigureAwait(false);
                // Contains-search on reorder numbers of secondary suppliers; one code per matching
                // SupplierList row.
                using (var queryReader = await Dapper.SqlMapper.ExecuteReaderAsync(conn,
                        sqlSelectItemsBySecondarySupplierReorderNumber,
                        new { ReorderNumber = "%" + searchText + "%" }))
                {
                    ds = new DataSet();
                    ds.Tables.Add();
                    ds.Load(queryReader, LoadOption.OverwriteChanges, ds.Tables[0]);
                    queryReader.Close();
                    return ds;
                }
            }
        }

        async Task<DataSet> IItemQueries.SearchMatchingReorderNumberFullItemAsync(string searchText)
        {
            // The inner query keeps items that have any SupplierList reorder number matching the
            // pattern, once per matching entry. The outer SL join then takes every SupplierList
            // row of the item, so Supplier and ReorderNumber show each of the item's supplier
            // entries in turn. Alias is always NULL here.
            string sqlSelectItemsView =
$@"SELECT 
  A.ID, 
  A.ItemLookupCode, 
  A.Inactive, 
  A.ItemType, 
  A.ItemTypeText, 
  A.Description, 
  A.ExtendedDescription as ExtendedDescription, 
  A.SubDescription1, 
  A.SubDescription2, 
  A.SubDescription3, 
  A.Quantity, 
  A.Quantity - A.QuantityCommitted as Available, 
  A.Weight, 
  A.Price, 
  A.PriceA, 
  A.PriceB, 
  A.PriceC, 
  A.LastCost, 
  A.LastSold, 
  A.Cost, 
  A.MSRP, 
  A.DepartmentID, 
  A.CategoryID, 
  A.SupplierID, 
  A.ReorderPoint, 
  A.RestockLevel, 
  A.BinLocation, 
  A.QuantityCommitted, 
  A.ReplacementCost, 
  A.SerialNumberCount, 
  A.TareWeight, 
  A.TareWeightPercent, 
  A.LastReceived, 
  DateCreated, 
  A.LastUpdated, 
  A.SyncGuid, 
  IsNull(D.code, '') As DepartmentCode, 
  IsNull(D.Name, '') As Department, 
  IsNull(C.Code, '') As CategoryCode, 
  IsNull(C.Name, '') As Category, 
  S.SupplierName as Supplier, SL.ReorderNumber, SL.SupplierID as SLSupplierID,
  A.WebItem, null As Alias
FROM 
  (
    SELECT 
      A.ID, 
      A.ItemLookupCode, 
      A.Inactive, 
      A.ItemType, 
      Case A.ItemType When 0 Then '' When 1 Then 'S/N' When 2 Then 'M' When 3 Then 'K' When 4 Then 'LM' When 5 Then 'G' When 6 Then 'W' When 7 Then 'NI' When 8 Then 'A' When 9 Then 'V' End As [ItemTypeText], 
      A.Description, 
      '' as ExtendedDescription, 
      A.SubDescription1, 
      A.SubDescription2, 
      A.SubDescription3, 
      A.Quantity, 
      A.Quantity - A.QuantityCommitted as Available, 
      A.Weight, 
      A.Price, 
      A.PriceA, 
      A.PriceB, 
      A.PriceC, 
      A.LastCost, 
      A.LastSold, 
      A.Cost, 
      A.MSRP, 
      A.DepartmentID, 
      A.CategoryID, 
      A.SupplierID, 
      A.ReorderPoint, 
      A.RestockLevel, 
      A.BinLocation, 
      A.QuantityCommitted, 
      A.ReplacementCost, 
      A.SerialNumberCount, 
      A.TareWeight, 
      A.TareWeightPercent, 
      A.LastReceived, 
      A.LastUpdated, 
      A.SyncGuid, 
      A.DateCreated, 
      A.WebItem, 
      A.TaxID        
    FROM ITEM A WITH (NOLOCK) JOIN SupplierList WITH (NOLOCK) ON SupplierList.ItemID = A.ID   
	WHERE SupplierList.ReorderNumber LIKE @ReorderNumber
   ) AS A 
  LEFT OUTER JOIN Department D WITH (NOLOCK) ON A.DepartmentID = D.ID 
  LEFT OUTER JOIN Category C WITH (NOLOCK) ON C.ID = A.CategoryID   
  LEFT OUTER JOIN SupplierList SL WITH (NOLOCK) ON SL.ItemID = A.ID 
  LEFT OUTER JOIN SUPPLIER S WITH (NOLOCK) ON S.ID = SL.SupplierID    
	  ";
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync().ConfigureAwait(false);
                SqlCommand sqlAdap = new SqlCommand(sqlSelectItemsView, sql);

                // The search text is wrapped in % for a contains match.
                sqlAdap.Parameters.AddWithValue("@ReorderNumber", "%" + searchText + "%");
                sqlAdap.CommandTimeout = 300;
                SqlDataAdapter da = new SqlDataAdapter(sqlAdap);
                var ds = new DataSet();
                da.Fill(ds);
                // Repeated SyncGuids from the supplier joins keep the primary key unset.
                if (ds.Tables[0].AsEnumerable().Select(r => r["SyncGuid"]).Distinct().Count() == ds.Tables[0].Rows.Count)
                    ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["SyncGuid"] };
                return ds;
            }
        }

        /// <summary>
        /// Proposes the next automatic lookup code. The tuple is (status, code or message, next
        /// NextNumber): "Ok" with the code and the value that would follow, or "Exception" with a
        /// user message and ''. It only reads HQConfiguration and writes nothing back. It keeps one
        /// connection open across the settings read and every collision check.
        /// </summary>
        async Task<Tuple<string, string, string>> IItemQueries.GetNewAutoItemLookupCodeAsync()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_csf.GetConnectionString()))
                {
                    string ItemLookupCode = string.Empty;
                    string NextNumber = string.Empty;

                    await conn.OpenAsync().ConfigureAwait(false);
                    SqlCommand cmd = new SqlCommand(@"Select useAutonumberConfig, NumberFormat, NextNumber from HQConfiguration", conn);

                    DataSet ds = new DataSet();
                    new SqlDataAdapter(cmd).Fill(ds);
                    // Only the first HQConfiguration row is used; no rows produce the "cannot find
                    // settings" message.
                    if (ds.Tables.Count > 0 &&
                        ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        bool Flag = Convert.ToBoolean(dr["useAutonumberConfig"]);
                        string NumberFormat = Convert.ToString(dr["NumberFormat"]);
                        string __NextNumber = Convert.ToString(dr["NextNumber"]);
                        // BigInteger keeps counters wider than long.
                        var __LastNumber = new BigInteger(0);
                        var lastNumberIncrement = 1;
                        string ErrorMessage = AppResource.NEXT_NUMBER_IS_NOT_A_VALID_NUMBER + " " + AppResource.ITEM_LOOKUP_CODE_DOES_NOT_GENERATE_AUTOMATICALLY + " " + AppResource.PLEASE_ENTER_THE_ITEM_LOOKUP_CODE_MANUALLY;

                        if (__NextNumber.Split(';').Length >= 1)
                        {
                            // NextNumber has the form "number;increment". The part before the
                            // first ';' must parse as BigInteger, or the method returns the
                            // Exception tuple; a NULL column converts to text that does not parse.
                            if (!BigInteger.TryParse(__NextNumber.Split(';')[0], out __LastNumber))
                            {
                                return new Tuple<string, string, string>("Exception", ErrorMessage, string.Empty);
                            }
                        }
                        else
                        {
                            return new Tuple<string, string, string>("Exception", ErrorMessage, string.Empty);
                        }

                        // A missing second part keeps the increment 1; a second part that does not
                        // parse as int also resets it to 1.
                        if (__NextNumber.Split(';').Length >= 2 && !int.TryParse(__NextNumber.Split(';')[1], out lastNumberIncrement))
                            lastNumberIncrement = 1;

                        // The helper's result N is the width of the numeric tail; 0 is raised to 1
                        // so at least one digit is kept.
                        int NumberSubStringFromRight = CommonHelper.GetNumberSubStringFromRight("#", NumberFormat);
                        if (NumberSubStringFromRight == 0)
                        {
                            NumberSubStringFromRight = 1;
                        }
                        // The prefix is NumberFormat without its last N characters. Example: with
                        // "AB####" and N = 4, the prefix is "AB".
                        string FormatSubString = NumberFormat.Substring(0, NumberFormat.Length - NumberSubStringFromRight);
                        var paddedPropertyName = '0';
                        bool CodeExist = false;
                        // A code counts as taken if an Item or ItemClass lookup code matches it
                        // after lowering, or an Alias equals it.
                        string CommandText = @"Select [Item].ItemLookupCode From Item Where LOWER([Item].ItemLookupCode) = @ItemLookupCode
                                            UNION
                                            Select [ItemClass].ItemLookUpCode From ItemClass Where LOWER([ItemClass].ItemLookupCode) = @ItemLookupCode
                                            UNION
                                            Select [Alias].Alias AS ItemLookupCode From Alias WHERE (Alias = @ItemLookupCode)
                                            ";
                        do
                        {
                            CodeExist = false;
                            // PadLeft only pads and never truncates: with N = 4, 57 becomes
                            // "0057", while 123456 stays "123456".
                            ItemLookupCode = FormatSubString + __LastNumber.ToString().PadLeft(NumberSubStringFromRight, paddedPropertyName);

                            SqlCommand cmdCheck = new SqlCommand(CommandText, conn);
                            cmdCheck.Parameters.Add("@ItemLookupCode", SqlDbType.NVarChar).Value = ItemLookupCode.ToLower();
                            var DS = new DataSet();
                            new SqlDataAdapter(cmdCheck).Fill(DS);
                            // Any hit moves the counter by the increment and checks again.
                            // Example: "57;1" with AB0057 taken and AB0058 free ends with AB0058.
                            if (DS.Tables[0].Rows.Count > 0)
                            {
                                CodeExist = true;
                                __LastNumber += lastNumberIncrement;
                            }
                        }
                        while (CodeExist);

                        // NextNumber keeps the "number;increment" form; the example above returns
                        // ("Ok", "AB0058", "59;1").
                        NextNumber = (__LastNumber + lastNumberIncrement) + ";" + lastNumberIncrement;
                        return new Tuple<string, string, string>("Ok", ItemLookupCode, NextNumber);

                    }
                    else
                    {
                        string ErrorMessage = AppResource.CANNOT_FIND_INFORMATION_ABOUT_THE_ITEM_SETTINGS + " " + AppResource.ITEM_LOOKUP_CODE_DOES_NOT_GENERATE_AUTOMATICALLY + " " + AppResource.PLEASE_ENTER_THE_ITEM_LOOKUP_CODE_MANUALLY;
                        return new Tuple<string, string, string>("Exception", ErrorMessage, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces every #token of SqlSelectItemsByItemFilter, with the join text when the
        /// matching field name is in filterFields and with an empty string otherwise, so no token
        /// reaches SQL. Contains does an exact, case-sensitive match on each name. The joins exist
        /// so the filter can refer to D, C, S, SL, Alias or ItemTax.
        /// </summary>
        private string GetItemQueryByFilterCondition(IEnumerable<string> filterFields)
        {
            string qry = SqlSelectItemsByItemFilter;
            string departmentJoin = filterFields != null && filterFields.Contains("DepartmentID") ?
                "LEFT JOIN Department D ON D.ID = A.DepartmentID" : string.Empty;
            string categoryJoin = filterFields != null && filterFields.Contains("CategoryID") ?
                "LEFT JOIN Category C ON C.ID = A.CategoryID" : string.Empty;
            string supplierJoin = filterFields != null && filterFields.Contains("SupplierID") ?
                "LEFT JOIN Supplier S ON S.ID = A.SupplierID LEFT JOIN SupplierList SL ON SL.SupplierID = A.SupplierId AND A.ID = SL.ItemID" : string.Empty;
            // The Alias join repeats an item once per alias.
            string aliasJoin = filterFields != null && filterFields.Contains("Alias") ?
                "LEFT JOIN [Alias] ON A.ID=[Alias].ItemID" : string.Empty;
            // Without the Alias field, the column is still present as NULL so the result shape
            // stays the same.
            string aliasSelect = filterFields != null && filterFields.Contains("Alias") ?
                "Alias.Alias" : "null As Alias";
            string taxJoin = filterFields != null &&
                filterFields.Contains("TaxID") ? "LEFT JOIN ItemTax ON ItemTax.ID = A.TaxID" : string.Empty;

            qry = qry.Replace("#DepartmentJoin", departmentJoin).Replace("#CategoryJoin", categoryJoin)
                .Replace("#SupplierJoin", supplierJoin).Replace("#AliasJoin", aliasJoin)
                .Replace("#AliasSelect", aliasSelect).Replace("#TaxJoin", taxJoin);
            return qry;
        }

        string IItemQueries.GetBinLocationFromItemId(int itemId)
        {
            using (SqlConnection conn = new SqlConnection(_csf.GetConnectionString()))
            {
                conn.Open();
                return conn.QueryFirstOrDefault<string>(SqlSelectBinLocationById, new { ID = itemId });
            }
        }

        /// <summary>
        /// Item list restricted to items found through an alias search. The search chooses the
        /// narrowest match level that has any hit: an exact alias match first, then a prefix match,
        /// then a contains match. The other options (ItemlookupCode, isMatrixKind,
        /// includeAliasJoin, includeItemDynamicJoin, basicFilter) shape the query as in
        /// GetAllOrSingleItemViewsAsync.
        /// </summary>
        async Task<DataSet> IItemQueries.GetAllItemByAliasAsync(string ItemlookupCode , bool isMatrixKind , 
            bool includeAliasJoin, bool includeItemDynamicJoin, string basicFilter, string searchText)
        {
            // Example with aliases ABC, ABCD and XABC: "ABC" matches exactly, so only ABC's item
            // is returned. "AB" has no exact match but a prefix match, so ABC and ABCD are
            // returned. "BC" falls to contains and returns all three. @TextSearch is NVARCHAR(50),
            // so longer search text is cut to 50 characters. The CTE keeps each ItemID once, so
            // the join to it does not repeat items.
            string qry = $@"
                DECLARE @Priority INT;
                DECLARE @TextSearch NVARCHAR(50);
                SET @TextSearch = @SearchText;

                SELECT @Priority = CASE 
                                      WHEN EXISTS (SELECT 1 FROM Alias WHERE Alias.Alias = @TextSearch) 
                                      THEN 1 
                                      WHEN EXISTS (SELECT 1 FROM Alias WHERE Alias.Alias LIKE @TextSearch + '%') 
                                      THEN 2 
                                      ELSE 3 
                                   END;

                WITH CTEAlias AS (
                    SELECT DISTINCT ItemID 
                    FROM Alias 
                    WHERE 
                        (@Priority = 1 AND Alias.Alias = @TextSearch) OR
                        (@Priority = 2 AND Alias.Alias LIKE @TextSearch + '%') OR
                        (@Priority = 3 AND Alias.Alias LIKE '%' + @TextSearch + '%')
                )
                

            SELECT A.ID, A.ItemLookupCode, A.Inactive, A.ItemType,A.ItemTypeText,
            A.Description,A.ExtendedDescription as ExtendedDescription, A.SubDescription1, A.SubDescription2, A.SubDescription3, A.Quantity, A.Quantity - A.QuantityCommitted as Available,
        A.Weight, A.Price, A.PriceA, A.PriceB, A.PriceC, A.LastCost, A.LastSold, A.Cost,
        A.MSRP, A.DepartmentID, A.CategoryID, A.SupplierID,A.ReorderPoint,A.RestockLevel,
        A.BinLocation, A.QuantityCommitted, A.ReplacementCost, A.SerialNumberCount,
        A.TareWeight, A.TareWeightPercent, A.LastReceived, DateCreated, A.LastUpdated,A.SyncGuid        
        , IsNull(D.code,'') As DepartmentCode, IsNull(D.Name,'') As Department, IsNull(C.Code , '') As CategoryCode, IsNull(C.Name , '') As Category
        ,S.SupplierName as Supplier,SL.ReorderNumber, WebItem 
        --A.SourceTable
        {(includeItemDynamicJoin ? ", ID.TaxID" : string.Empty)}{{0}} FROM ( SELECT A.ID, A.ItemLookupCode, A.Inactive, A.ItemType,
        Case A.ItemType When 0 Then '' When 1 Then 'S/N' When 2 Then 'M' When 3 Then 'K' When 4 Then 'LM' When 5 Then 'G'  
        When 6 Then 'W' When 7 Then 'NI' When 8 Then 'A' When 9 Then 'V' End As [ItemTypeText],A.Description,
        SubString(A.ExtendedDescription, 0, 1000) as ExtendedDescription, A.SubDescription1, A.SubDescription2, A.SubDescription3, A.Quantity, A.Quantity - A.QuantityCommitted as Available,
        A.Weight, A.Price, A.PriceA, A.PriceB, A.PriceC, A.LastCost, A.LastSold, A.Cost,
        A.MSRP, A.DepartmentID, A.CategoryID, A.SupplierID,A.ReorderPoint,A.RestockLevel,
        A.BinLocation, A.QuantityCommitted, A.ReplacementCost, A.SerialNumberCount,
        A.TareWeight, A.TareWeightPercent, A.LastReceived, A.LastUpdated,A.SyncGuid, A.DateCreated, A.WebItem, A.TaxID 
        --, 'Item' AS SourceTable 
        {{1}} FROM ITEM A WITH (NOLOCK)
        {{2}}
        {(basicFilter != null ? (" WHERE " + basicFilter) : string.Empty)}
        UNION ALL
        SELECT A.ID, A.ItemLookupCode, 0 As Inactive,Case A.ClassType When 0 Then 2 When 1 Then 8 When 2 Then  4  End as ItemType,
        Case  A.ClassType When 0 Then 'M' When 1 Then 'A' When 2 Then 'LM' End AS [ItemTypeText],
        A.Description, null as ExtendedDescription, A.SubDescription1, A.SubDescription2, A.SubDescription3, 0 as Quantity, 0 as Available,
         0 As[Weight], A.Price, 0 as PriceA, 0 as PriceB, 0 as PriceC, 0 as LastCost, null as LastSold, A.Cost,
         0 as MSRP, A.DepartmentID, A.CategoryID,
         A.SupplierID,0 AS [ReorderPoint],0 AS [RestockLevel],'' As BinLocation, null as QuantityCommitted, 0 as ReplacementCost, 0 as SerialNumberCount,
        0 as TareWeight, 0 as TareWeightPercent, null as LastReceived, null as LastUpdated, A.SyncGuid, NULL AS DateCreated, 0 AS WebItem, A.TaxID 
        --'ItemClass' AS SourceTable
        {{3}} FROM ITEMCLASS A WITH (NOLOCK)
         )AS A
		LEFT OUTER JOIN Department D WITH (NOLOCK) ON A.DepartmentID=D.ID LEFT OUTER JOIN Category C WITH (NOLOCK) ON C.ID=A.CategoryID
		LEFT OUTER JOIN SUPPLIER S WITH (NOLOCK) ON A.SupplierID= S.ID LEFT OUTER JOIN SupplierList SL WITH (NOLOCK) ON A.SupplierID=SL.SupplierID AND A.ID= SL.ItemID     
        {(includeItemDynamicJoin ? (" LEFT OUTER JOIN ItemDynamic ID WITH (NOLOCK) ON A.ID=ID.ItemID ") : string.Empty)}
        JOIN ( SELECT ItemID FROM CTEAlias                
            ) CTE ON A.ID = CTE.ItemID        
        {(string.IsNullOrEmpty(ItemlookupCode) ? string.Empty : ("WHERE A.ITEMLOOKUPCODE= @ItemLookupCode " + (isMatrixKind ? " OR A.ID IN " +
        "(SELECT Item.ID FROM ITEM WITH (NOLOCK)INNER JOIN ITEMCLASSCOMPONENT ICC WITH (NOLOCK) ON ITEM.ID=ICC.ITEMID INNER JOIN ITEMCLASS IC WITH (NOLOCK) ON ICC.ITEMCLASSID=IC.ID WHERE IC.ITEMLOOKUPCODE=@ItemLookupCode)" : string.Empty)))}

        ORDER BY A.[ItemLookupCode]";

            using var sql = new SqlConnection(_csf.GetConnectionString());
            sql.Open();
            // The four slot values match those of GetAllOrSingleItemViewsAsync.
            var sqlAdap = new SqlCommand(qry.Args
                (includeAliasJoin ? ",A.Alias" : "",
                includeAliasJoin ? ",Alias.Alias" : "",
                includeAliasJoin ? "LEFT OUTER JOIN [Alias] WITH (NOLOCK) ON [Alias].[ItemID]=[A].[ID]" : "",
                includeAliasJoin ? ",null As Alias" : ""), sql);
            // @SearchText is always added because the priority batch always refers to it; null
            // becomes an empty string.
            sqlAdap.Parameters.AddWithValue("@SearchText", searchText ?? string.Empty);
            if (!string.IsNullOrEmpty(ItemlookupCode))
            {
                sqlAdap.Parameters.AddWithValue("@ItemLookupCode", ItemlookupCode);
            }

            sqlAdap.CommandTimeout = 300;
            SqlDataAdapter da = new SqlDataAdapter(sqlAdap);
            var ds = new DataSet();
            da.Fill(ds);
            // SyncGuid becomes the key only when no value repeats, for example when the alias join
            // adds no duplicates.
            if (ds.Tables[0].AsEnumerable().Select(r => r["SyncGuid"]).Distinct().Count() == ds.Tables[0].Rows.Count)
                ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["SyncGuid"] };
            return ds;
        }

        /// <summary>
        /// Item rows only, with no ItemClass branch, for items having any reorder number that
        /// contains the search text. CHARINDEX does a literal substring test, so % and _ have no
        /// special meaning here, unlike the LIKE searches. IsMatched is 1 when the item's lookup
        /// code equals the search text exactly. SL is limited to the item's primary supplier entry,
        /// so that join adds no rows. basicFilter applies inside the Item subquery.
        /// </summary>
        async Task<DataSet> IItemQueries.GetAllItemByReorderNumberAsync(bool includeAliasJoin, string basicFilter, string searchText)
        {
            string sqlSelectItemsView =
$@"                        WITH CTESupplierList AS (
                    SELECT DISTINCT ItemID 
                    FROM SupplierList 
                    WHERE CHARINDEX(@SearchText, SupplierList.ReorderNumber) > 0
                )
SELECT 
  A.ID, 
  A.ItemLookupCode, 
  A.Inactive, 
  A.ItemType, 
  A.ItemTypeText, 
  A.Description, 
  A.ExtendedDescription as ExtendedDescription, 
  A.SubDescription1, 
  A.SubDescription2, 
  A.SubDescription3, 
  A.Quantity, 
  A.Quantity - A.QuantityCommitted as Available, 
  A.Weight, 
  A.Price, 
  A.PriceA, 
  A.PriceB, 
  A.PriceC, 
  A.LastCost, 
  A.LastSold, 
  A.Cost, 
  A.MSRP, 
  A.DepartmentID, 
  A.CategoryID, 
  A.SupplierID, 
  A.ReorderPoint, 
  A.RestockLevel, 
  A.BinLocation, 
  A.QuantityCommitted, 
  A.ReplacementCost, 
  A.SerialNumberCount, 
  A.TareWeight, 
  A.TareWeightPercent, 
  A.LastReceived, 
  DateCreated, 
  A.LastUpdated, 
  A.SyncGuid, 
  IsNull(D.code, '') As DepartmentCode, 
  IsNull(D.Name, '') As Department, 
  IsNull(C.Code, '') As CategoryCode, 
  IsNull(C.Name, '') As Category, 
  S.SupplierName as Supplier, SL.ReorderNumber --, SL.SupplierID as SLSupplierID
  , A.WebItem
    , CASE WHEN A.ItemLookupCode = @SearchText THEN 1 ELSE 0 END AS IsMatched
    {{0}}
FROM 
  (
    SELECT 
      A.ID, 
      A.ItemLookupCode, 
      A.Inactive, 
      A.ItemType, 
      Case A.ItemType When 0 Then '' When 1 Then 'S/N' When 2 Then 'M' When 3 Then 'K' When 4 Then 'LM' When 5 Then 'G' When 6 Then 'W' When 7 Then 'NI' When 8 Then 'A' When 9 Then 'V' End As [ItemTypeText], 
      A.Description, 
      '' as ExtendedDescription, 
      A.SubDescription1, 
      A.SubDescription2, 
      A.SubDescription3, 
      A.Quantity, 
      A.Quantity - A.QuantityCommitted as Available, 
      A.Weight, 
      A.Price, 
      A.PriceA, 
      A.PriceB, 
      A.PriceC, 
      A.LastCost, 
      A.LastSold, 
      A.Cost, 
      A.MSRP, 
      A.DepartmentID, 
      A.CategoryID, 
      A.SupplierID, 
      A.ReorderPoint, 
      A.RestockLevel, 
      A.BinLocation, 
      A.QuantityCommitted, 
      A.ReplacementCost, 
      A.SerialNumberCount, 
      A.TareWeight, 
      A.TareWeightPercent, 
      A.LastReceived, 
      A.LastUpdated, 
      A.SyncGuid, 
      A.DateCreated, 
      A.WebItem, 
      A.TaxID        
        {{1}}
    FROM ITEM A WITH (NOLOCK) JOIN CTESupplierList ON CTESupplierList.ItemID = A.ID 
     {{2}}	
    {(basicFilter != null ? ("WHERE " + basicFilter) : string.Empty)}
   ) AS A 
    
  LEFT OUTER JOIN Department D WITH (NOLOCK) ON A.DepartmentID = D.ID 
  LEFT OUTER JOIN Category C WITH (NOLOCK) ON C.ID = A.CategoryID   
  LEFT OUTER JOIN SupplierList SL WITH (NOLOCK) ON SL.ItemID = A.ID and SL.SupplierID = A.SupplierID
  LEFT OUTER JOIN SUPPLIER S WITH (NOLOCK) ON S.ID = SL.SupplierID    
	  ";
            using var sql = new SqlConnection(_csf.GetConnectionString());
            sql.Open();
            // Three values fill the slots: the outer Alias column, the inner Alias column and the
            // Alias join. Unlike the union queries, this text has no {3} slot.
            var sqlAdap = new SqlCommand(sqlSelectItemsView.Args
                (includeAliasJoin ? ", A.Alias" : "",
                includeAliasJoin ? ", [Alias].Alias" : "",
                includeAliasJoin ? "LEFT OUTER JOIN [Alias] WITH (NOLOCK) ON [Alias].[ItemID]=[A].[ID]" : ""), sql);
            sqlAdap.Parameters.AddWithValue("@SearchText", searchText ?? string.Empty);
            sqlAdap.CommandTimeout = 300;
            SqlDataAdapter da = new SqlDataAdapter(sqlAdap);
            var ds = new DataSet();
            da.Fill(ds);
            // An item with several aliases repeats its SyncGuid under the alias join, so the key
            // is then skipped.
            if (ds.Tables[0].AsEnumerable().Select(r => r["SyncGuid"]).Distinct().Count() == ds.Tables[0].Rows.Count)
                ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["SyncGuid"] };
            return ds;

        }
    }
}
