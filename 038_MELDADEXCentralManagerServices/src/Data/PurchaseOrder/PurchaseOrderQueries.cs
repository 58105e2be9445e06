/*
 * Reads purchase orders, their item lines, their charge lines and the purchaser list from SQL
 * Server through Dapper and ADO.NET. Each interface method takes a connection string from the
 * injected factory, opens its own connection, runs one of the SQL texts held as fields and
 * disposes the connection before returning. An order header fetched by AutoID supplies the ID and
 * StoreID that the entry and charge queries then filter on. The entry and charge batches first
 * build a session temp table of summed tax percentages per item tax code and join it to each line.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.PurchaseOrder;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.TransferOrders;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Linq;
namespace MELDADEX.Central.Manager.Services.Data.PurchaseOrder
{
    public sealed class PurchaseOrderQueries : IPurchaseOrderQueries
    {
        #region Query Purchase Orders Table

        /// <summary>
        /// Selects the status and supplier columns of every POD_ORDER row, sorted by order number.
        /// </summary>
        string SqlSelectPurchaseOrders =
            "SELECT A.AutoId, A.ID, A.Number, A.Status, A.DelStatus, A.InvStatus, A.DocSource, A.DocOption, A.SupplierID FROM [POD_ORDER] A order by Number";

        #endregion
        #region sql Query POs
        /// <summary>
        /// Lists orders other than those with Status 5. The INNER JOIN keeps only orders with a
        /// PurchaseOrder row of the same RmsID and store. Supplier and purchaser codes fall back to
        /// the numeric ID as text when the lookup row is missing. For example, SupplierID 42 with
        /// no Supplier row gives SupplierCode "42", while SupplierID 0 gives NULL. NOLOCK hints
        /// read uncommitted rows; the Supplier join has none.
        /// </summary>
        string sqlPOList = @"
SELECT DISTINCT A.AutoId, A.StoreID, Store.Name AS 'StoreName', A.ID, A.Number, A.Status, A.DelStatus, A.InvStatus, A.DocSource, A.DocOption, A.SupplierID,
    CASE WHEN (Supplier.Code IS NULL AND A.SupplierID <> 0) THEN CAST(A.SupplierID AS nvarchar) ELSE Supplier.Code END AS SupplierCode,
    Supplier.SupplierName, A.SupplierDocNo, A.AddrTo, A.ShipTo, A.OrderDate, A.RequiredDate, A.Reference, A.PurchaserID,
    CASE WHEN (POA_Purchaser.Code IS NULL AND A.PurchaserID <> 0) THEN CAST(A.PurchaserID AS nvarchar) ELSE POA_Purchaser.Code END AS PurchaserCode,
    A.DocType, A.DateCreated, A.Requisitioner, A.ShipViaID, A.FOBPoint, A.Freight, A.PayTermID, A.CurrencyID, A.ExchangeRate, A.InvDiscValue,
    A.Comment, A.SupplierDocNo, A.SupplierDelDate, A.SupplierInvNo, A.SupplierInvDate, A.SupplierInvAmt, A.PostingComment, A.POType
FROM POD_Order AS A WITH (NOLOCK)
LEFT OUTER JOIN POA_Purchaser WITH (NOLOCK) ON A.PurchaserID = POA_Purchaser.ID
LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID
LEFT OUTER JOIN Store WITH (NOLOCK) ON A.StoreID = Store.ID
INNER JOIN PurchaseOrder PO WITH (NOLOCK) ON PO.ID = A.RmsID AND PO.StoreID = A.StoreID
WHERE A.Status <> 5;

";
        #endregion

        #region sql For Get Purchase Order by Id
        /// <summary>
        /// Reads one order header keyed by the POD_Order identity column AutoID, not by ID.
        /// Although POD_Order is left-joined to PurchaseOrder, the WHERE on POD_Order.AutoID drops
        /// rows without a match. Ship-via and pay-term names fall back to the PurchaseOrder text
        /// columns. CurrencyCode falls back to the ID as text. LocationCode is the customer account
        /// number only when LocationType is 1.
        /// </summary>
        const string sqlOrderHeaderById = @"SELECT     POD_Order.ID,  POD_Order.StoreID, POD_Order.LinkID, POD_Order.RmsID, POD_Order.LastUpdated, POD_Order.DocType, 
                      POD_Order.DocSource, POD_Order.DocOption, POD_Order.Number, POD_Order.Status, POD_Order.DelStatus, POD_Order.InvStatus, 
                      POD_Order.AllocationID, POD_Order.SupplierID, POD_Order.SupplierTaxID, POD_Order.DateCreated, POD_Order.OrderDate, POD_Order.RequiredDate, 
                      POD_Order.LocationType, POD_Order.LocationID, POD_Order.Reference, POD_Order.AddrTo, POD_Order.ShipTo, POD_Order.PurchaserID, 
                      POA_Purchaser.Code AS PurchaserCode, POA_Purchaser.Name AS PurchaserName, POD_Order.Requisitioner, POD_Order.ShipViaID, 
                      POA_ShipVia.Code AS ShipViaCode, Coalesce(POA_ShipVia.Name, PO.[ShipVia]) AS ShipViaName, POD_Order.FOBPoint, POD_Order.Freight, POD_Order.PayTermID, 
                      POA_PayTerm.Code AS PayTermCode, Coalesce(POA_PayTerm.Name, PO.[Terms]) AS PayTermName, POD_Order.CurrencyID, POD_Order.ExchangeRate, 
                      POD_Order.InvDiscMode, POD_Order.InvDiscValue, POD_Order.Comment, POD_Order.ExternalDocNo, POD_Order.SupplierDocNo, 
                      POD_Order.SupplierDelNo, POD_Order.SupplierDelDate, POD_Order.SupplierInvNo, POD_Order.SupplierInvDate, POD_Order.SupplierInvAmt, 
                      POD_Order.PostingComment, POD_Order.DatePlaced, CASE WHEN(Supplier.Code IS NULL AND POD_Order.SupplierID<> 0)
                      THEN CAST(POD_Order.SupplierID AS nvarchar) ELSE Supplier.Code END AS SupplierCode, Supplier.SupplierName,
                      CASE WHEN (Currency.Code IS NULL AND POD_Order.CurrencyID<> 0) THEN CAST(POD_Order.CurrencyID AS nvarchar)
                      ELSE Currency.Code END AS CurrencyCode, CASE WHEN (POD_Order.LocationType = 1) THEN Customer.AccountNumber ELSE NULL
                      END AS LocationCode, POD_Order.TotalAmount, POD_Order.TotalTax
FROM  [PurchaseOrder] [PO] WITH (NOLOCK) LEFT OUTER JOIN  POD_Order WITH (NOLOCK) ON [PO].[ID]=[POD_Order].[RmsID] AND [PO].[StoreID]=[POD_Order].[StoreID]
                      LEFT OUTER JOIN Customer WITH (NOLOCK) ON POD_Order.LocationID = Customer.ID AND POD_Order.LocationType = 1 LEFT OUTER JOIN
                      Supplier WITH (NOLOCK) ON POD_Order.SupplierID = Supplier.ID LEFT OUTER JOIN
                      Currency WITH (NOLOCK) ON POD_Order.CurrencyID = Currency.ID LEFT OUTER JOIN
                      POA_PayTerm WITH (NOLOCK) ON POD_Order.PayTermID = POA_PayTerm.ID LEFT OUTER JOIN
                      POA_ShipVia WITH (NOLOCK) ON POD_Order.ShipViaID = POA_ShipVia.ID LEFT OUTER JOIN
                      POA_Purchaser WITH (NOLOCK) ON POD_Order.PurchaserID = POA_Purchaser.ID
WHERE     (POD_Order.AutoID = @ID)";
        #endregion
        #region sql for Get Entities inside the order
        /// <summary>
        /// Builds #Wksh340POPlanner, mapping each ItemTax ID to the sum of the percentages of its
        /// ten tax slots. UNION drops duplicate (ID, TaxID) pairs, so a tax repeated in two slots
        /// counts once. For example, ItemTax 7 with slots set to taxes of 5 and 2.5 percent gives
        /// TaxRate 7.5. Slots whose ID has no Tax row drop out through the inner join. The IF guard
        /// skips the SELECT INTO when the temp table already exists in the session, which avoids an
        /// object-exists error.
        /// </summary>
        const string qryTaxRate = @"IF OBJECT_ID('tempdb..#Wksh340POPlanner') IS NULL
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
        /// <summary>
        /// Prefixed with the temp-table batch and interpolated once when the field is initialised,
        /// so the enum values are embedded as literal numbers. Item and item-class joins apply only
        /// to rows of the matching EntryType. Department, category, price and stock figures
        /// therefore come only from items, with quantities and price defaulting to 0. Charge lines
        /// are excluded. The computed tax rate falls back to the line's stored TaxRate when its tax
        /// code has no entry in the temp table.
        /// </summary>
        private string sqlGetOrderEntries = $@"{qryTaxRate} SELECT 
POD_OrderEntry.LineNumber, D.Name as [Department], C.NAME AS [Category], POD_OrderEntry.EntryType, I.ItemLookupCode AS Code,
I.ItemType, POD_OrderEntry.OrderNumber, POD_OrderEntry.Description, POD_OrderEntry.Quantity, ISNULL(I.Quantity, 0) AS ItemQtyOnHand,
POD_OrderEntry.UnitCost, POD_OrderEntry.LineDiscRate, POD_OrderEntry.BIDPrice, ItemTax.Code as TaxCode, ISNULL(I.Price, 0) as Price,

POD_OrderEntry.ID, POD_OrderEntry.StoreID, POD_OrderEntry.LinkID, POD_OrderEntry.RmsID, POD_OrderEntry.LastUpdated, 
POD_OrderEntry.OrderID, POD_OrderEntry.LineType, POD_OrderEntry.EntryID, POD_OrderEntry.ItemTaxID, POD_OrderEntry.UOMID, POA_UOM.Name AS UOMName,
POD_OrderEntry.QtyReceived, POD_OrderEntry.QtyToReceive, POD_OrderEntry.QtyInvoiced, POD_OrderEntry.QtyToInvoice, POD_OrderEntry.QtyPerUOM, 
POD_OrderEntry.TaxRate, POD_OrderEntry.LinkedEntryID, POD_OrderEntry.ParentEntryID, POD_OrderEntry.InventoryOfflineID, 
POD_OrderEntry.Comment, ItemTax.Id as ItemTaxID, ISNULL(I.QuantityCommitted,0) AS ItemQtyCommitted, ISNULL([tx].[TaxRate], POD_OrderEntry.TaxRate) AS [TaxRate]

FROM  POD_OrderEntry WITH (NOLOCK)
LEFT OUTER JOIN ItemTax WITH (NOLOCK) ON POD_OrderEntry.ItemTaxID = ItemTax.ID 
LEFT OUTER JOIN #Wksh340POPlanner [tx] ON [POD_OrderEntry].[ItemTaxID]=[tx].[ID]
LEFT JOIN ITEM I WITH (NOLOCK) ON POD_ORDERENTRY.ENTRYID=I.ID AND ENTRYTYPE= {Convert.ToInt16(MELDADEX.Central.Models.Enums.OrderEntryType.Item)}
LEFT OUTER JOIN ITEMCLASS IC WITH (NOLOCK) ON POD_ORDERENTRY.ENTRYID= IC.ID AND ENTRYTYPE={Convert.ToInt16(MELDADEX.Central.Models.Enums.OrderEntryType.ItemClass)}
LEFT OUTER JOIN DEPARTMENT D WITH (NOLOCK) ON D.ID= I.DEPARTMENTID
LEFT OUTER JOIN CATEGORY C WITH (NOLOCK) ON C.ID = I.CATEGORYID
LEFT OUTER JOIN POA_UOM WITH (NOLOCK) ON POA_UOM.ID = POD_OrderEntry.UOMID
WHERE (POD_OrderEntry.OrderID = @ID AND POD_OrderEntry.StoreId=@StoreId) AND (POD_OrderEntry.EntryType <> {Convert.ToInt16(MELDADEX.Central.Models.Enums.OrderEntryType.Charge)})";
        /// <summary>
        /// Same temp-table build, then returns only the lines with EntryType 3 for the order and
        /// store. MPQ comes from SupplierList for the order's supplier, found through the POD_Order
        /// row with the same ID and store. EntryCode and TaxCode fall back to the ID as text. Here
        /// a missing summed tax rate becomes 0 rather than the stored line rate.
        /// </summary>
        private string sqlGetOrderCharges = @"IF OBJECT_ID('tempdb..#Wksh340POPlanner') IS NULL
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
        INNER JOIN [TAX] ON A.[TaxID]=[TAX].[ID] GROUP BY A.ID; SELECT POD_OrderEntry.ID, POD_OrderEntry.DBTimeStamp, POD_OrderEntry.StoreID, POD_OrderEntry.LinkID, POD_OrderEntry.RmsID, POD_OrderEntry.LastUpdated, POD_OrderEntry.OrderID, 
                         POD_OrderEntry.LineType, POD_OrderEntry.LineNumber, POD_OrderEntry.EntryType, POD_OrderEntry.EntryID, POD_OrderEntry.ItemTaxID, POD_OrderEntry.OrderNumber, POD_OrderEntry.Description, 
                         POD_OrderEntry.UOMID, POD_OrderEntry.Quantity, POD_OrderEntry.QtyReceived, POD_OrderEntry.QtyToReceive, POD_OrderEntry.QtyInvoiced, POD_OrderEntry.QtyToInvoice, POD_OrderEntry.QtyPerUOM, 
                         POD_OrderEntry.UnitCost, POD_OrderEntry.LineDiscRate, POD_OrderEntry.BIDPrice, POD_OrderEntry.TaxRate, POD_OrderEntry.LinkedEntryID, POD_OrderEntry.ParentEntryID, 
                         POD_OrderEntry.InventoryOfflineID, POD_OrderEntry.Comment, POA_Charge.Code, CASE WHEN (POA_Charge.Code IS NULL AND POD_OrderEntry.EntryID <> 0) THEN CAST(POD_OrderEntry.EntryID AS nvarchar) 
                         ELSE POA_Charge.Code END AS EntryCode, CASE WHEN (ItemTax.Code IS NULL AND POD_OrderEntry.ItemTaxID <> 0) THEN CAST(POD_OrderEntry.ItemTaxID AS nvarchar) 
                         ELSE ItemTax.Code END AS TaxCode, POA_Charge.ExtendedDescription, SL.MasterPackQuantity AS MPQ,
                         ISNULL([tx].[TaxRate],0) AS [TaxRate]
FROM            POD_OrderEntry WITH (NOLOCK) LEFT OUTER JOIN
                         POD_Order AS PO WITH (NOLOCK) ON POD_OrderEntry.OrderID = PO.ID AND POD_OrderEntry.StoreId = PO.StoreID LEFT OUTER JOIN
                         SupplierList AS SL WITH (NOLOCK) ON POD_OrderEntry.EntryID = SL.ItemID AND SL.SupplierID = PO.SupplierID LEFT OUTER JOIN
                         ItemTax WITH (NOLOCK) ON POD_OrderEntry.ItemTaxID = ItemTax.ID 
                         LEFT OUTER JOIN #Wksh340POPlanner [tx] ON [POD_OrderEntry].[ItemTaxID]=[tx].[ID]
                         LEFT OUTER JOIN POA_Charge WITH (NOLOCK) ON POD_OrderEntry.EntryID = POA_Charge.ID 
WHERE        (POD_OrderEntry.OrderID = @ID AND POD_OrderEntry.StoreId=@StoreId) AND (POD_OrderEntry.EntryType = 3)";
        #endregion

        /// <summary>
        /// Supplies the connection string each query method opens a fresh connection with; no
        /// connection is shared between calls.
        /// </summary>
        private readonly IConnectionStringFactory _csf;

        public PurchaseOrderQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }
        /// <summary>
        /// Returns every column of every POA_Purchaser row; read through a DataAdapter rather than
        /// Dapper.
        /// </summary>
        private string sqlGetAllOfPurchaser = "select * from POA_Purchaser";

        /// <summary>
        /// Explicit interface implementation, reachable only through IPurchaseOrderQueries.
        /// </summary>
        async Task<PurchaseOrderModel> IPurchaseOrderQueries.GetPurchaseOrderByIdAsync(int AutoID)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The parameter maps to @ID, which the SQL compares with AutoID. Returns null when
                // no order matches.
                return await sql.QueryFirstOrDefaultAsync<PurchaseOrderModel>(sqlOrderHeaderById, new { ID = AutoID });
            }
        }

        async Task<IEnumerable<PurchaseOrderModel>> IPurchaseOrderQueries.GetPurchaseOrdersAsync()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Dapper buffers by default, so the rows are materialised before the using block
                // disposes the connection.
                return await sql.QueryAsync<PurchaseOrderModel>(sqlPOList);
            }
        }

        /// <summary>
        /// Lines are matched on the header's ID and StoreID, not AutoID, so the model must come
        /// from a header query. A null model throws before any connection is opened.
        /// </summary>
        async Task<IEnumerable<TransferOrderEntryModel>> IPurchaseOrderQueries.GetCurrentOrderEntriesAsync(PurchaseOrderModel model)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The whole batch runs in one command on this connection, so the temp table exists
                // when the SELECT needs it.
                return await sql.QueryAsync<TransferOrderEntryModel>(sqlGetOrderEntries, new { ID = model.ID, StoreId = model.StoreID });
            }
        }
        /// <summary>
        /// Same key as the entry query, but returns only charge lines in the same model type.
        /// </summary>
        async Task<IEnumerable<TransferOrderEntryModel>> IPurchaseOrderQueries.GetCurrentOrderChargesAsync(PurchaseOrderModel model)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<TransferOrderEntryModel>(sqlGetOrderCharges, new { ID = model.ID, StoreId = model.StoreID });
            }
        }
        /// <summary>
        /// Returns the purchaser table as a disconnected DataSet; its table is filled from the
        /// single result set.
        /// </summary>
        async Task<DataSet> IPurchaseOrderQueries.GetDataSetPurchaseOrdersAsync()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The command borrows the already-open connection, so Fill leaves it open and the
                // using block closes it.
                var sqlDA = new SqlDataAdapter(new SqlCommand() { Connection = sql, CommandText = sqlGetAllOfPurchaser });
                DataSet ds = new DataSet();
                // Synchronous fill inside an async method; the call blocks this thread until all
                // rows are read.
                sqlDA.Fill(ds);
                return ds;
            }
        }
    }
}
