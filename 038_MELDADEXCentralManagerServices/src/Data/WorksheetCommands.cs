/*
 * Writes worksheets and their content rows to SQL Server through Dapper, for the kinds handled
 * here: prices, taxes, purchase orders, supplier data, transfers, block sales, discounts and
 * restock levels. Nearly every method runs on the caller's IMeldadexTransactionContext connection
 * and transaction, so the caller decides call order and commit.
 * AddWorksheetContentByItemLookupCodeAsync is the exception: it opens its own connection from the
 * injected factory. Content rows arrive in three ways: bulk INSERT…SELECT statements that copy
 * values from Item or ItemDynamic for the IDs in a caller-named table, per-model upserts that
 * insert when ID <= 0 and otherwise update by ID, and the DeleteWorksheetContentsUnModified
 * queries that prune rows still equal to the live values and return how many remain. Approval,
 * failure, unapproval and acknowledgement each set the Worksheet row and its WorksheetStore rows
 * in one batch.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    // Systems
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    // Dapper
    using Dapper;

    // Interfaces
    using MELDADEX.Central.Manager.Interfaces.Data;

    // Models
    using MELDADEX.Central.Models;
    using MELDADEX.Central.Models.Enums;
    using MELDADEX.Central.Models.Item;
    using MELDADEX.Central.Manager.ViewModels;
    using MELDADEX.Framework.SQL;

    /// <summary>
    /// This class is used to handle all commands involving the Worksheet Table, and related tables.
    /// </summary>
    public sealed class WorksheetCommands : IWorksheetCommands
    {
        #region Private Constants

        /// <summary>
        /// The insert worksheet with ID
        /// </summary>
        private const string SqlInsertWorksheetWithID = @"
            SET IDENTITY_INSERT Worksheet ON;
            INSERT INTO Worksheet (ID, Style, EffectiveDate, Status, Notes, Title, FromDate, SyncGuid) VALUES (@ID, @Style, @EffectiveDate, @Status, @Notes, @Title, @FromDate, @SyncGuid)
            SET IDENTITY_INSERT Worksheet OFF;";

        /// <summary>
        /// The insert worksheet SQL
        /// </summary>
        private const string SqlInsertWorksheet = @"
            INSERT INTO Worksheet (Style, EffectiveDate, Status, Notes, Title, FromDate, SyncGuid) VALUES (@Style, @EffectiveDate, @Status, @Notes, @Title, @FromDate, @SyncGuid)
            SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// The insert store information worksheet SQL
        /// </summary>
        private const string SqlInsertWorksheetStore = @"
            INSERT INTO WorksheetStore (WorksheetID, StoreID, Status, DateProcessed, Originator, SyncGuid) VALUES (@WorksheetID, @StoreID, @Status, @DateProcessed, @Originator, @SyncGuid)
            SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// Selects the Central cost before worksheet item pricing
        /// </summary>
        private const string SqlUpdateCentralCostBeforeInsert = @" SELECT @Cost = Cost FROM Item WHERE ID = @ItemID; ";

        /// <summary>
        /// The insert worksheet history SQL
        /// </summary>
        private const string SqlInsertWorksheetHistory = @"
            INSERT INTO WorksheetHistory (WorksheetID, Status, HistoryDate, HQEntry, StoreID, Comment, SyncGuid) VALUES (@WorksheetID, @Status, @HistoryDate, @HQEntry, @StoreID, @Comment, @SyncGuid)
            SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// The insert worksheet update item prices SQL
        /// </summary>
        private const string SqlInsertWorksheetUpdateItemPrices = @" 
            INSERT INTO WorksheetUpdateItemPrices (WorksheetID, ItemID, Price, Cost, PriceLevelA, PriceLevelB, PriceLevelC, MSRP, SalePrice, SaleStartDate, SaleEndDate, LowerBound, UpperBound, BuydownPrice, BuydownQuantity, SyncGuid) VALUES (@WorksheetID, @ItemID, @Price, @Cost, @PriceLevelA, @PriceLevelB, @PriceLevelC, @MSRP, @SalePrice, @SaleStartDate, @SaleEndDate, @LowerBound, @UpperBound, @BuydownPrice, @BuydownQuantity, @SyncGuid)
            SELECT SCOPE_IDENTITY()
            ";

        /// <summary>
        /// The insert worksheet item prices SQL
        /// </summary>
        private const string SqlInsertWorksheetItemPrices = @"
            INSERT INTO Worksheet_ItemPrice (WorksheetID, ItemID, Price, SyncGuid) VALUES (@WorksheetID, @ItemID, @Price, @SyncGuid)
            SELECT SCOPE_IDENTITY()
            ";

        /// <summary>
        /// The worksheet download items
        /// </summary>
        private const string sqlInsertWorksheetUpdateItem = @"INSERT INTO Worksheet_ItemUpdate(WorksheetID,ItemId,Syncguid)Values(@WorksheetId,@ItemID,@SyncGuid)";

        /// <summary>
        /// The insert worksheet item tax SQL
        /// </summary>
        private const string SqlInsertWorksheet_ItemTax = @"
            INSERT INTO Worksheet_ItemTax (WorksheetID, ItemID, TaxID, SyncGuid) VALUES (@WorksheetID, @ItemID, @TaxID, @SyncGuid)
            SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// The update worksheet SQL
        /// </summary>
        private const string SqlUpdateWorksheet = @"
            UPDATE Worksheet SET
                Style = @Style,
                EffectiveDate = @EffectiveDate,
                Status = @Status,
                Notes = @Notes,
                Title = @Title,
                FromDate = @FromDate,
                SyncGuid = @SyncGuid
            WHERE ID = @ID
            ";

        /// <summary>
        /// The approve worksheet 
        /// </summary>
        private const string SqlApproveWorksheet = @"
            UPDATE Worksheet SET Status = 2 WHERE ID = @ID

            UPDATE WorksheetStore SET Status = 2 WHERE WorksheetID = @ID
        ";

        /// <summary>
        /// The approve worksheet failed
        /// </summary>
        private readonly string SqlApproveWorksheetFailed = string.Format(@"
            UPDATE Worksheet SET Status = {0} WHERE ID = @ID

            UPDATE WorksheetStore SET Status = {1} WHERE WorksheetID = @ID

            INSERT INTO [WorksheetHistory]([WorksheetID], [Status], [StoreID], [Comment])
			SELECT [WorksheetStore].[WorksheetID], [WorksheetStore].[Status], [WorksheetStore].[StoreID], @Comment AS [Comment]                                
			    FROM [WorksheetStore] WHERE [WorksheetStore].[WorksheetID] = @ID
        ", (int)WorksheetStatus.Processed_Failed, (int)WorksheetStatus.Processed_Failed);

        /// <summary>
        /// UnApprove Worksheet
        /// </summary>
        private const string SqlUnApproveWorksheet = @"IF EXISTS(SELECT ID FROM WORKSHEET WHERE ID=@ID AND STATUS=2)
        BEGIN UPDATE Worksheet SET Status = 1 WHERE ID = @ID AND [Status] = 2 END
        IF ((SELECT COUNT(ID) FROM WORKSHEETSTORE WHERE WorksheetID=@ID AND STATUS=2)=(SELECT COUNT(ID) FROM WORKSHEETSTORE WHERE WorksheetID=@ID))
        BEGIN UPDATE WorksheetStore SET Status = 1 WHERE WorksheetID = @ID AND [Status] = 2 END";

        /// <summary>
        /// The acknowledge worksheet SQL
        /// </summary>
        private readonly string SqlAcknowledgeWorksheet = string.Format(@"
            UPDATE Worksheet SET Status = {0} WHERE ID = @ID

            UPDATE WorksheetStore SET Status = {1} WHERE WorksheetID = @ID
        ", (int)WorksheetStatus.Processed, (int)WorksheetStatus.Processed);

        /// <summary>
        /// The update worksheet update item prices SQL
        /// </summary>
        private const string SqlUpdateWorksheetUpdateItemPrices = @"
            UPDATE WorksheetUpdateItemPrices SET
	            Price = @Price,
	            Cost = @Cost,
	            PriceLevelA = @PriceLevelA,
	            PriceLevelB = @PriceLevelB,
	            PriceLevelC = @PriceLevelC,
	            MSRP = @MSRP,
	            SalePrice = @SalePrice,
	            SaleStartDate = @SaleStartDate,
	            SaleEndDate = @SaleEndDate,
	            LowerBound = @LowerBound,
	            UpperBound = @UpperBound,
	            BuydownPrice = @BuydownPrice,
	            BuydownQuantity = @BuydownQuantity
            WHERE ID = @ID
        ";

        /// <summary>
        /// The update worksheet item price SQL
        /// </summary>
        private const string SqlUpdateWorksheetItemPrices = @"
            UPDATE Worksheet_ItemPrice SET
	            Price = @Price
            WHERE ID = @ID
        ";

        /// <summary>
        /// The update worksheet item tax SQL
        /// </summary>
        private const string SqlUpdateWorksheet_ItemTax = @"
            UPDATE Worksheet_ItemTax SET
                WorksheetID = @WorksheetID,
                ItemID = @ItemID,
                TaxID = @TaxID
            WHERE ID = @ID
        ";

        /// <summary>
        /// The update ws sl
        /// </summary>
        private const string updateWS_SL = @"UPDATE worksheet_supplierlist SET SupplierListID=@SupplierListID,MinimumOrder=@SL_MinimumOrder,Cost=@SL_Cost,
        ReorderNumber=@SL_ReorderNumber,MasterPackQuantity=@SL_MasterPackQuantity,TaxRate=@SL_TaxRate WHERE ID = @ID";

        /// <summary>
        /// The insert wksh header po
        /// </summary>
        private const string insertWkshHeaderPO = @"INSERT INTO WORKSHEETHEADER_PURCHASEORDER(WorksheetID,PONumber,DateCreated,[To],ShipTo,
        Requisitioner,ShipVia,FOBPoint,Terms,TaxRate,Freight,RequiredDate,ConfirmingTo,Remarks,SupplierID,
        CurrencyID,ExchangeRate,MasterPOID)
       VALUES(@WorksheetID,@PONumber,@DateCreated,@To,@ShipTo,@Requisitioner,@ShipVia,@FOBPoint,@Terms,
        @TaxRate,@Freight,@RequiredDate,@ConfirmingTo,@Remarks,@SupplierID,@CurrencyID,@ExchangeRate,
        @MasterPOID)SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// The insert wksh po
        /// </summary>
        private const string insertWkshPO = @"INSERT INTO WORKSHEET_PURCHASEORDER(WorksheetID,ItemDescription,QuantityOrdered,
        ItemID,DetailID,OrderNumber,Price,StoreID,TaxRate)VALUES(
        @WorksheetID,@ItemDescription,@Quantity,@ItemID,@DetailID,@OrderNumber,@Price,@StoreID,
        @TaxRate) SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// The insert ws sl
        /// </summary>
        private const string insertWS_SL = @"INSERT INTO Worksheet_SupplierList (WorksheetID,SupplierListID,MinimumOrder,Cost,ReorderNumber,MasterPackQuantity,TaxRate,SyncGuid)
            VALUES (@WorksheetID,@SupplierListID,@SL_MinimumOrder,@SL_Cost,@SL_ReorderNumber,@SL_MasterPackQuantity,@SL_TaxRate,@SyncGuid) SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// The insert ws su
        /// </summary>
        private const string insertWS_SU = @"INSERT INTO Worksheet_SupplierUpdate (WorksheetID,SupplierID,SyncGuid)
            VALUES (@WorksheetID,@SupplierID,@SyncGuid) SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// The update wksh header po
        /// </summary>
        private const string updateWkshHeaderPO = @"UPDATE WORKSHEETHEADER_PURCHASEORDER
        SET PONumber= @PONumber,
         DateCreated=@DateCreated,
         [To]=@To,
         ShipTo=@ShipTo,
         Requisitioner=@Requisitioner,
         ShipVia=@ShipVia,
         FOBPoint=@FOBPoint,
         Terms=@Terms,
         TaxRate=@TaxRate, 
         Freight=@Freight,
         RequiredDate=@RequiredDate,
         ConfirmingTo=@ConfirmingTo,
         Remarks=@Remarks,
         SupplierID=@SupplierID,
         CurrencyID=@CurrencyID,
         ExchangeRate=@ExchangeRate, 
         MasterPOID=@MasterPOID
        WHERE ID=@ID";

        /// <summary>
        /// The update wksh po
        /// </summary>
        private const string updateWkshPO = @"UPDATE WORKSHEET_PURCHASEORDER 
        SET ItemDescription=@ItemDescription,
        QuantityOrdered=@Quantity,
        ItemID=@ItemID,
        DetailID=@DetailID,
        OrderNumber=@OrderNumber,
        Price=@Price,
        TaxRate=@TaxRate 
        WHERE ID=@ID";

        /// <summary>
        /// The I n s e r t_ PURCHASEORDE r_ FORLATERDISBURSE
        /// </summary>
        private const string INSERT_PURCHASEORDER_FORLATERDISBURSE = @"INSERT into Worksheet_POLaterDisburse 
            (WorksheetID, Status, Originator,StoreID,PlannerType)";

        /// <summary>
        /// Deletes a worksheet only while its status is 1. The WorksheetStore rows are removed
        /// before the Worksheet row. The batch selects 1 when it deleted and 0 otherwise. If no
        /// worksheet has the ID, the status subquery yields NULL, the comparison is not true, and
        /// the ELSE branch returns 0. DeleteWorksheetByID reads this 1 or 0 as a bool.
        /// </summary>
        private const string DELETE_WORKSHEET_BYID = @"
                                               IF ((SELECT [Status] FROM [Worksheet] WHERE [ID] = @Id) = 1)
                                                BEGIN
                                                    DELETE FROM [WorksheetStore] WHERE [WorksheetID] = @Id;
                                                    DELETE FROM [Worksheet] WHERE [Status] = 1 AND [ID] = @Id
                                                    SELECT 1
                                                END
                                                ELSE
                                                    SELECT 0";

        /// <summary>
        /// The insert worksheet update item block sales SQL
        /// </summary>
        private const string SqlInsertWorksheetUpdateItemBlockSales = @" 
            INSERT INTO Worksheet_ItemBlockSales (WorksheetID, ItemID, BlockSalesType, BlockSalesReason, BlockSalesScheduleID, BlockSalesBeforeDate, BlockSalesAfterDate, SyncGuid) VALUES (@WorksheetID, @ItemID, @BlockSalesType, @BlockSalesReason, @BlockSalesScheduleID, @BlockSalesBeforeDate, @BlockSalesAfterDate, @SyncGuid)
            SELECT SCOPE_IDENTITY()
            ";

        /// <summary>
        /// The update worksheet update item block sales SQL
        /// </summary>
        private const string SqlUpdateWorksheetUpdateItemBlockSales = @"
            UPDATE Worksheet_ItemBlockSales SET
                BlockSalesType = @BlockSalesType,
                BlockSalesReason = @BlockSalesReason,
                BlockSalesScheduleID = @BlockSalesScheduleID,
                BlockSalesBeforeDate = @BlockSalesBeforeDate,
                BlockSalesAfterDate = @BlockSalesAfterDate
            WHERE ID = @ID
            ";

        /// <summary>
        /// The insert worksheet update item discounts SQL
        /// </summary>
        private const string SqlInsertWorksheetUpdateItemDiscounts = @" 
            INSERT INTO Worksheet_ItemDiscount (WorksheetID, ItemID, QuantityDiscountID, SyncGuid) VALUES (@WorksheetID, @ItemID, @NewQuantityDiscountID, @SyncGuid)
            SELECT SCOPE_IDENTITY()
            ";

        /// <summary>
        /// The update worksheet update item discounts SQL
        /// </summary>
        private const string SqlUpdateWorksheetUpdateItemDiscounts = @"
            UPDATE Worksheet_ItemDiscount SET
                QuantityDiscountID = @NewQuantityDiscountID
            WHERE ID = @ID
            ";

        /// <summary>
        /// The insert worksheet item restock SQL
        /// </summary>
        private const string SqlInsertWorksheetItemRestock = @"
            Insert into Worksheet_ItemRestock(WorksheetID, ItemID, ReorderPoint, RestockLevel) 
            values(@WorksheetID, @ItemID, @ReorderPoint, @RestockLevel)
        ";

        /// <summary>
        /// The update worksheet item restock SQL
        /// </summary>
        private const string SqlUpdateWorksheetItemRestock = @"
            UPDATE Worksheet_ItemRestock 
            SET ReorderPoint = @ReorderPoint, RestockLevel = @RestockLevel
            WHERE ID = @ID
        ";

        /// <summary>
        /// The insert worksheet header_ master po
        /// </summary>
        private const string INSERT_WorksheetHeader_MasterPO = @"insert into WorksheetHeader_MasterPO(MasterPO,SyncGuid)
            values(@MasterPO,@SyncGuid) SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// The insert worksheet inventory transfer
        /// </summary>
        private const string INSERT_WORKSHEET_INV_TRANSFER = @"INSERT INTO WORKSHEET_INVENTORYTRANSFER(WORKSHEETID,ITEMID,DETAILID,QUANTITYTOTRANSFER)
                VALUES(@WorksheetId,@ItemID,@DetailID,@QuantityTransferred)";

        /// <summary>
        /// The update worksheet inventory transfer
        /// </summary>
        private const string UPADTE_WORKSHEET_INV_TRANSFER = @"UPDATE WORKSHEET_INVENTORYTRANSFER SET QUANTITYTOTRANSFER=@QuantityTransferred WHERE
        ID=@ID";

        #endregion Private Constants

        #region Worksheet Commands

        /// <summary>
        /// Inserts the worksheet asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <returns></returns>
        public async Task<WorksheetModel> InsertWorksheetAsync(IMeldadexTransactionContext context, WorksheetModel worksheet)
        {
            // IDENT_CURRENT gives the last identity value generated for Worksheet and is the
            // starting point for picking the new ID. FirstOrDefault yields 0 if the query returns
            // no row.
            var lastIndex = await context.Connection.QueryAsync<int>(@"SELECT Ident_current('Worksheet')", null, context.Transaction);
            int currentIndex = lastIndex.FirstOrDefault();
            // Candidate IDs are tried upward from identity + 1 until one is not used as a
            // PurchaseOrder PONumber, so the worksheet ID never equals an existing PO number.
            // Example: identity 120 with PO numbers '121' and '122' present: 121 and 122 are
            // rejected, and 123 is taken.
            var uniqueIndex = false;
            while (!uniqueIndex)
            {
                // Each pass raises the candidate first. The first value tested is therefore the
                // one after the last identity, never the last identity itself.
                currentIndex += 1;
                // The candidate is compared as text because PONumber is quoted in the query. The
                // query returns a row holding 1 only when a PO with that number exists.
                var isLastIndexUsed = await context.Connection.QueryAsync<int>(
                                            $@"SELECT 1 FROM PurchaseOrder WHERE PONumber = '{currentIndex}'",
                                                                            null, context.Transaction);
                // With no matching PO the result is empty, FirstOrDefault gives 0, and the loop
                // stops at this candidate.
                if (isLastIndexUsed.FirstOrDefault() == 0) { uniqueIndex = true; }
            }
            // The chosen ID is put on the model before the insert, because
            // SqlInsertWorksheetWithID binds @ID from it.
            worksheet.ID = currentIndex;
            // Title is cut to at most 50 characters, e.g. a 64-character title keeps its first 50.
            // Title must not be null, since Substring is called on it directly.
            worksheet.Title = worksheet.Title.Substring(0, worksheet.Title.Length > 50 ? 50 : worksheet.Title.Length);
            // SqlInsertWorksheetWithID switches IDENTITY_INSERT on around the insert, so the row
            // is stored under the chosen ID and not a newly generated one.
            var id = await context.Connection.QueryAsync(SqlInsertWorksheetWithID, worksheet, context.Transaction);
            // The caller gets the same model instance back, now holding the ID that was stored.
            return worksheet;
        }

        /// <summary>
        /// Inserts the worksheet store asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="store">The store.</param>
        /// <returns></returns>
        public async Task<WorksheetStoreModel> InsertWorksheetStoreAsync(IMeldadexTransactionContext context, WorksheetStoreModel store)
        {
            // The store row's ID comes from the SCOPE_IDENTITY select after the insert. It is 0 if
            // nothing is returned.
            var id = await context.Connection.QueryAsync<int>(SqlInsertWorksheetStore, store, context.Transaction);
            store.ID = id.FirstOrDefault();

            return store;
        }

        /// <summary>
        /// Inserts the worksheet history asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="history">The history.</param>
        /// <returns></returns>
        public async Task<WorksheetHistoryModel> InsertWorksheetHistoryAsync(IMeldadexTransactionContext context, WorksheetHistoryModel history)
        {
            // The history row's ID comes from the SCOPE_IDENTITY select after the insert. It is 0
            // if nothing is returned.
            var id = await context.Connection.QueryAsync<int>(SqlInsertWorksheetHistory, history, context.Transaction);
            history.ID = id.FirstOrDefault();

            return history;
        }

        /// <summary>
        /// Inserts the worksheet update item prices asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <param name="resultTable">The result table.</param>
        /// <param name="storeId">The store identifier.</param>
        /// <returns></returns>
        public async Task InsertWorksheetUpdateItemPricesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, int storeId)
        {
            // Copies per-store price values from ItemDynamic into WorksheetUpdateItemPrices for
            // every item ID listed in the table named by resultTable. That table needs ID and
            // WSStoreID columns. WSStoreID 0 applies a row to any store; any other value applies
            // it only to that store. The outer filter keeps ItemDynamic rows of storeId alone.
            // Example: with storeId 4, a row (ID 10, WSStoreID 0) copies item 10's store-4 values,
            // and a row (ID 11, WSStoreID 7) copies nothing. Each new row gets its SyncGuid from
            // dbo.GenerateSyncGuid().
            var SqlInsertWorksheetUpdateItemPrices = string.Format(@"INSERT INTO WorksheetUpdateItemPrices 
                (WorksheetID, ItemID, Price, Cost, PriceLevelA, PriceLevelB, PriceLevelC, MSRP, SalePrice, SaleStartDate,
                 SaleEndDate,LowerBound, UpperBound, BuydownPrice, BuydownQuantity, SyncGuid)
                select {0} as WorkSheetId,ItemID, Price, Cost, PriceLevelA, PriceLevelB, PriceLevelC, MSRP, SalePrice, SaleStartDate, SaleEndDate, LowerBound, 
                UpperBound, BuydownPrice, BuydownQuantity, dbo.GenerateSyncGuid() from itemdynamic
                inner join {1} ON itemDynamic.ItemId= {2}.ID AND ({3}.[WSStoreID]=0 OR {4}.[WSStoreID]=[ItemDynamic].[StoreID])
                where Storeid={5};SELECT @@ROWCOUNT ", worksheetId, resultTable, resultTable, resultTable, resultTable, storeId);
            // All values are placed in the SQL text itself, so no parameter object is passed.
            await context.Connection.ExecuteAsync(SqlInsertWorksheetUpdateItemPrices,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheet update item prices asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <param name="resultTable">The result table.</param>
        /// <returns></returns>
        public async Task InsertWorksheetUpdateItemStaticPricesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable)
        {
            // This variant copies the central Item values, not per-store ones, and has no store
            // filter. Item's PriceA/B/C and PriceLowerBound/PriceUpperBound fill the
            // PriceLevelA/B/C and LowerBound/UpperBound columns. Here resultTable needs only an ID
            // column.
            var SqlInsertWorksheetUpdateItemPrices = string.Format(@"INSERT INTO [WorksheetUpdateItemPrices]
                ([WorksheetID], [ItemID], [Price], [Cost], [PriceLevelA], [PriceLevelB], [PriceLevelC], [MSRP], [SalePrice], [SaleStartDate],
                 [SaleEndDate],[LowerBound], [UpperBound], [BuydownPrice], [BuydownQuantity], [SyncGuid])
                SELECT {0} as [WorkSheetId],[Item].[ID] ,[Item].[Price], [Item].[Cost], [Item].[PriceA], [Item].[PriceB], [Item].[PriceC], [Item].[MSRP], [Item].[SalePrice], [Item].[SaleStartDate],[Item].[SaleEndDate],[Item].[PriceLowerBound], 
                [Item].[PriceUpperBound], [Item].[BuydownPrice], [Item].[BuydownQuantity], dbo.GenerateSyncGuid() FROM [Item]
                INNER JOIN {1} ON [Item].[ID] = {2}.[ID];SELECT @@ROWCOUNT ", worksheetId, resultTable, resultTable);
            // Like the per-store variant, everything is in the SQL text and no parameters are
            // bound.
            await context.Connection.ExecuteAsync(SqlInsertWorksheetUpdateItemPrices,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// Inserts the item tax asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <param name="resultTable">The result table.</param>
        /// <returns></returns>
        public async Task InsertWorksheetItemTaxAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, int storeId)
        {
            // Takes each listed item's TaxID from its ItemDynamic row for storeId, using the same
            // WSStoreID rule as the per-store price copy: 0 means any store, otherwise only the
            // matching store. Items with no ItemDynamic row for that store produce no tax row.
            var SqlInsertWorksheet_ItemTax = string.Format(@"INSERT INTO Worksheet_ItemTax (WorksheetID, ItemID, TaxID, SyncGuid) 
                Select {0} as worksheetId,ItemId,TaxID as TaxID,dbo.GenerateSyncGuid() from ItemDynamic
                inner join {1} ON itemDynamic.ItemId= {2}.ID AND ({3}.[WSStoreID]=0 OR {4}.[WSStoreID]=[ItemDynamic].[StoreID])
                where storeId={5} ", worksheetId, resultTable, resultTable, resultTable, resultTable, storeId);
            // Runs in the caller's transaction with no parameters, since the worksheet ID, table
            // name and store ID are already in the text.
            await context.Connection.ExecuteAsync(SqlInsertWorksheet_ItemTax,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// Updates the worksheet asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <returns></returns>
        public Task UpdateWorksheetAsync(IMeldadexTransactionContext context, WorksheetModel worksheet)
        {
            // Title gets the same 50-character cut as on insert, so an update cannot store a
            // longer title. The UPDATE rewrites every column, SyncGuid included, for the row with
            // the model's ID.
            worksheet.Title = worksheet.Title.Substring(0, worksheet.Title.Length > 50 ? 50 : worksheet.Title.Length);
            return context.Connection.ExecuteAsync(SqlUpdateWorksheet,
                                                        worksheet, context.Transaction);
        }

        /// <summary>
        /// Approves the worksheet asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <returns></returns>
        public Task ApproveWorksheetAsync(IMeldadexTransactionContext context, int worksheetID)
        {
            // Sets status 2 on the worksheet and on all of its store rows, whatever their current
            // status. UnApproveWorksheetAsync reverses this move from 2 back to 1.
            return context.Connection.ExecuteAsync(SqlApproveWorksheet,
                                                        new { ID = worksheetID }, context.Transaction);
        }

        /// <summary>
        /// Approves the worksheet failed asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <param name="reason">The reason.</param>
        /// <returns></returns>
        public Task ApproveWorksheetFailedAsync(IMeldadexTransactionContext context, int worksheetID, string reason)
        {
            // The failed status values are fixed when the instance is built from
            // WorksheetStatus.Processed_Failed. The store rows are updated before the history
            // insert, so each history row copies the failed status along with the store's ID and
            // the reason as Comment. The batch writes one history row per WorksheetStore row of
            // the worksheet.
            return context.Connection.ExecuteAsync(SqlApproveWorksheetFailed,
                                                        new { ID = worksheetID, Comment = reason }, context.Transaction);
        }

        /// <summary>
        /// The worksheet goes from 2 to 1 only when it is currently 2. Store rows are reset only
        /// when every store row of the worksheet is at 2. Example: with three store rows, two at 2
        /// and one at another status, the counts are 2 and 3, so no store row changes. With no
        /// store rows both counts are 0 and the update matches nothing. The int returned is the
        /// affected-row count ExecuteAsync reports for the batch.
        /// </summary>
        public Task<int> UnApproveWorksheetAsync(IMeldadexTransactionContext context, int worksheetID)
        {
            return context.Connection.ExecuteAsync(SqlUnApproveWorksheet, new { ID = worksheetID }, context.Transaction);
        }

        /// <summary>
        /// Acknowledges the worksheet asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <returns></returns>
        public Task AcknowledgeWorksheetAsync(IMeldadexTransactionContext context, int worksheetID)
        {
            // Sets WorksheetStatus.Processed on the worksheet and all its store rows
            // unconditionally, whatever status they hold now.
            return context.Connection.ExecuteAsync(SqlAcknowledgeWorksheet,
                                                        new { ID = worksheetID }, context.Transaction);
        }

        /// <summary>
        /// Updates the worksheet update item prices asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetUpdateItemPrices">The worksheet update item prices.</param>
        /// <returns></returns>
        public Task UpdateWorksheetUpdateItemPricesAsync(IMeldadexTransactionContext context, WorksheetUpdateItemPricesModel worksheetUpdateItemPrices)
        {
            // A model with ID 0 or less is treated as new and inserted. ExecuteAsync returns
            // affected rows, not the SCOPE_IDENTITY value, so the model's ID is left as it was.
            if (worksheetUpdateItemPrices.ID <= 0)
            {
                return context.Connection.ExecuteAsync(SqlInsertWorksheetUpdateItemPrices,
                                                        worksheetUpdateItemPrices, context.Transaction);
            }

            // The update changes only the price, cost, bound, sale and buydown columns.
            // WorksheetID, ItemID and SyncGuid keep their stored values.
            return context.Connection.ExecuteAsync(SqlUpdateWorksheetUpdateItemPrices,
                                                        worksheetUpdateItemPrices, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheet download items asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="downloadItemModel">The download item model.</param>
        /// <returns></returns>
        public Task InsertWorksheetDownloadItemsAsync(IMeldadexTransactionContext context, WorksheetDownloadItemModel downloadItemModel)
        {
            // Only models with ID 0 or less are inserted. An existing row has nothing to update in
            // this table, so a completed task with 0 is returned.
            if (downloadItemModel.ID <= 0)
            {
                return context.Connection.ExecuteAsync(sqlInsertWorksheetUpdateItem,
                                                        downloadItemModel, context.Transaction);
            }

            // Task.FromResult(0) lets both branches return a Task without touching the database.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Inserts the worksheet download items asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <param name="storeId">The store identifier.</param>
        /// <param name="resultTable">The result table.</param>
        /// <returns></returns>
        public Task InsertWorksheetDownloadItemsAsync(IMeldadexTransactionContext context, int worksheetId, int storeId, string resultTable)
        {
            // Adds one Worksheet_ItemUpdate row per resultTable row whose WSStoreID is 0 or equals
            // storeId. The table's ID column is used as the item ID without joining Item, so IDs
            // are copied as listed.
            var sqlInsertWorksheetUpdateItemSelect = string.Format(@"INSERT INTO Worksheet_ItemUpdate(WorksheetID, ItemID, SyncGuid)
                Select {0} as worksheetId, {1}.ID AS ItemId,dbo.GenerateSyncGuid() FROM {2}
                WHERE  ({3}.[WSStoreID]=0 OR {4}.[WSStoreID]={5}) ", worksheetId, resultTable, resultTable, resultTable, resultTable, storeId);
            // Returns the ExecuteAsync task directly, so the insert runs when the caller awaits
            // it, inside the caller's transaction.
            return context.Connection.ExecuteAsync(sqlInsertWorksheetUpdateItemSelect, null, context.Transaction);
        }

        /// <summary>
        /// Updates the worksheet item tax asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetItemTax">The worksheet item tax.</param>
        /// <returns></returns>
        public Task UpdateWorksheetItemTaxAsync(IMeldadexTransactionContext context, Worksheet_ItemTaxModel worksheetItemTax)
        {
            // Same upsert rule as the other content kinds: ID <= 0 inserts. Note that the update
            // here also rewrites WorksheetID and ItemID from the model, not just TaxID.
            if (worksheetItemTax.ID <= 0)
            {
                return context.Connection.ExecuteAsync(SqlInsertWorksheet_ItemTax,
                                                        worksheetItemTax, context.Transaction);
            }

            return context.Connection.ExecuteAsync(SqlUpdateWorksheet_ItemTax,
                                                        worksheetItemTax, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheet header purchase order asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetHeaderPurchase">The worksheet header purchase.</param>
        /// <returns></returns>
        public async Task<WorksheetHeaderPurchaseOrderModel> InsertWorksheetHeaderPurchaseOrderAsync(IMeldadexTransactionContext context, WorksheetHeaderPurchaseOrderModel worksheetHeaderPurchase)
        {
            // The header's ID comes from the SCOPE_IDENTITY select that follows the insert. It is 0
            // if no row comes back.
            var result = await context.Connection.QueryAsync<int>(insertWkshHeaderPO, worksheetHeaderPurchase, context.Transaction);
            worksheetHeaderPurchase.ID = result.FirstOrDefault();
            // The ID is written onto the passed header model, so later calls such as
            // UpdateWorksheetHeaderPurchaseOrderAsync can find the row by that ID.
            return worksheetHeaderPurchase;
        }

        /// <summary>
        /// Updates the worksheet purchase order asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetPurchase">The worksheet purchase.</param>
        /// <returns></returns>
        public Task UpdateWorksheetPurchaseOrderAsync(IMeldadexTransactionContext context, WorksheetPurchaseOrderModel worksheetPurchase)
        {
            // PO lines follow the ID <= 0 insert rule. The model's Quantity is bound to the
            // QuantityOrdered column through the @Quantity parameter. The update leaves
            // WorksheetID and StoreID unchanged.
            if (worksheetPurchase.ID <= 0)
            {
                // The new line's identity is selected but not read back, because ExecuteAsync
                // returns only the affected-row count.
                return context.Connection.ExecuteAsync(insertWkshPO, worksheetPurchase, context.Transaction);
            }

            // This update rewrites description, quantity, item, detail, order number, price and
            // tax rate for the line with the model's ID.
            return context.Connection.ExecuteAsync(updateWkshPO, worksheetPurchase, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheed puchase order for later dissbursement.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet id.</param>
        /// <param name="stores">The stores.</param>
        /// <param name="plannerType">Type of the planner.</param>
        /// <returns></returns>
        public Task InsertWorksheetPurchaseOrder_ForLaterDisburse(IMeldadexTransactionContext context, int worksheetId, int[] stores, char plannerType)
        {
            // Builds one SELECT per store and joins them with UNION ALL, then appends the result
            // to the INSERT column list held in INSERT_PURCHASEORDER_FORLATERDISBURSE. The INSERT
            // maps columns by position, so the aliases are only labels. Status is always 0 and the
            // originator flag always 1.
            var resultSB = new StringBuilder();

            // Every store adds a SELECT line followed by UNION ALL, so the text always ends with
            // one UNION ALL too many, removed below.
            foreach (var item in stores)
            {
                // plannerType is quoted as a character literal. Example: worksheet 10, stores
                // [3,5], type 'P' yields "Select 10 … 3 as StoreID,'P' …" UNION ALL "Select 10 … 5
                // as StoreID,'P' …".
                resultSB.AppendLine(string.Format(@"Select {0} as WkshId,{1} as Status,{2} as Origionator,{3} as StoreID,'{4}' as PlannerType", worksheetId, 0, 1, item, plannerType));
                resultSB.AppendLine("UNION ALL");
                resultSB.AppendLine();
            }

            var sql = resultSB.ToString();
            // Cutting at the last UNION ALL drops the trailing one along with what follows it.
            // stores must not be empty: with no SELECT lines, LastIndexOf returns -1 and
            // Substring(0, -1) throws ArgumentOutOfRangeException.
            var lastIndexOfStrToRemove = sql.LastIndexOf("UNION ALL");
            sql = sql.Substring(0, lastIndexOfStrToRemove);
            return context.Connection.ExecuteAsync(INSERT_PURCHASEORDER_FORLATERDISBURSE + sql,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheet purchase order asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="contentsTempTableName">Name of the contents temporary table.</param>
        /// <returns></returns>
        public async Task InsertWorksheetPurchaseOrderAsync(IMeldadexTransactionContext context, string contentsTempTableName)
        {
            // Copies PO lines from the temporary table named by the caller. DISTINCT collapses
            // rows that agree in every copied column into one line. The table must supply all nine
            // columns listed.
            await context.Connection.ExecuteAsync(@"INSERT INTO WORKSHEET_PURCHASEORDER(WorksheetID,ItemDescription,QuantityOrdered,
            ItemID,DetailID,OrderNumber,Price,StoreID,TaxRate)
            SELECT DISTINCT WorksheetID,ItemDescription,QuantityOrdered,
            ItemID,DetailID,OrderNumber,Price,StoreID,TaxRate FROM " + contentsTempTableName,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// Updates the worksheet header purchase order asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetHeaderPurchase">The worksheet header purchase.</param>
        /// <returns></returns>
        public Task UpdateWorksheetHeaderPurchaseOrderAsync(IMeldadexTransactionContext context, WorksheetHeaderPurchaseOrderModel worksheetHeaderPurchase)
        {
            // The header update rewrites every field except WorksheetID for the header row with
            // the model's ID.
            return context.Connection.ExecuteAsync(updateWkshHeaderPO, worksheetHeaderPurchase, context.Transaction);
        }

        /// <summary>
        /// Deletes the worksheet content asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dsk">The data source kind.</param>
        /// <param name="contents">The contents.</param>
        /// <returns></returns>
        public Task DeleteWorksheetContentAsync(IMeldadexTransactionContext context, DataSourceKind dsk, params int[] contents)
        {
            // The target table stays empty unless the content kind maps to one of the tables
            // below. An empty table name makes the method do nothing.
            var table = string.Empty;
            switch (dsk)
            {
                case DataSourceKind.Worksheet_SupplierList:
                    table = @"Worksheet_SupplierList";
                    break;

                // Three kinds share WorksheetUpdateItemPrices, so deleting content of any of them
                // removes rows from the same table.
                case DataSourceKind.Prices:
                case DataSourceKind.ManualPrices:
                case DataSourceKind.TaxRateAndFees:
                    table = @"WorksheetUpdateItemPrices";
                    break;

                case DataSourceKind.PriceLevel:
                    table = @"Worksheet_ItemPrice";
                    break;

                case DataSourceKind.ReOrder:
                    table = @"Worksheet_ItemRestock";
                    break;

                case DataSourceKind.Tax:
                    table = @"Worksheet_ItemTax";
                    break;

                case DataSourceKind.Items:
                    table = @"Worksheet_ItemUpdate";
                    break;

                case DataSourceKind.PurchaseOrders:
                    table = @"Worksheet_PurchaseOrder";
                    break;

                case DataSourceKind.InventoryTransfer:
                    table = @"Worksheet_InventoryTransfer";
                    break;

                case DataSourceKind.BlockSales:
                    table = @"Worksheet_ItemBlockSales";
                    break;

                case DataSourceKind.QuantityDiscount:
                    table = @"Worksheet_ItemDiscount";
                    break;
            }

            // A kind with no mapping returns a completed task with 0 instead of running a DELETE.
            if (string.IsNullOrEmpty(table))
            {
                return Task.FromResult(0);
            }

            // Deletes by row ID only, with the IDs joined by commas: contents [4, 9] gives
            // "in(4,9)". Rows are not limited to one worksheet, so the IDs themselves must
            // identify the rows. contents must not be empty, because "in()" is not valid T-SQL.
            return context.Connection.ExecuteAsync(@"DELETE FROM " + table + @" where id  
                in(" + string.Join(",", contents) + ")", null, context.Transaction);
        }

        /// <summary>
        /// Deletes the worksheet PO charges asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="contents">The contents.</param>
        /// <returns></returns>
        public Task DeleteWorksheetPOChargesAsync(IMeldadexTransactionContext context, params int[] contents)
        {
            // Removes PO lines by ID with the same comma-joined list. As in
            // DeleteWorksheetContentAsync, an empty contents array yields "IN()", which SQL Server
            // rejects.
            return context.Connection.ExecuteAsync(@"DELETE FROM [WORKSHEET_PURCHASEORDER] WHERE [ID]  
                IN(" + string.Join(",", contents) + ")", null, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheet_ supplier list asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="wssl">The wssl.</param>
        /// <returns></returns>
        public async Task<WorkSheet_SupplierList> InsertWorksheet_SupplierListAsync(IMeldadexTransactionContext context, WorkSheet_SupplierList wssl)
        {
            // The SL_ parameter names bind to the supplier list model's properties. The
            // SCOPE_IDENTITY value is read as the new row's ID.
            var lastIndex = await context.Connection.QueryAsync<int>(insertWS_SL, wssl, context.Transaction);
            ((ItemModel)wssl).ID = lastIndex.FirstOrDefault();
            // The ID is set through the ItemModel view of the object, the same member the upsert
            // below tests. The model is returned with that ID.
            return wssl;
        }

        /// <summary>
        /// Updates the worksheet_ supplier list asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="wssl">The wssl.</param>
        /// <returns></returns>
        public Task UpdateWorksheet_SupplierListAsync(IMeldadexTransactionContext context, WorkSheet_SupplierList wssl)
        {
            // The ID <= 0 test reads the same ItemModel-level ID that the insert method sets, so a
            // row inserted through InsertWorksheet_SupplierListAsync is updated on the next call.
            if (((ItemModel)wssl).ID <= 0)
            {
                return context.Connection.ExecuteAsync(insertWS_SL, wssl, context.Transaction);
            }

            // The update rewrites the supplier list reference and ordering values by row ID.
            // WorksheetID and SyncGuid keep their stored values.
            return context.Connection.ExecuteAsync(updateWS_SL, wssl, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheet header_ master po.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="masterPONumber">The master po number.</param>
        /// <returns>
        /// Master PO ID
        /// </returns>
        public async Task<int> InsertWorksheetHeader_MasterPO(IMeldadexTransactionContext context, int masterPONumber, Guid syncGuid)
        {
            // The INSERT returns no result set, so the scalar read is the SCOPE_IDENTITY value that
            // follows. That value is the master PO row's ID.
            return await context.Connection.ExecuteScalarAsync<int>(INSERT_WorksheetHeader_MasterPO, new { MasterPO = masterPONumber, SyncGuid = syncGuid }, context.Transaction);
        }

        /// <summary>
        /// Inserts the Worksheet inventory transfer order.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="inventoryTransferOrderModel">The inventory transfer order model.</param>
        /// <returns></returns>
        public Task Insert_Worksheet_InventoryTransfer(IMeldadexTransactionContext context, WorksheetInventoryTransferOrderModel inventoryTransferOrderModel)
        {
            // The anonymous object renames the model's Quantity to @QuantityTransferred, which the
            // insert binds to QUANTITYTOTRANSFER. The other three properties keep their names as
            // parameters.
            return context.Connection.ExecuteAsync(INSERT_WORKSHEET_INV_TRANSFER,
                                                    new
                                                    {
                                                        inventoryTransferOrderModel.WorksheetID,
                                                        inventoryTransferOrderModel.ItemID,
                                                        inventoryTransferOrderModel.DetailID,
                                                        QuantityTransferred = inventoryTransferOrderModel.Quantity
                                                    }, context.Transaction);
        }

        /// <summary>
        /// Inserts the Worksheet inventory transfer order.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <param name="resultTable">The result table.</param>
        /// <returns></returns>
        public Task Insert_Worksheet_InventoryTransfer(IMeldadexTransactionContext context, int worksheetId, string resultTable)
        {
            // Copies transfer lines from resultTable, which needs ItemID and Quantity columns.
            // DetailID is always 0. DISTINCT removes only fully identical rows, so one item listed
            // with two quantities yields two lines.
            var SqlInsertWorksheetUpdateItemSelect = string.Format(@"INSERT INTO WORKSHEET_INVENTORYTRANSFER(WORKSHEETID, ITEMID, DETAILID, QUANTITYTOTRANSFER)
                Select DISTINCT {0} as worksheetId, {1}.ItemID AS ItemId,0 AS [DetailID],{2}.[Quantity] 
                FROM {3} ", worksheetId, resultTable, resultTable, resultTable);
            return context.Connection.ExecuteAsync(SqlInsertWorksheetUpdateItemSelect, null, context.Transaction);
        }

        /// <summary>
        /// Updates the Worksheet inventory transfer order.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="inventoryTransferOrderModel">The inventory transfer order model.</param>
        /// <returns></returns>
        public Task Update_Worksheet_InventoryTransfer(IMeldadexTransactionContext context, WorksheetInventoryTransferOrderModel inventoryTransferOrderModel)
        {
            // New lines (ID <= 0) use the same parameter mapping as
            // Insert_Worksheet_InventoryTransfer.
            if (inventoryTransferOrderModel.ID <= 0)
            {
                return context.Connection.ExecuteAsync(INSERT_WORKSHEET_INV_TRANSFER, new
                {
                    inventoryTransferOrderModel.WorksheetID,
                    inventoryTransferOrderModel.ItemID,
                    inventoryTransferOrderModel.DetailID,
                    QuantityTransferred = inventoryTransferOrderModel.Quantity
                }, context.Transaction);
            }
            // An existing line changes only its quantity. Item, detail and worksheet stay as
            // stored.
            return context.Connection.ExecuteAsync(UPADTE_WORKSHEET_INV_TRANSFER,
                                                    new
                                                    {
                                                        QuantityTransferred = inventoryTransferOrderModel.Quantity,
                                                        inventoryTransferOrderModel.ID
                                                    }, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheet_ supplier update list asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="wssl">The wssl.</param>
        /// <returns></returns>
        public Task InsertWorksheet_SupplierUpdateListAsync(IMeldadexTransactionContext context, WorkSheet_SupplierUpdate wssl)
        {
            // Inserts the supplier update row. The identity select is not read back here;
            // UpdateWorksheet_SupplierUpateAsync is the path that stores the new ID on the model.
            return context.Connection.ExecuteAsync(insertWS_SU, wssl, context.Transaction);
        }

        /// <summary>
        /// Updates the worksheet_ supplier update asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="wsSupplierUpdate">The ws supplier update.</param>
        /// <returns></returns>
        public async Task UpdateWorksheet_SupplierUpateAsync(IMeldadexTransactionContext context, WorkSheet_SupplierUpdate wsSupplierUpdate)
        {
            // A new model is inserted first and gets its SCOPE_IDENTITY value as ID, so the
            // POA_Supplier step below always runs for a supplier that has a
            // Worksheet_SupplierUpdate row.
            if (wsSupplierUpdate.ID <= 0)
            {
                var lastIndex = await context.Connection.QueryAsync<int>(insertWS_SU, wsSupplierUpdate, context.Transaction);
                wsSupplierUpdate.ID = lastIndex.FirstOrDefault();
            }
            // Upserts POA_Supplier keyed by SupplierID. A missing supplier is inserted with that
            // explicit ID, an empty ExtCode, zeros for the other references and Inactive 0. An
            // existing one gets only TaxGroupID and MinOrderValue changed. @TaxGroupIDNew,
            // @MinOrderValueNew and @NewSyncGuid bind to the model's properties of those names.
            var SqlUpdateWorksheet_SU = @"IF NOT EXISTS(select * from POA_Supplier where ID = @SupplierID)
BEGIN
                            --SET IDENTITY_INSERT POA_Supplier ON
                              INSERT INTO [dbo].[POA_Supplier]
                                                           ([ID]
                                                           ,[ExtCode]
                                                           ,[GroupID]
                                                           ,[TaxGroupID]
                                                           ,[PurchaserID]
                                                           ,[ShipViaID]
                                                           ,[PayTermID]
                                                           ,[MinOrderValue]
                                                           ,[Inactive]
                                                           ,[SyncGuid])
                                                     VALUES
                                                           (@SupplierID
                                                           ,''
                                                           ,0
                                                           ,@TaxGroupIDNew
                                                           ,0
                                                           ,0
                                                           ,0
                                                           ,@MinOrderValueNew
                                                           ,0        
                                                           ,@NewSyncGuid)
                            --SET IDENTITY_INSERT POA_Supplier OFF
 END                
 ELSE
                                    UPDATE [dbo].[POA_Supplier]
                                       SET [TaxGroupID] = @TaxGroupIDNew,
                                       [MinOrderValue] = @MinOrderValueNew
    
                                     WHERE ID=@SupplierID";
            // This runs in both branches, so the supplier values are rewritten on every call, not
            // only on first insert.
            await context.Connection.ExecuteAsync(SqlUpdateWorksheet_SU, wsSupplierUpdate, context.Transaction);
        }

        /// <summary>
        /// Prepares the download item with item dynamic.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="itemId">The item id.</param>
        /// <param name="storeId">The store id.</param>
        public async Task PrepareDownloadItemWithItemDynamic(IMeldadexTransactionContext context, int itemId, int storeId)
        {
            // Creates a store's ItemDynamic row from the central Item values only when that
            // item/store pair has none. Quantity and QuantityCommitted start at 0. An existing row
            // is not touched. An item ID missing from Item makes the SELECT empty, so nothing is
            // inserted.
            var SqlDownloadPrepare = @"IF NOT EXISTS(SELECT ITEMID FROM ITEMDYNAMIC WHERE ITEMID=@ItemId AND STOREID=@StoreId)
            BEGIN
                INSERT INTO ItemDynamic(ItemID, StoreID, TaxID, Quantity,QuantityCommitted, Price, Cost,
                PriceLevelA, PriceLevelB, PriceLevelC, MSRP, SalePrice, SaleStartDate, SaleEndDate, LowerBound, UpperBound, BuydownPrice, BuydownQuantity, ReorderPoint, Restocklevel)
            SELECT id,@StoreId,TaxID,0,0,Price,Cost,
	            PriceA,PriceB,PriceC,MSRP,SalePrice,SaleStartDate,SaleEndDate,PriceLowerBound,PriceUpperBound,BuydownPrice,BuydownQuantity,ReorderPoint,Restocklevel
                FROM ITEM where id = @ItemId
            END";
            // This prepares the per-store row that the ItemDynamic-based worksheet copies and
            // comparisons expect to find.
            await context.Connection.ExecuteAsync(SqlDownloadPrepare, new { ItemId = itemId, StoreId = storeId }, context.Transaction);
        }

        /// <summary>
        /// Deletes the worksheet contents unmodified within ItemPrice module.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <returns></returns>
        public async Task<int> DeleteWorksheetContentsUnModified_UpdatePrices(IMeldadexTransactionContext context, int worksheetId)
        {
            // Keeps only price rows in which some field differs from ItemDynamic for a store of
            // the worksheet, deletes the rest, then returns how many rows remain. Example:
            // ItemDynamic price 9.99 and a worksheet row at 9.99 with all other fields equal is
            // deleted; at 10.49 it is kept. Cost is not compared. A row with no ItemDynamic match,
            // or one whose only difference involves a NULL, makes every <> unknown and is deleted.
            // With several store rows, a row differing in any one store is kept.
            var query = @"DELETE FROM WorksheetUpdateItemPrices WHERE
            WorksheetID=@worksheetId AND ID NOT IN(
            SELECT wkshUIP.ID FROM WorksheetUpdateItemPrices wkshUIP
            INNER JOIN WorksheetStore WS on wkshUIP.WorksheetID= WS.WorksheetID
            LEFT OUTER JOIN ITEMDynamic id ON wkshUIP.ItemID = Id.ItemID AND WS.STOREID= ID.STOREID
            where wkshUIP.worksheetID=@worksheetId AND
            (id.Price<>wkshUIP.Price OR
            id.PriceLevelA<>wkshUIP.PriceLevelA OR
            id.PriceLevelB<>wkshUIP.PriceLevelB OR
            id.PriceLevelC<>wkshUIP.PriceLevelC OR
            id.MSRP<>wkshUIP.MSRP OR
            id.SalePrice<>wkshUIP.SalePrice OR
            id.SaleStartDate<>wkshUIP.SaleStartDate OR
            id.SaleEndDate<>wkshUIP.SaleEndDate OR
            id.LowerBound<>wkshUIP.LowerBound OR
            id.UpperBound<>wkshUIP.UpperBound OR
            id.BuydownPrice<>wkshUIP.BuydownPrice OR
            id.BuydownQuantity<>wkshUIP.BuydownQuantity))
            select COUNT(id) from WorksheetUpdateItemPrices where worksheetId=@worksheetId";

            // ExecuteScalarAsync reads the first column of the first result set, which is the
            // final COUNT because the DELETE returns no rows.
            return await context.Connection.ExecuteScalarAsync<int>(query, new { worksheetId = worksheetId }, context.Transaction);
        }

        /// <summary>
        /// Deletes the worksheet contents unmodified within 351 Update Prices module.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <returns></returns>
        public async Task<int> DeleteWorksheet351UpdatePricesContentsUnModified(IMeldadexTransactionContext context, int worksheetId)
        {
            // Compares against the central Item values instead of ItemDynamic, and includes Cost,
            // with no store join. Rows whose item is missing from Item drop out of the inner join
            // and are deleted. The remaining count for the worksheet is returned.
            var query = @"DELETE FROM [WorksheetUpdateItemPrices] WHERE
            [WorksheetID]=@worksheetId AND [ID] NOT IN(
            SELECT [wkshUIP].[ID] FROM [WorksheetUpdateItemPrices] [wkshUIP]
            INNER JOIN [Item] ON [wkshUIP].[ItemID] = [Item].[ID]
            WHERE wkshUIP.worksheetID=@worksheetId AND
            ( [Item].[Price] <> [wkshUIP].[Price] OR
            [Item].[Cost] <> [wkshUIP].[Cost] OR
            [Item].[PriceA] <> [wkshUIP].[PriceLevelA] OR
            [Item].[PriceB] <> [wkshUIP].[PriceLevelB] OR
            [Item].[PriceC] <> [wkshUIP].[PriceLevelC] OR
            [Item].[MSRP] <> [wkshUIP].[MSRP] OR
            [Item].[SalePrice] <> [wkshUIP].[SalePrice] OR
            [Item].[SaleStartDate] <> [wkshUIP].[SaleStartDate] OR
            [Item].[SaleEndDate] <> [wkshUIP].[SaleEndDate] OR
            [Item].[PriceLowerBound]<>[wkshUIP].[LowerBound] OR
            [Item].[PriceUpperBound]<>[wkshUIP].[UpperBound] OR
            [Item].[BuydownPrice] <> [wkshUIP].[BuydownPrice] OR
            [Item].[BuydownQuantity] <> [wkshUIP].[BuydownQuantity]));
            SELECT COUNT([id]) FROM [WorksheetUpdateItemPrices] WHERE [WorksheetId]=@worksheetId";

            return await context.Connection.ExecuteScalarAsync<int>(query, new { worksheetId = worksheetId }, context.Transaction);
        }

        /// <summary>
        /// Deletes the worksheet contents unmodified within the ordering info module.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <returns></returns>
        public async Task<int> DeleteWorksheetContentsUnModified_ChangeOrderingInfo(IMeldadexTransactionContext context, int worksheetId)
        {
            // Keeps supplier list rows whose MinimumOrder, Cost, ReorderNumber, MasterPackQuantity
            // or tax group differs from the source SupplierList and POA_Item. A missing POA_Item
            // tax group counts as 0 and is compared with TaxRate cast to INT, e.g. TaxRate 3
            // against TaxGroupID 3 is equal. Rows with no SupplierList match compare as unknown
            // and are deleted.
            var query = @"DELETE FROM Worksheet_SupplierList WHERE
            WorksheetID=@worksheetId AND ID NOT IN(
            SELECT wkshOrdInfo.ID FROM Worksheet_SupplierList wkshOrdInfo
            INNER JOIN WorksheetStore WS on wkshOrdInfo.WorksheetID= WS.WorksheetID
            LEFT OUTER JOIN SUPPLIERLIST sl ON wkshOrdInfo.SupplierListID =sl.ID 
            LEFT OUTER JOIN [POA_Item] ON [POA_Item].[ID]=[sl].[ItemID]
            where 
            wkshOrdInfo.worksheetId=@worksheetId AND (
            sl.MinimumOrder <> wkshOrdInfo.MinimumOrder OR
            sl.Cost <> wkshOrdInfo.Cost OR
            sl.ReorderNumber <> wkshOrdInfo.ReorderNumber OR
            sl.MasterPackQuantity <> wkshOrdInfo.MasterPackQuantity OR
            ISNULL([POA_Item].[TaxGroupID],0) <> CAST(wkshOrdInfo.TaxRate AS [INT])));
            SELECT Count(ID) FROM Worksheet_SupplierList where worksheetId = @worksheetId";

            // Returns the supplier list rows left for the worksheet after the prune.
            return await context.Connection.ExecuteScalarAsync<int>(query, new { worksheetId = worksheetId }, context.Transaction);
        }

        /// <summary>
        /// Deletes the worksheet contents unmodified within the tax module.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <returns></returns>
        public async Task<int> DeleteWorksheetContentsUnModified_ChangeTax(IMeldadexTransactionContext context, int worksheetId)
        {
            // Keeps tax rows whose TaxID differs from the store's ItemDynamic TaxID. A missing
            // ItemDynamic row counts as TaxID 0, so a worksheet TaxID of 0 for such an item is
            // deleted and any other value is kept. The count of remaining rows is returned.
            var query = @"DELETE FROM [Worksheet_ItemTax] WHERE
            WorksheetID=@worksheetId AND ID NOT IN(
            SELECT wkshTax.ID FROM [Worksheet_ItemTax] wkshTax
            INNER JOIN WorksheetStore WS on wkshTax.WorksheetID= WS.WorksheetID
            LEFT OUTER JOIN ITEMDYNAMIC id ON wkshTax.ItemId =id.ItemID AND id.StoreID= ws.StoreID 
            where wkshTax.WorksheetId=@worksheetId AND
            Isnull(id.TaxID,0) <> wkshTax.TaxID);
            SELECT COUNT(id) from [Worksheet_ItemTax] WHERE WorksheetID=@worksheetId ";

            // The returned count lets the caller see whether any tax change is left in the
            // worksheet.
            return await context.Connection.ExecuteScalarAsync<int>(query, new { worksheetId = worksheetId }, context.Transaction);
        }

        /// <summary>
        /// Prepares the items for worksheet.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        public async Task<string> PrepareItemsForWorksheet(IMeldadexTransactionContext context, ItemModel[] items)
        {
            // Hands the items, the connection and the context to WorksheetContentsHelper. The
            // returned string comes from that helper alone.
            return await WorksheetContentsHelper.PrepareItemsForWorksheet(items, context.Connection, context);
        }

        /// <summary>
        /// Deletes the worksheet contents not existing at the source store.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        public async Task<int> DeleteWorksheetContentsNotExistingAtSourceStore(IMeldadexTransactionContext context, int worksheetID)
        {
            // Deletes transfer lines whose item has no GlobalCatalog entry for the worksheet's
            // originating store (Originator = 1), matched by the item's SyncGuid with TableName
            // 'Item'. Lines whose item is absent from Item drop out of the inner join and are
            // kept. The count of lines left is returned.
            var query = @"DELETE  FROM Worksheet_InventoryTransfer WHERE 
            ID IN (SELECT invTR.ID FROM [Worksheet_InventoryTransfer] [invTR]
            INNER JOIN [WorksheetStore] [WS] ON [invTR].[WorksheetID]=[WS].[WorksheetID] AND [WS].[Originator]=1
            INNER JOIN [Item] ON [invTR].[ItemID]=[Item].[ID]
            LEFT OUTER JOIN [GlobalCatalog] [GC] ON [Item].[SyncGuid]=[GC].[SyncGuid]
            AND [TableName]='Item' AND [GC].[StoreId]=[WS].[STOREID]
            WHERE [invTR].[WorksheetID]=@WorksheetID AND  [GC].[SyncGuid] IS NULL);
            SELECT COUNT([ID]) FROM [Worksheet_InventoryTransfer] WHERE [WorksheetID]=@WorksheetID";

            // The @WorksheetID parameter is used both by the delete's filter and by the final
            // count.
            return await context.Connection.ExecuteScalarAsync<int>(query, new { WorksheetID = worksheetID }, context.Transaction);
        }

        /// <summary>
        /// Updates the worksheet recipient stores asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <param name="tempStoreTablesHolder">The temporary store tables holder.</param>
        public async Task UpdateWorksheetRecipientStoresAsync(IMeldadexTransactionContext context, int worksheetId, string tempStoreTablesHolder)
        {
            // Makes the worksheet's store rows match the stores listed in the named temp table.
            // Stores absent from the table are deleted first, then listed stores with no row are
            // inserted with status Generated and DateProcessed NULL. Example: existing {1,2} and
            // table {2,3}: store 1 is removed, 3 is added, and 2 keeps its status.
            var query = string.Format(@"DELETE WS FROM [WorksheetStore] [WS]
                LEFT OUTER JOIN {0} [temp] ON [WS].[StoreID]=[temp].[StoreID]
                WHERE[WS].[WorksheetID] = @WorksheetID AND [temp].[StoreID] IS NULL;
                INSERT INTO [WorksheetStore] ([WorksheetID],[StoreID],[Status], [DateProcessed])
                SELECT @WorksheetID,[temp].[StoreID],{1}, NULL FROM {2} temp 
                LEFT OUTER JOIN [WorksheetStore] [WS] ON [temp].[StoreID]=WS.[StoreID] AND [WS].[WorksheetID]=@WorksheetID
                WHERE [WS].[StoreID] IS NULL ",
                               tempStoreTablesHolder, Convert.ToInt16(WorksheetStatus.Generated), tempStoreTablesHolder);

            // The table name and status are in the text, and the worksheet ID is bound as
            // @WorksheetID for both statements.
            await context.Connection.ExecuteAsync(query, new { WorksheetID = worksheetId }, context.Transaction);
        }

        /// <summary>
        /// Updates the po tax rate asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <param name="taxRate">The tax rate.</param>
        public async Task UpdatePOTaxRateAsync(IMeldadexTransactionContext context, int worksheetID, double taxRate)
        {
            // Applies the same tax rate to every purchase-order header of the worksheet.
            var query = @"UPDATE WorksheetHeader_PurchaseOrder SET [TaxRate]=@TaxRate
                    WHERE WorksheetID=@WorksheetID";

            await context.Connection.ExecuteAsync(query,
                            new { TaxRate = taxRate, WorksheetID = worksheetID }, context.Transaction);
        }

        /// <summary>
        /// Inserts the worksheet item prices asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <param name="resultTable">The result table.</param>
        /// <param name="storeIds">The store ids.</param>
        public async Task InsertWorksheetItemPricesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, List<int> storeIds)
        {
            // Copies Item.Price for each ID in resultTable into Worksheet_ItemPrice with a
            // generated SyncGuid. The rows are not tied to any store.
            var SqlInsertWorksheetItemPrices = string.Format(@"
                INSERT INTO [Worksheet_ItemPrice]
                            (WorksheetID, ItemID, Price, SyncGuid)
                    SELECT  {0}, [Item].[ID], Price, dbo.GenerateSyncGuid()
                        FROM [Item]
                        INNER JOIN {1} ON [Item].[ID] = {2}.ID ;
                SELECT @@ROWCOUNT ", worksheetId, resultTable, resultTable);

            // Runs the insert with no bound parameters inside the caller's transaction.
            await context.Connection.ExecuteAsync(SqlInsertWorksheetItemPrices,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// Updates the worksheet item prices asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetUpdateItemPrices">The worksheet update item prices.</param>
        public Task UpdateWorksheetItemPricesAsync(IMeldadexTransactionContext context, WorksheetUpdateItemPricesModel worksheetUpdateItemPrices)
        {
            // Rows of Worksheet_ItemPrice are written from the same model type as the
            // update-prices table. The insert binds WorksheetID, ItemID, Price and SyncGuid, and
            // the update changes only Price by ID.
            if (worksheetUpdateItemPrices.ID <= 0)
            {
                return context.Connection.ExecuteAsync(SqlInsertWorksheetItemPrices,
                                                        worksheetUpdateItemPrices, context.Transaction);
            }

            return context.Connection.ExecuteAsync(SqlUpdateWorksheetItemPrices,
                                                        worksheetUpdateItemPrices, context.Transaction);
        }

        /// <summary>
        /// Deletes the worksheet contents unmodified within ItemPrice module.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <returns></returns>
        public async Task<int> DeleteWorksheetContentsUnModified_ItemPrices(IMeldadexTransactionContext context, int worksheetId)
        {
            // Keeps item price rows whose Price differs from ItemDynamic for a worksheet store,
            // deletes the rest, and returns the count left. A missing ItemDynamic row or a NULL
            // price gives an unknown comparison, so that row is deleted.
            var query = @"DELETE FROM Worksheet_ItemPrice WHERE
            WorksheetID=@worksheetId AND ID NOT IN(
            SELECT wkshUIP.ID FROM Worksheet_ItemPrice wkshUIP
            INNER JOIN WorksheetStore WS on wkshUIP.WorksheetID= WS.WorksheetID
            LEFT OUTER JOIN ITEMDynamic id ON wkshUIP.ItemID = Id.ItemID AND WS.STOREID= ID.STOREID
            where wkshUIP.worksheetID=@worksheetId AND
            (id.Price<>wkshUIP.Price))
            select COUNT(id) from Worksheet_ItemPrice where worksheetId=@worksheetId";

            return await context.Connection.ExecuteScalarAsync<int>(query, new { worksheetId = worksheetId }, context.Transaction);
        }

        /// <summary>
        /// Returns true only when the worksheet was still at status 1 and was deleted together with
        /// its store rows.
        /// </summary>
        public async Task<bool> DeleteWorksheetByID(IMeldadexTransactionContext context, int worksheetId)
        {

            return await context.Connection.ExecuteScalarAsync<bool>(DELETE_WORKSHEET_BYID, new { Id = worksheetId }, context.Transaction);
        }

        /// <summary>
        /// Copies each listed item's block-sales settings from Item into Worksheet_ItemBlockSales
        /// with a generated SyncGuid. resultTable needs an ID column.
        /// </summary>
        public async Task InsertWorksheetItemBlockSalesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable)
        {
            var SqlInsertWorksheetUpdateItemBlockSales = string.Format(@"INSERT INTO Worksheet_ItemBlockSales
                (WorksheetID, ItemID, BlockSalesType, BlockSalesReason, BlockSalesScheduleID, BlockSalesBeforeDate, BlockSalesAfterDate, SyncGuid)
                SELECT {0} as WorkSheetId, [Item].[ID], [Item].[BlockSalesType], [Item].[BlockSalesReason], [Item].[BlockSalesScheduleID], [Item].[BlockSalesBeforeDate], [Item].[BlockSalesAfterDate], dbo.GenerateSyncGuid() 
                FROM [Item]
                INNER JOIN {1} ON [Item].[ID] = {2}.[ID] ", worksheetId, resultTable, resultTable);
            await context.Connection.ExecuteAsync(SqlInsertWorksheetUpdateItemBlockSales,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// The ID is read through the WorksheetModel view of the model. ID &lt;= 0 inserts, and the
        /// update changes the five block-sales columns by ID.
        /// </summary>
        public Task UpdateWorksheetItemBlockSalesAsync(IMeldadexTransactionContext context, Worksheet_ItemBlockSalesModel worksheet_ItemBlockSales)
        {
            if (((WorksheetModel)worksheet_ItemBlockSales).ID <= 0)
            {
                return context.Connection.ExecuteAsync(SqlInsertWorksheetUpdateItemBlockSales,
                                                        worksheet_ItemBlockSales, context.Transaction);
            }

            return context.Connection.ExecuteAsync(SqlUpdateWorksheetUpdateItemBlockSales,
                                                        worksheet_ItemBlockSales, context.Transaction);
        }

        /// <summary>
        /// Copies each listed item's QuantityDiscountID from Item with a generated SyncGuid.
        /// </summary>
        public async Task InsertWorksheetItemDiscountsAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable)
        {
            var SqlInsertWorksheetUpdateItemDiscounts = string.Format(@"INSERT INTO Worksheet_ItemDiscount 
                (WorksheetID, ItemID, QuantityDiscountID, SyncGuid)
                SELECT {0} as WorkSheetId, [Item].[ID], [Item].[QuantityDiscountID], dbo.GenerateSyncGuid() 
                FROM [Item]
                INNER JOIN {1} ON [Item].[ID] = {2}.[ID] ", worksheetId, resultTable, resultTable);
            await context.Connection.ExecuteAsync(SqlInsertWorksheetUpdateItemDiscounts,
                                                        null, context.Transaction);
        }

        public Task UpdateWorksheetItemDiscountsAsync(IMeldadexTransactionContext context, Worksheet_ItemDiscountModel worksheet_ItemDiscount)
        {
            if (((WorksheetModel)worksheet_ItemDiscount).ID <= 0)
            {
                return context.Connection.ExecuteAsync(SqlInsertWorksheetUpdateItemDiscounts,
                                                        worksheet_ItemDiscount, context.Transaction);
            }

            return context.Connection.ExecuteAsync(SqlUpdateWorksheetUpdateItemDiscounts,
                                                        worksheet_ItemDiscount, context.Transaction);
        }

        /// <summary>
        /// Creates restock rows for the listed items with ReorderPoint and RestockLevel set to 0,
        /// without reading any store values.
        /// </summary>
        public async Task InsertWorksheetItemRestockAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, List<int> storeIds)
        {
            var SqlInsertWorksheetItemRestock = string.Format(@"
                INSERT INTO [Worksheet_ItemRestock]
                            (WorksheetID, ItemID, ReorderPoint, RestockLevel, SyncGuid)
                    SELECT  {0}, [Item].[ID], 0 AS ReorderPoint, 0 AS RestockLevel, dbo.GenerateSyncGuid()
                        FROM [Item]
                        INNER JOIN {1} ON [Item].[ID] = {2}.ID ;
                SELECT @@ROWCOUNT ", worksheetId, resultTable, resultTable);

            await context.Connection.ExecuteAsync(SqlInsertWorksheetItemRestock,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// Takes ReorderPoint and RestockLevel from the item's ItemDynamic row for storeId, with
        /// NULL turned into 0. The inner join leaves out items that have no ItemDynamic row for
        /// that store.
        /// </summary>
        public async Task InsertWorksheetItemRestockPerStoreAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable, int storeId)
        {
            var SqlInsertWorksheetItemRestock = string.Format(@"
                INSERT INTO [Worksheet_ItemRestock]
                            (WorksheetID, ItemID, ReorderPoint, RestockLevel, SyncGuid)
                    SELECT  {0}, [Item].[ID], ISNULL(Itemdynamic.ReorderPoint,0), ISNULL(Itemdynamic.RestockLevel,0), dbo.GenerateSyncGuid()
                        FROM [Item]
                        INNER JOIN {1} ON [Item].[ID] = {2}.ID
                        INNER JOIN ItemDynamic ON ItemDynamic.ItemID=Item.ID
                        WHERE ItemDynamic.StoreID={3};
                SELECT @@ROWCOUNT ", worksheetId, resultTable, resultTable, storeId);

            await context.Connection.ExecuteAsync(SqlInsertWorksheetItemRestock,
                                                        null, context.Transaction);
        }

        /// <summary>
        /// New rows (ID &lt;= 0) bind WorksheetID, ItemID, ReorderPoint and RestockLevel. The
        /// update changes the two levels by ID.
        /// </summary>
        public Task UpdateWorksheetItemRestockAsync(IMeldadexTransactionContext context, WorksheetUpdateItemRestockModel worksheetUpdateItemRestock)
        {
            if (worksheetUpdateItemRestock.ID <= 0)
            {
                return context.Connection.ExecuteAsync(SqlInsertWorksheetItemRestock,
                                                        worksheetUpdateItemRestock, context.Transaction);
            }

            return context.Connection.ExecuteAsync(SqlUpdateWorksheetItemRestock,
                                                        worksheetUpdateItemRestock, context.Transaction);
        }

        /// <summary>
        /// Deletes the worksheet contents unmodified within ItemRestock module.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="worksheetId">The worksheet identifier.</param>
        /// <returns></returns>
        public async Task<int> DeleteWorksheetContentsUnModified_ItemRestock(IMeldadexTransactionContext context, int worksheetId)
        {
            // Keeps restock rows whose ReorderPoint or RestockLevel differs from ItemDynamic for a
            // worksheet store, and deletes the rest. Missing ItemDynamic rows or NULL values
            // compare as unknown, so those rows are deleted. Returns the remaining count.
            var query = @"DELETE FROM Worksheet_ItemRestock WHERE
            WorksheetID=@worksheetId AND ID NOT IN(
            SELECT wkshUIR.ID FROM Worksheet_ItemRestock wkshUIR
            INNER JOIN WorksheetStore WS on wkshUIR.WorksheetID= WS.WorksheetID
            LEFT OUTER JOIN ItemDynamic id ON wkshUIR.ItemID = Id.ItemID AND WS.STOREID = ID.STOREID
            where wkshUIR.worksheetID=@worksheetId AND
            (id.ReorderPoint <> wkshUIR.ReorderPoint OR
            id.RestockLevel <> wkshUIR.RestockLevel))
            select COUNT(id) from Worksheet_ItemRestock where worksheetId=@worksheetId";

            return await context.Connection.ExecuteScalarAsync<int>(query, new { worksheetId = worksheetId }, context.Transaction);
        }
        #endregion Worksheet Commands

        /// <summary>
        /// The connection string factory is used only by AddWorksheetContentByItemLookupCodeAsync.
        /// Every other method works on the caller's context.
        /// </summary>
        private readonly IConnectionStringFactory _csf;

        public WorksheetCommands(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// Each supplier row of the item (SupplierList) becomes a Worksheet_SupplierList row with
        /// the supplier's cost and ordering data. An unknown lookup code adds nothing.
        /// </summary>
        public async Task<WorksheetContentAddResult> AddWorksheetContentByItemLookupCodeAsync(WorksheetModel worksheet, int supplierId, string itemLookupCode, int quantity)
        {
            // Opens its own connection, outside any caller transaction, so each statement below
            // commits on its own. The using block disposes the connection on return or exception.
            using (var sql = new System.Data.SqlClient.SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // ItemsAdded holds how many Item rows carry the lookup code. A code that matches
                // nothing gives 0.
                var result = new WorksheetContentAddResult
                {
                    ItemsAdded = await sql.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM Item WHERE ItemLookupCode = @ILC", new { ILC = itemLookupCode })
                };
                // A supplierId of 0 takes every supplier row of the matching items; any other
                // value takes only that supplier's rows.
                var supplierRows = await sql.QueryAsync(
                    @"SELECT SL.ID, SL.MinimumOrder, SL.Cost, SL.ReorderNumber, SL.MasterPackQuantity, SL.TaxRate FROM SupplierList SL
                      INNER JOIN Item I ON I.ID = SL.ItemID WHERE I.ItemLookupCode = @ILC AND (@SupplierID = 0 OR SL.SupplierID = @SupplierID)",
                    new { ILC = itemLookupCode, SupplierID = supplierId });
                // Each supplier row is inserted separately. worksheet.ID must already be set, e.g.
                // by InsertWorksheetAsync, since it becomes the WorksheetID.
                foreach (var row in supplierRows)
                {
                    // Each insert adds its affected-row count, 1 per row. Example: one matching
                    // item with three supplier rows and supplierId 0 makes SuppliersAdded grow by
                    // 3. Each row gets a new Guid as its SyncGuid.
                    result.SuppliersAdded += await sql.ExecuteAsync(insertWS_SL, new
                    {
                        WorksheetID = worksheet.ID, SupplierListID = row.ID, SL_MinimumOrder = row.MinimumOrder, SL_Cost = row.Cost,
                        SL_ReorderNumber = row.ReorderNumber, SL_MasterPackQuantity = row.MasterPackQuantity, SL_TaxRate = row.TaxRate,
                        SyncGuid = Guid.NewGuid()
                    });
                }
                // The result carries both counts. With an unknown lookup code, ItemsAdded is 0 and
                // no supplier rows are written.
                return result;
            }
        }
    }
}
