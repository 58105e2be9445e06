/*
 * Runs Dapper SQL for items and their related rows: per-store ItemDynamic rows, kits, substitutes,
 * supplier lists, supplier costs, POA_Item units of measure, ItemExt and the inventory transfer
 * log. Most methods take an IMeldadexTransactionContext and run on its Connection and Transaction,
 * so the caller decides when the work commits or rolls back. Several methods also hand the written
 * entity to _jobs, which queues an insert, update or delete for synchronisation, with a table name
 * or store ID. Update methods first load the stored row, let _partialUpdate compare it with the
 * incoming model, and build the SET clause only from the fields that changed. The class keeps no
 * mutable state of its own, but some calls depend on order: InsertItemAsync needs the new Item ID
 * before it writes the per-store rows, and UpdateItemDynamicForNewStoreAsync only changes rows for
 * the new store that already exist.
 */
#region using directives

using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

#endregion using directives

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>
    /// This class provides a service for handling commands against items
    /// </summary>
    public sealed class ItemCommands : IItemCommands
    {
        #region Fields

        /// <summary>
        /// Receives entities after they are written here so their insert, update or delete can be
        /// queued for synchronisation; the same context is passed on, and the store-group calls are
        /// forwarded to it unchanged.
        /// </summary>
        private readonly IDistributedDataOperationManager _jobs;
        private readonly ICentralConfigurationHolder _centralConfig;
        /// <summary>
        /// Compares a freshly loaded row with the incoming model and returns a dictionary keyed by
        /// property name; its GenerateUpdateSql extension turns that dictionary into the SET clause
        /// of the update methods.
        /// </summary>
        private readonly IPartialUpdateManager _partialUpdate;
        /// <summary>
        /// Produces the SyncGuid for each per-store ItemDynamic row that InsertItemAsync creates,
        /// keyed by the store ID cast to ushort.
        /// </summary>
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// Looks up the SyncGuid of a row from a table name and an int ID; GetForeignKeysAsync uses
        /// it for every foreign key of an item.
        /// </summary>
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IStoreQueries _storeQueries;

        #endregion Fields

        #region SQL statements

        /// <summary>
        /// SQL to clear out all the tag along references to an item.
        /// </summary>
        private const string SqlUpdateItemTagAlong = @"UPDATE Item SET TagAlongItem = 0, TagAlongQuantity = 0 WHERE TagAlongItem = @ItemID";

        /// <summary>
        /// SQL to clear out all the parent references to an item.
        /// </summary>
        private const string SqlUpdateItemParent = @"UPDATE Item SET ParentItem = 0, ParentQuantity = 0 WHERE ParentItem = @ItemID";

        /// <summary>
        /// SQL to delete all items in the item class component
        /// </summary>
        private const string SqlDeleteFromItemClassComponent = @"DELETE FROM ItemClassComponent WHERE ItemID = @ItemID";

        /// <summary>
        /// SQL to delete all item from the inventory offline table
        /// </summary>
        private const string SqlDeleteFromInventoryOffline = @"DELETE FROM InventoryOffline WHERE ItemID = @ItemID";

        /// <summary>
        /// SQL to remove an item from all the kits across all the stores
        /// </summary>
        private const string SqlDeleteFromKitComponet = @"DELETE FROM Kit WHERE ComponentItemID = @ItemID";

        /// <summary>
        /// SQL to delete an item together with its related rows
        /// </summary>
        private const string SqlDeleteItem = @"
            DELETE FROM Item WHERE ID = @ItemID
            DELETE FROM Kit WHERE ComponentItemID = @ItemID
            DELETE FROM Kit WHERE KitItemID = @ItemID
            DELETE FROM Serial WHERE ItemID = @ItemID
            DELETE FROM SupplierList WHERE ItemID = @ItemID
            DELETE FROM Alias WHERE ItemID = @ItemID
            DELETE FROM InventoryOffline WHERE ItemID = @ItemID
            DELETE FROM Substitute WHERE ItemID = @ItemID";

        /// <summary>
        /// Sql to check whether item exists and then, add to substitute items list, if item exists and substitute doesnt
        /// </summary>
        private const string SqlAddSubstitute = @"
            IF	EXISTS(SELECT * FROM Item WHERE ID=@ItemID) AND 
	            EXISTS(SELECT * FROM Item WHERE ID=@SubstituteItemID) AND 
	            NOT EXISTS(SELECT * FROM Substitute WHERE ItemID=@ItemID AND  SubstituteItemID=@SubstituteItemID)
            BEGIN
	            INSERT INTO Substitute(ItemID, SubstituteItemID,SyncGuid) VALUES (@ItemID, @SubstituteItemID,@SyncGuid)
            END";

        /// <summary>
        /// SQL to delete a row from substitute table
        /// </summary>
        private const string SqlRemoveSubstitute = @"DELETE FROM Substitute WHERE ItemID=@ItemID AND SubstituteItemID=@SubstituteItemID";

        /// <summary>
        /// SQL to remove an item from all the item classes across all the stores
        /// </summary>
        private const string SqlDeleteFromItemClass = @"DELETE FROM ItemClass WHERE ID = @ItemID";

        /// <summary>
        /// SQL to insert a brand new item
        /// </summary>
        private const string SqlInsertItem = @"
INSERT INTO Item (BinLocation, BuydownPrice, BuydownQuantity, CommissionAmount, CommissionMaximum, 
CommissionMode, CommissionPercentProfit, CommissionPercentSale, Description, FoodStampable, 
HQID, ItemNotDiscountable, LastReceived, LastUpdated, Notes, QuantityCommitted, SerialNumberCount, 
TareWeightPercent, ItemLookupCode, DepartmentID, CategoryID, MessageID, 
Price, PriceA, PriceB, PriceC, SalePrice, SaleStartDate, SaleEndDate, QuantityDiscountID, 
TaxID, ItemType, Cost, Quantity, ReorderPoint, RestockLevel, TareWeight, SupplierID, TagAlongItem, 
TagAlongQuantity, ParentItem, ParentQuantity, BarcodeFormat, PriceLowerBound, PriceUpperBound, 
PictureName, LastSold, ExtendedDescription, SubDescription1, SubDescription2, SubDescription3, 
UnitOfMeasure, SubCategoryID, QuantityEntryNotAllowed, PriceMustBeEntered, BlockSalesReason, 
BlockSalesAfterDate, Weight, Taxable, BlockSalesBeforeDate, LastCost, ReplacementCost, 
WebItem, BlockSalesType, BlockSalesScheduleID, SaleType, SaleScheduleID, Consignment, Inactive, 
LastCounted, DoNotOrder, MSRP, DateCreated, Content, UsuallyShip, NumberFormat, ItemCannotBeRet, 
ItemCannotBeSold, IsAutogenerated, IsGlobalvoucher, DeleteZeroBalanceEntry, TenderID, SyncGuid) 
VALUES 
(@BinLocation, @BuydownPrice, @BuydownQuantity, @CommissionAmount, @CommissionMaximum, @CommissionMode, 
@CommissionPercentProfit, @CommissionPercentSale, @Description, @FoodStampable, 
@HQID, @ItemNotDiscountable, @LastReceived, @LastUpdated, @Notes, @QuantityCommitted, @SerialNumberCount, 
@TareWeightPercent, @ItemLookupCode, @DepartmentID, @CategoryID, @MessageID, 
@Price, @PriceA, @PriceB, @PriceC, @SalePrice, @SaleStartDate, @SaleEndDate, @QuantityDiscountID, 
@TaxID, @ItemType, @Cost, @Quantity, @ReorderPoint, @RestockLevel, @TareWeight, @SupplierID, @TagAlongItem, 
@TagAlongQuantity, @ParentItem, @ParentQuantity, @BarcodeFormat, @PriceLowerBound, @PriceUpperBound, 
@PictureName, @LastSold, @ExtendedDescription, @SubDescription1, @SubDescription2, @SubDescription3, 
@UnitOfMeasure, @SubCategoryID, @QuantityEntryNotAllowed, @PriceMustBeEntered, @BlockSalesReason, 
@BlockSalesAfterDate, @Weight, @Taxable, @BlockSalesBeforeDate, @LastCost, @ReplacementCost, 
@WebItem, @BlockSalesType, @BlockSalesScheduleID, @SaleType, @SaleScheduleID, @Consignment, @Inactive, 
@LastCounted, @DoNotOrder, @MSRP, @DateCreated, @Content, @UsuallyShip, @NumberFormat, @ItemCannotBeRet, 
@ItemCannotBeSold, @IsAutogenerated, @IsGlobalvoucher, @DeleteZeroBalanceEntry, @TenderID, @SyncGuid);
SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// Inserts one per-store row and ends with SELECT SCOPE_IDENTITY(), so
        /// QueryAsync&lt;int&gt; can read the new ID; InsertItemAsync runs it with ExecuteAsync and
        /// discards that value.
        /// </summary>
        private const string SqlInsertItemDynamic = @"
INSERT INTO ItemDynamic (ItemID, StoreID, TaxID, Quantity, QuantityCommitted, ReorderPoint, RestockLevel, LastReceived, LastSold, SnapShotQuantity, SnapShotQuantityCommitted, DeltaQuantity, DeltaQuantityCommitted, SnapShotTime, SnapShotPrice, SnapShotPriceA, SnapShotPriceB, SnapShotPriceC, SnapShotSalePrice, SnapShotSaleStartDate, SnapShotSaleEndDate, SnapShotCost, SnapShotLastCost, SnapShotReplacementCost, SnapShotPriceLowerBound, SnapShotPriceUpperBound, SnapShotReorderPoint, SnapShotRestockLevel, SnapShotTaxID, Price, Cost, PriceLevelA, PriceLevelB, PriceLevelC, MSRP, SalePrice, SaleStartDate, SaleEndDate, LowerBound, UpperBound, BuydownPrice, BuydownQuantity, SyncGuid)
VALUES (@ItemID, @StoreID, @TaxID, @Quantity, @QuantityCommitted, @ReorderPoint, @RestockLevel, @LastReceived, @LastSold, @SnapShotQuantity, @SnapShotQuantityCommitted, @DeltaQuantity, @DeltaQuantityCommitted, @SnapShotTime, @SnapShotPrice, @SnapShotPriceA, @SnapShotPriceB, @SnapShotPriceC, @SnapShotSalePrice, @SnapShotSaleStartDate, @SnapShotSaleEndDate, @SnapShotCost, @SnapShotLastCost, @SnapShotReplacementCost, @SnapShotPriceLowerBound, @SnapShotPriceUpperBound, @SnapShotReorderPoint, @SnapShotRestockLevel, @SnapShotTaxID, @Price, @Cost, @PriceLevelA, @PriceLevelB, @PriceLevelC, @MSRP, @SalePrice, @SaleStartDate, @SaleEndDate, @LowerBound, @UpperBound, @BuydownPrice, @BuydownQuantity, @SyncGuid)

SELECT SCOPE_IDENTITY()
";

        private const string SqlUpdateItemHQ = @"
UPDATE Item SET
    HQID = @ID
WHERE ID = @ID";

        /// <summary>
        /// Sql to update ItemDynamic
        /// </summary>
        private const string SqlUpdateItemDynamic = @"
UPDATE ItemDynamic SET
    BuydownPrice = @BuydownPrice,
    BuydownQuantity = @BuydownQuantity,
    Cost = @Cost,
    DeltaQuantity = @DeltaQuantity,
    DeltaQuantityCommitted = @DeltaQuantityCommitted,
    LastReceived = @LastReceived,
    LastSold = @LastSold,
    LowerBound = @LowerBound,
    MSRP = @MSRP,
    Price = @Price,
    PriceLevelA = @PriceLevelA,
    PriceLevelB = @PriceLevelB,
    PriceLevelC = @PriceLevelC,
    Quantity = @Quantity,
    QuantityCommitted = @QuantityCommitted,
    ReorderPoint = @ReorderPoint,
    RestockLevel = @RestockLevel,
    SaleEndDate = @SaleEndDate,
    SalePrice = @SalePrice,
    SaleStartDate = @SaleStartDate,
    SnapShotCost = @SnapShotCost,
    SnapShotLastCost = @SnapShotLastCost,
    SnapShotPrice = @SnapShotPrice,
    SnapShotPriceA = @SnapShotPriceA,
    SnapShotPriceB = @SnapShotPriceB,
    SnapShotPriceC = @SnapShotPriceC,
    SnapShotPriceLowerBound = @SnapShotPriceLowerBound,
    SnapShotPriceUpperBound = @SnapShotPriceUpperBound,
    SnapShotQuantity = @SnapShotQuantity,
    SnapShotQuantityCommitted = @SnapShotQuantityCommitted,
    SnapShotReorderPoint = @SnapShotReorderPoint,
    SnapShotReplacementCost = @SnapShotReplacementCost,
    SnapShotRestockLevel = @SnapShotRestockLevel,
    SnapShotSaleEndDate = @SnapShotSaleEndDate,
    SnapShotSalePrice = @SnapShotSalePrice,
    SnapShotSaleStartDate = @SnapShotSaleStartDate,
    SnapShotTaxID = @SnapShotTaxID,
    SnapShotTime = @SnapShotTime,
    StoreID = @StoreID,
    SyncGuid = @SyncGuid,
    TaxID = @TaxID,
    UpperBound = @UpperBound
WHERE ID = @ID
";

        /// <summary>
        /// Sql for selecting a particular item
        /// </summary>
        private const string SqlSelectItem = @"SELECT[BinLocation],[BuydownPrice],[BuydownQuantity],[CommissionAmount],[CommissionMaximum],[CommissionMode],[CommissionPercentProfit],[CommissionPercentSale],[Description],[FoodStampable],[HQID],[ItemNotDiscountable],[LastReceived],[LastUpdated],[Notes],[QuantityCommitted],[SerialNumberCount],[TareWeightPercent],[ID],[ItemLookupCode],[DepartmentID],[CategoryID]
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
        FROM Item WHERE ID = @ID";

        /// <summary>
        /// Temporary sql for handling entire item update
        /// </summary>
        private const string SqlUpdateItem = @"UPDATE Item SET {UPDATED_FIELDS} WHERE ID = @ID";

        /// <summary>
        /// Passed as explicitlyRequestedStoreId by UpdateItemForSupplierIDAsync in place of a real
        /// store ID.
        /// </summary>
        private const int SyncWithAllStores = -1;

        /// <summary>
        /// SQL to select SupplierID from Item table
        /// </summary>
        private const string SqlSelectItemForSupplierID = @"SELECT SupplierID FROM Item WHERE ID = @ID";

        /// <summary>
        /// SQL to update SupplierID
        /// </summary>
        private const string SqlUpdateItemForSupplierID = @"UPDATE Item SET SupplierID = @SuppID WHERE ID = @ID";

        /// <summary>
        /// SQL to select ItemTax row from ItemTax table
        /// </summary>
        private const string sqlSelectFromItemTax = "Select * from ItemTax Where SyncGuid = @SyncGuid";

        /// <summary>
        /// SQL to select Row from Sales tax table
        /// </summary>
        private const string sqlSelectSalesTaxes = "SELECT SyncGuid FROM Tax where ID = @ID";

        /// <summary>
        /// Works as an upsert keyed by ItemId: an existing row only gets new XmlData and
        /// ItemCustomPropertyXmlData, and SyncGuid is written only when the row is first inserted.
        /// </summary>
        private const string sqlInsertOrUpdateItemExt = @"
IF EXISTS (SELECT 1 FROM [ItemExt] WHERE [ItemId] =@ItemId)
    UPDATE [ItemExt] SET [XmlData] = @XmlData, [ItemCustomPropertyXmlData] = @ItemCustomPropertyXmlData WHERE [ItemId] = @ItemId
ELSE
    INSERT INTO [ItemExt] ([ItemId], [XmlData], [ItemCustomPropertyXmlData], [SyncGuid]) VALUES (@ItemId,  @XmlData, @ItemCustomPropertyXmlData, @SyncGuid);";

        #endregion SQL statements

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemCommands"/> class.
        /// </summary>
        /// <param name="jobs">The jobs.</param>
        /// <param name="partialUpdate">The partial update.</param>
        /// <param name="syncGuidGenerator">The sync guid generator.</param>
        /// <param name="miscQueries">The misc queries.</param>
        /// <param name="storeQueries">The store queries.</param>
        /// <param name="centralConfigurationHolder">The central configuration holder.</param>
        public ItemCommands(IDistributedDataOperationManager jobs,
                            IPartialUpdateManager partialUpdate,
                            ISyncGuidGenerator syncGuidGenerator,
                            IMiscellaneousQueries miscQueries,
                            IStoreQueries storeQueries,
                            ICentralConfigurationHolder centralConfigurationHolder)
        {
            // The constructor only stores the dependencies and checks none for null, so a missing
            // one fails only when a method that uses it runs.
            _jobs = jobs;
            _partialUpdate = partialUpdate;
            _syncGuidGenerator = syncGuidGenerator;
            _miscQueries = miscQueries;
            _storeQueries = storeQueries;
            _centralConfig = centralConfigurationHolder;
        }

        #endregion Constructor(s)

        /// <summary>
        /// Resets TagAlongItem and TagAlongQuantity to 0 on every item whose TagAlongItem is
        /// itemId; the item's own row is not changed, and when nothing refers to it no rows are
        /// affected.
        /// </summary>
        Task IItemCommands.UpdateItemTagAlongAsync(IMeldadexTransactionContext context, int itemId) =>
         context.Connection.ExecuteAsync(SqlUpdateItemTagAlong, new { ItemID = itemId }, transaction: context.Transaction);

        /// <summary>
        /// Resets ParentItem and ParentQuantity to 0 on every item that names itemId as its parent;
        /// the item itself keeps its own parent fields.
        /// </summary>
        Task IItemCommands.UpdateItemParentAsync(IMeldadexTransactionContext context, int itemId) =>
            context.Connection.ExecuteAsync(SqlUpdateItemParent, new { ItemID = itemId }, transaction: context.Transaction);

        /// <summary>
        /// Removes the ItemClassComponent rows for the item; nothing is queued for synchronisation.
        /// </summary>
        Task IItemCommands.DeleteFromItemClassComponentAsync(IMeldadexTransactionContext context, int itemId) =>
            context.Connection.ExecuteAsync(SqlDeleteFromItemClassComponent, new { ItemID = itemId }, transaction: context.Transaction);

        /// <summary>
        /// Removes the item's InventoryOffline rows in the caller's transaction, with no
        /// synchronisation job.
        /// </summary>
        Task IItemCommands.DeleteFromInventoryOfflineAsync(IMeldadexTransactionContext context, int itemId) =>
            context.Connection.ExecuteAsync(SqlDeleteFromInventoryOffline, new { ItemID = itemId }, transaction: context.Transaction);

        /// <summary>
        /// Only removes kit rows where the item is a component; kits that the item heads stay, and
        /// no deletion is queued, unlike DeleteKitComponetAsync.
        /// </summary>
        Task IItemCommands.DeleteFromKitComponetAsync(IMeldadexTransactionContext context, int itemId) =>
            context.Connection.ExecuteAsync(SqlDeleteFromKitComponet, new { ItemID = itemId }, transaction: context.Transaction);

        /// <summary>
        /// Deletes one kit row by its ID, then has _jobs queue the same deletion under the "Kit"
        /// table. Both steps use the same context, so if the caller rolls back, the local delete is
        /// undone too.
        /// </summary>
        async Task IItemCommands.DeleteKitComponetAsync(IMeldadexTransactionContext context, KitTabViewModel kit)
        {
            await context.Connection.ExecuteAsync(@"DELETE FROM [Kit] WHERE [ID]=@ID", new { kit.ID }, transaction: context.Transaction);

            await _jobs.DeleteSynchronizableEntityAsyncV2(context, kit, tableName: "Kit");
        }

        /// <summary>
        /// Sends one batch that deletes the Item row and the rows that reference it by ItemID: kits
        /// where it is the component or the kit, serials, supplier list entries, aliases, offline
        /// inventory and substitutes. Substitute rows that name it only as SubstituteItemID, and
        /// ItemDynamic rows, are not part of this batch, and no synchronisation job is queued.
        /// </summary>
        Task IItemCommands.DeleteItemAsync(IMeldadexTransactionContext context, int itemId)
          => context.Connection.ExecuteAsync(SqlDeleteItem, new { ItemID = itemId }, transaction: context.Transaction);

        /// <summary>
        /// Deletes the ItemClass row whose own ID equals itemId; the match is on ItemClass.ID, not
        /// on an ItemID column.
        /// </summary>
        Task IItemCommands.DeleteFromItemClassAsync(IMeldadexTransactionContext context, int itemId) =>
            context.Connection.ExecuteAsync(SqlDeleteFromItemClass, new { ItemID = itemId }, transaction: context.Transaction);

        /// <summary>
        /// Inserts the item, stores the generated ID on the model, then writes one ItemDynamic row
        /// for each store the item is associated with and returns the same instance it was given.
        /// </summary>
        async Task<ItemModel> IItemCommands.InsertItemAsync(IMeldadexTransactionContext context, ItemModel item)
        {
            var result = await context.Connection.QueryAsync<int>(SqlInsertItem, item, transaction: context.Transaction);

            // The batch ends with SELECT SCOPE_IDENTITY(), whose value becomes the new ID. If
            // no value comes back, FirstOrDefault leaves ID as 0. ID is set before the loop, so
            // the per-store copies are made from the item once it holds its new ID.
            item.ID = result.FirstOrDefault();

            // Stores is a delegate on the store-group interface; if it is null, ?.Invoke yields
            // null and the foreach throws, so callers must set it before inserting. An empty store
            // list inserts the item with no ItemDynamic rows.
            foreach (var storeId in ((IEntityStoreGroupAssociatedStores)item).Stores?.Invoke())
            {
                // The store ID is cast to ushort, so under the default unchecked arithmetic only
                // the low 16 bits reach the generator; for example, 65537 becomes 1.
                var sync = _syncGuidGenerator.GenerateSyncGuid((ushort)storeId);
                // Builds the per-store row from the item, which already carries its new ID,
                // together with this store's SyncGuid.
                var itemDyn = item.CloneAsItemDynamic(storeId, sync, true);
                // ExecuteAsync throws away the SCOPE_IDENTITY value, so the IDs of the new
                // ItemDynamic rows are not set on anything that is returned.
                await context.Connection.ExecuteAsync(SqlInsertItemDynamic, itemDyn, transaction: context.Transaction);
            }

            // The returned object is the caller's own item, now holding the new ID; a failed
            // identity read leaves it at 0.
            return item;
        }

        /// <summary>
        /// Only queues the insert job for the given store, with any extra parameters passed
        /// through; it writes nothing to the Item table itself.
        /// </summary>
        async Task IItemCommands.InsertItemJobAsync(IMeldadexTransactionContext context, ItemModel item, int storeId, params object[] parameters) =>
            await _jobs.InsertSynchronizableEntityAsyncV2(context, item, explicitlyRequestedStoreId: storeId, parameters: parameters);

        /// <summary>
        /// Queues an update job for the given store without touching the database directly; callers
        /// that also want the row changed call UpdateItemAsync too.
        /// </summary>
        async Task IItemCommands.UpdateItemJobAsync(IMeldadexTransactionContext context, ItemModel item, int storeId, params object[] parameters) =>
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, item, explicitlyRequestedStoreId: storeId, parameters: parameters);

        /// <summary>
        /// Updates only the Item columns whose values differ from the stored row. If no row has the
        /// given ID, the method returns without writing anything and without reporting it.
        /// </summary>
        async Task IItemCommands.UpdateItemAsync(IMeldadexTransactionContext context, ItemModel item)
        {
            // Obtain a list of fields to update
            var instance = await context.Connection.QueryFirstOrDefaultAsync<ItemModel>(SqlSelectItem, new { item.ID }, transaction: context.Transaction);

            if (instance == null)
            {
                return;
            }

            // fields maps each changed property name to its getter; it becomes the SET clause and
            // is keyed like the model's properties.
            var fields = _partialUpdate.GetGettersOfTheChangedFields(instance, item);

            // The count test uses only what GetUserUpdatedProperties returns for this item, but
            // the SET clause is built from the whole fields dictionary. The item itself supplies
            // the parameter values, so every @Name in that clause must be a property of ItemModel.
            if (fields.GetUserUpdatedProperties(item).Count() > 0)
                await context.Connection.ExecuteAsync(SqlUpdateItem.Replace("{UPDATED_FIELDS}", fields.GenerateUpdateSql()), item, transaction: context.Transaction);

            // Removing ItemDynamicProperties
            foreach (var itemDynamicProperty in ItemDynamicMatchingField)
            {
                if (fields.ContainsKey(itemDynamicProperty))
                    fields.Remove(itemDynamicProperty);
            }
        }

        /// <summary>
        /// Writes the item's extension XML in one round trip through the upsert statement; a second
        /// call for the same ItemId overwrites the XML but keeps the first SyncGuid.
        /// </summary>
        async Task IItemCommands.InsertOrUpdateItemExtAsync(IMeldadexTransactionContext context, ItemModelExt itemExt) =>
            await context.Connection.ExecuteAsync(sqlInsertOrUpdateItemExt, itemExt, transaction: context.Transaction);

        /// <summary>
        /// The SQL inserts the pair only when both items exist and the pair is not already present,
        /// so repeat calls or unknown IDs affect no rows and raise no error. The SyncGuid comes
        /// from subModel, and unlike deletion no job is queued.
        /// </summary>
        async Task IItemCommands.AddSubstituteAsync(IMeldadexTransactionContext context, SubstituteModel subModel, Guid syncId) =>
             await context.Connection.ExecuteAsync(sql: SqlAddSubstitute, param: new { subModel.ItemID, subModel.SubstituteItemID, subModel.SyncGuid }, transaction: context.Transaction);

        /// <summary>
        /// Deletes the exact ItemID and SubstituteItemID pair locally first, then queues the same
        /// deletion under "Substitute" so that other systems remove it too.
        /// </summary>
        async Task IItemCommands.DeleteSubstituteAsync(IMeldadexTransactionContext context, SubstituteModel substituteModel)
        {
            await context.Connection.ExecuteAsync(SqlRemoveSubstitute, new { substituteModel.ItemID, substituteModel.SubstituteItemID }, transaction: context.Transaction);

            // Send to clients and HQ
            await _jobs.DeleteSynchronizableEntityAsyncV2(context, substituteModel, tableName: "Substitute");
        }

        /// <summary>
        /// Inserts one ItemDynamic row and sets its ID from SCOPE_IDENTITY(); if no value comes
        /// back, FirstOrDefault leaves ID as 0.
        /// </summary>
        async Task<ItemDynamicModel> IItemCommands.InsertItemDynamicAsync(IMeldadexTransactionContext context, ItemDynamicModel itemDyn)
        {
            var result = await context.Connection.QueryAsync<int>(SqlInsertItemDynamic, itemDyn, transaction: context.Transaction);
            itemDyn.ID = result.FirstOrDefault();
            return itemDyn;
        }

        /// <summary>
        /// Gives every row in Item an ItemDynamic row for the new store in one set-based INSERT.
        /// Quantities start at 0, and Price and Cost are copied into both their current and
        /// SnapShot columns. Rows that already exist for the store are not checked, so running it
        /// twice for one store adds a second set.
        /// </summary>
        Task IItemCommands.InsertItemDynamicForNewStoreAsync(IMeldadexTransactionContext context, int storeId)
        {
            #region Query Statement

            // The catch only rethrows, and the Task is returned without being awaited, so SQL
            // errors show up when the caller awaits it, not inside this block.
            try
            {
                // All triggers on ItemDynamic are disabled for the bulk insert and turned back on
                // right after it in the same batch, so no trigger runs for these rows. SyncGuid is
                // not among the inserted columns.
                string selectInsertItemDynamic = $@"
                                ALTER TABLE [ItemDynamic] DISABLE TRIGGER ALL;
                                    BEGIN
                                        INSERT INTO [ItemDynamic] ( [ItemID],                   [StoreID],  [Quantity], [QuantityCommitted],
                                                                    [TaxID],        [ReorderPoint],         [RestockLevel],         [Price],        [SnapShotPrice],    [Cost],         [SnapShotCost])
                                                SELECT              [Item].[ID] AS [ItemID],    @StoreID,   0,          0,
                                                                    [Item].[TaxID], [Item].[ReorderPoint],  [Item].[RestockLevel],  [Item].[Price], [Item].[Price],     [Item].[Cost],  [Item].[Cost]
                                                FROM [Item]
                                    END
                                ALTER TABLE [ItemDynamic] ENABLE TRIGGER ALL;";

                return context.Connection.ExecuteAsync(
                    selectInsertItemDynamic,
                    new { storeId },
                    transaction: context.Transaction);
            }
            catch (Exception)
            {
                throw;
            }

            #endregion Query Statement
        }

        /// <summary>
        /// Copies Price, Cost, both SnapShot columns, RestockLevel, ReorderPoint and TaxID from the
        /// rows of assignStoreId into the rows of storeId, matched by ItemID. Items that lack a row
        /// in either store are left as they are. For example, if item 7 costs 4.50 in store 2, then
        /// with assignStoreId 2 and storeId 5, item 7's row in store 5 gets Cost and SnapShotCost
        /// of 4.50.
        /// </summary>
        Task IItemCommands.UpdateItemDynamicForNewStoreAsync(IMeldadexTransactionContext context, int storeId, int assignStoreId)
        {
            #region Query Statement

            try
            {
                string updateItemDynamicQuery = @"UPDATE [NewStoreItemDyn]
SET 
	[NewStoreItemDyn].Price = [ExistingStoreItemDyn].Price, [NewStoreItemDyn].SnapShotPrice = [ExistingStoreItemDyn].Price,
	[NewStoreItemDyn].Cost = [ExistingStoreItemDyn].Cost,  [NewStoreItemDyn].SnapShotCost= [ExistingStoreItemDyn].Cost,
	[NewStoreItemDyn].RestockLevel = [ExistingStoreItemDyn].RestockLevel,
	[NewStoreItemDyn].ReorderPoint = [ExistingStoreItemDyn].ReorderPoint,
	[NewStoreItemDyn].TaxID = [ExistingStoreItemDyn].TaxID
FROM ItemDynamic AS [NewStoreItemDyn]
INNER JOIN ItemDynamic AS [ExistingStoreItemDyn] ON [NewStoreItemDyn].ItemID = [ExistingStoreItemDyn].ItemID 
WHERE [NewStoreItemDyn].StoreID = @StoreID AND [ExistingStoreItemDyn].StoreID = @AssignStoreID ";

                return context.Connection.ExecuteAsync(
                   updateItemDynamicQuery,
                   new { storeId, assignStoreId },
                   transaction: context.Transaction);
            }
            catch (Exception)
            {
                throw;
            }

            #endregion Query Statement
        }

        /// <summary>
        /// Runs SqlUpdateItemHQ with the item as parameters, so HQID becomes item.ID for that row.
        /// </summary>
        Task IItemCommands.UpdateItemHQAsync(IMeldadexTransactionContext context, ItemModel item) =>
          context.Connection.ExecuteAsync(SqlUpdateItemHQ, item, transaction: context.Transaction);

        /// <summary>
        /// Writes every listed column of the row with the given ID straight from the model, not
        /// just the changed ones; ItemID is not in the SET list, so the row stays linked to its
        /// item.
        /// </summary>
        Task IItemCommands.UpdateItemDynamicAsync(IMeldadexTransactionContext context, ItemDynamicModel itemDyn) =>
            context.Connection.ExecuteAsync(SqlUpdateItemDynamic, itemDyn, transaction: context.Transaction);

        /// <summary>
        /// Forwards directly to _jobs with a raw SqlTransaction instead of a context; if it is
        /// null, the call runs outside any transaction that this class supplies.
        /// </summary>
        async Task IItemCommands.DeactiveStoreGroup(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null)
        {
            await _jobs.DeactiveStoreGroup(entities, storesInStoreGroup, transaction);
        }

        /// <summary>
        /// Same pass-through as DeactiveStoreGroup, for switching store groups between active and
        /// inactive.
        /// </summary>
        async Task IItemCommands.ToggleActiveStoreGroupsAsync(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null)
        {
            await _jobs.ToggleActiveStoreGroupsAsync(entities, storesInStoreGroup, transaction);
        }

        /// <summary>
        /// Pairs each of the ten TaxIDnn slots of an ItemTax row with a name string, keeping slot
        /// order from 01 to 10; the ten-element array made first is replaced by the initializer.
        /// </summary>
        private IdAndName[] TaxList(ItemTaxModel ItemTax)
        {
            IdAndName[] _TaxList = new IdAndName[10];

            _TaxList = new IdAndName[] {new IdAndName { Id = ItemTax.TaxID01, Name = "TaxID01"},
                                        new IdAndName { Id = ItemTax.TaxID02, Name = "TaxID02"},
                                        new IdAndName { Id = ItemTax.TaxID03, Name = "TaxID03"},
                                        new IdAndName { Id = ItemTax.TaxID04, Name = "TaxID04"},
                                        new IdAndName { Id = ItemTax.TaxID05, Name = "TaxID05"},
                                        new IdAndName { Id = ItemTax.TaxID06, Name = "TaxID06"},
                                        new IdAndName { Id = ItemTax.TaxID07, Name = "TaxID07"},
                                        new IdAndName { Id = ItemTax.TaxID08, Name = "TaxID08"},
                                        new IdAndName { Id = ItemTax.TaxID09, Name = "TaxID09"},
                                        new IdAndName { Id = ItemTax.TaxID10, Name = "TaxID010"} };
            return _TaxList;
        }

        /// <summary>
        /// Maps each int foreign key of the item to the SyncGuid of the row it points to, so the
        /// sync job gets stable keys instead of local IDs. The lookups are awaited one after
        /// another; SubCategoryID is looked up in Category, and ParentItem and TagAlongItem in
        /// Item. Keys are compared without regard to case.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, ItemModel item) =>
             new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase)
             {
                 { nameof(ItemModel.DepartmentID), await _miscQueries.GetSyncGuidAsync(context, "Department", item.DepartmentID) },
                 { nameof(ItemModel.CategoryID) , await _miscQueries.GetSyncGuidAsync(context, "Category", item.CategoryID) },
                 { nameof(ItemModel.MessageID) , await _miscQueries.GetSyncGuidAsync(context, "ItemMessage", item.MessageID) },
                 { nameof(ItemModel.QuantityDiscountID) , await _miscQueries.GetSyncGuidAsync(context, "QuantityDiscount", item.QuantityDiscountID) },
                 { nameof(ItemModel.TaxID) , await _miscQueries.GetSyncGuidAsync(context, "ItemTax", item.TaxID) },
                 { nameof(ItemModel.SupplierID) , await _miscQueries.GetSyncGuidAsync(context, "Supplier", item.SupplierID) },
                 { nameof(ItemModel.SubCategoryID) , await _miscQueries.GetSyncGuidAsync(context, "Category", item.SubCategoryID) },
                 { nameof(ItemModel.SaleScheduleID) , await _miscQueries.GetSyncGuidAsync(context, "Schedule", item.SaleScheduleID) },
                 { nameof(ItemModel.TenderID) , await _miscQueries.GetSyncGuidAsync(context, "Tender", item.TenderID) },
                 { nameof(ItemModel.ParentItem) , await _miscQueries.GetSyncGuidAsync(context, "Item", item.ParentItem) },
                 { nameof(ItemModel.TagAlongItem) ,await _miscQueries.GetSyncGuidAsync(context, "Item", item.TagAlongItem) },
             };

        /// <summary>
        /// Inserts a kit row from the model without reading back its ID or queuing a sync job; the
        /// caller supplies SyncGuid.
        /// </summary>
        async Task IItemCommands.AddKitComponentItemAsync(IMeldadexTransactionContext context, KitModel kitComp) =>
             await context.Connection.ExecuteAsync(@"INSERT INTO KIT(kitItemId,ComponentItemId,Quantity,SyncGuid)values
                (@kitItemId,@ComponentItemId,@Quantity,@SyncGuid)", kitComp, transaction: context.Transaction);

        /// <summary>
        /// Changes only the Quantity of the kit row whose id matches; any other changes on the
        /// model are ignored.
        /// </summary>
        async Task IItemCommands.UpdateKitComponentItemAsync(IMeldadexTransactionContext context, KitModel kitComp) =>
            await context.Connection.ExecuteAsync(@"update KIT set Quantity=@Quantity where id=@id", kitComp, transaction: context.Transaction);

        /// <summary>
        /// The new ID from SCOPE_IDENTITY() is set on the model before the job is queued, so the
        /// sync job sees the real ID. Passing isSync as false keeps the row local.
        /// </summary>
        async Task IItemCommands.InsertIntoSupplierListAsync(IMeldadexTransactionContext context, SupplierItemModel slModel, bool isSync = true)
        {
            var query = @"INSERT INTO SupplierList (MinimumOrder, ItemID, SupplierID, Cost, ReorderNumber, MasterPackQuantity, TaxRate, SyncGuid)
            VALUES (@MinimumOrder,@ItemId,@SupplierId,@Cost,@ReorderNumber,@MasterPackQuantity,@TaxRate, @SyncGuid)
            SELECT SCOPE_IDENTITY()";
            var result = await context.Connection.QueryAsync<int>(query, slModel, transaction: context.Transaction);

            slModel.Id = result.FirstOrDefault();

            if (isSync)
                await _jobs.InsertSynchronizableEntityAsyncV2(context, slModel, tableName: "SupplierList");
        }

        async Task IItemCommands.UpdateSupplierListAsync(IMeldadexTransactionContext context, SupplierItemModel slEntry, bool isSync = true)
        {
            // Loads the stored supplier list row by ID; if there is none, the method returns
            // without writing or queuing anything.
            var instance = await context.Connection.QueryFirstOrDefaultAsync<SupplierItemModel>(@"Select * from SupplierList where ID=@ID", new { slEntry.Id }, transaction: context.Transaction);

            if (instance is null)
            {
                return;
            }

            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(instance, slEntry);

            // CurrencyID, SupplierName and Stores are taken out of the diff, so they appear
            // neither in the SET clause nor in the changed getters handed to the sync job.
            if (changedFields.ContainsKey("CurrencyID"))
                changedFields.Remove("CurrencyID");
            if (changedFields.ContainsKey("SupplierName"))
                changedFields.Remove("SupplierName");
            if (changedFields.ContainsKey("Stores"))
                changedFields.Remove("Stores");

            // The UPDATE runs only if some change is left, but with isSync true the sync job is
            // still queued even when the diff is empty.
            if (changedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(@"UPDATE SUPPLIERLIST SET " + changedFields.GenerateUpdateSql() + " where ID=@ID", slEntry, transaction: context.Transaction);
            }

            if (isSync)
                await _jobs.UpdateSynchronizableEntityAsyncV2(context, slEntry, tableName: "SupplierList", gettersOfChanged: changedFields);
        }

        /// <summary>
        /// Deletes the row by ID and then always queues the deletion; the isSync argument is not
        /// read in this method.
        /// </summary>
        async Task IItemCommands.DeleteSupplierListAsync(IMeldadexTransactionContext context, SupplierItemModel slEntry, bool isSync = true)
        {
            await context.Connection.ExecuteAsync(@"DELETE FROM [SupplierList] WHERE [ID]=@ID", new { slEntry.Id }, transaction: context.Transaction);
            await _jobs.DeleteSynchronizableEntityAsyncV2(context, slEntry, tableName: "SupplierList");
        }

        /// <summary>
        /// Same flow as InsertIntoSupplierListAsync, for POC_ItemPrice: it reads the identity, sets
        /// ID on the model and only then optionally queues the insert.
        /// </summary>
        async Task IItemCommands.InsertIntoSupplierCostListAsync(IMeldadexTransactionContext context, SupplierCostModel slCost, bool isSync = true)
        {
            var query = @"INSERT INTO POC_ItemPrice (ItemID, SupplierID, CurrencyID, StartingDate, EndingDate, UOMID, MinQuantity,UnitCost, SyncGuid)
            VALUES (@ItemID, @SupplierID, @CurrencyID, @StartingDate, @EndingDate, @UOMID, @MinQuantity,@UnitCost, @SyncGuid)
SELECT SCOPE_IDENTITY()";
            var result = await context.Connection.QueryAsync<int>(query, slCost, transaction: context.Transaction);

            slCost.ID = result.FirstOrDefault();

            if (isSync)
                await _jobs.InsertSynchronizableEntityAsyncV2(context, slCost, tableName: "POC_ItemPrice");
        }

        /// <summary>
        /// Loads the stored cost row by ID, then writes and optionally synchronises only the fields
        /// that changed; a missing row ends the call silently.
        /// </summary>
        async Task IItemCommands.UpdateSupplierCostListAsync(IMeldadexTransactionContext context, SupplierCostModel slCost, bool isSync = true)
        {
            var instance = await context.Connection.QueryFirstOrDefaultAsync<SupplierCostModel>(@"Select * from POC_ItemPrice where ID=@ID", new { slCost.ID }, transaction: context.Transaction);

            if (instance is null)
            {
                return;
            }

            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(instance, slCost);

            // Stores is removed from the diff, so it never reaches the SET clause or the sync job.
            if (changedFields.ContainsKey("Stores"))
                changedFields.Remove("Stores");

            // With no remaining changes no UPDATE is sent, but the sync call below still runs when
            // isSync is true.
            if (changedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(@"UPDATE POC_ItemPrice SET " + changedFields.GenerateUpdateSql() + " where ID=@ID", slCost, transaction: context.Transaction);
            }

            if (isSync)
                await _jobs.UpdateSynchronizableEntityAsyncV2(context, slCost, tableName: "POC_ItemPrice", gettersOfChanged: changedFields);
        }

        /// <summary>
        /// Deletes the row by ID and always queues the deletion under POC_ItemPrice, whatever
        /// isSync is set to.
        /// </summary>
        async Task IItemCommands.DeleteSupplierCostListAsync(IMeldadexTransactionContext context, SupplierCostModel slCost, bool isSync = true)
        {
            await context.Connection.ExecuteAsync(@"DELETE FROM [POC_ItemPrice] WHERE [ID]=@ID", new { slCost.ID }, transaction: context.Transaction);
            await _jobs.DeleteSynchronizableEntityAsyncV2(context, slCost, tableName: "POC_ItemPrice");
        }

        /// <summary>
        /// The caller supplies ID, because the insert writes it directly; the statement returns no
        /// rows, so the QueryAsync&lt;int&gt; result is empty and is discarded, and no sync job is
        /// queued.
        /// </summary>
        async Task IItemCommands.InsertIntoUOMAsync(IMeldadexTransactionContext context, POA_ItemModel uom)
        {
            var query = @"INSERT INTO POA_Item (ID,LastUpdated,ExtCode,TaxGroupID,ChildReorder,UnitOfMeasure,PurchaseUOM,PurchUOMID1,PurchQtyUOM1,PurchUOMID2,PurchQtyUOM2,PurchUOMID3,PurchQtyUOM3,SyncGuid)
            VALUES (@ID,@LastUpdated,@ExtCode,@TaxGroupID,@ChildReorder,@UnitOfMeasure,@PurchaseUOM,@PurchUOMID1,@PurchQtyUOM1,@PurchUOMID2,@PurchQtyUOM2,@PurchUOMID3,@PurchQtyUOM3,@SyncGuid)";
            await context.Connection.QueryAsync<int>(query, uom, transaction: context.Transaction);
        }

        /// <summary>
        /// Same compare-then-update as the other update methods, with Stores left out, but no sync
        /// job follows, and a missing row just ends the call.
        /// </summary>
        async Task IItemCommands.UpdateUOMAsync(IMeldadexTransactionContext context, POA_ItemModel uom)
        {
            var instance = await context.Connection.QueryFirstOrDefaultAsync<POA_ItemModel>(@"Select * from POA_Item where ID=@ID", new { uom.ID }, transaction: context.Transaction);

            if (instance is null)
            {
                return;
            }

            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(instance, uom);

            if (changedFields.ContainsKey("Stores"))
                changedFields.Remove("Stores");

            if (changedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(@"UPDATE POA_Item SET " + changedFields.GenerateUpdateSql() + " where ID=@ID", uom, transaction: context.Transaction);
            }
        }

        /// <summary>
        /// Sets LastUpdated and DateCreated only on the model; the only column this method writes
        /// is SupplierID, while the dates travel with the item to the sync job. A DateCreated of
        /// DateTime.MinValue is treated as unset.
        /// </summary>
        async Task IItemCommands.UpdateItemForSupplierIDAsync(IMeldadexTransactionContext context, ItemModel item)
        {
            item.LastUpdated = DateTime.Now;

            if (item.DateCreated == DateTime.MinValue)
            {
                item.DateCreated = DateTime.Now;
            }

            // If no row has this ID, QueryFirstOrDefaultAsync<int> returns 0, so any nonzero
            // SupplierID triggers an UPDATE that affects no rows.
            var query = await context.Connection.QueryFirstOrDefaultAsync<int>(SqlSelectItemForSupplierID, new { item.ID }, transaction: context.Transaction);
            if (query != item.SupplierID)
            {
                await context.Connection.ExecuteAsync(SqlUpdateItemForSupplierID, new { item.ID, SuppID = item.SupplierID }, transaction: context.Transaction);
            }

            // The foreign keys are resolved after the SupplierID write, in the same transaction,
            // so the Supplier lookup uses the item's new SupplierID.
            var foriegnKeys = await GetForeignKeysAsync(context, item);

            // The update is queued under the "ItemForSupplier" table name with the all-stores
            // value instead of a specific store.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, item, explicitlyRequestedStoreId: SyncWithAllStores, foreignKeys: foriegnKeys, tableName: "ItemForSupplier");
        }

        /// <summary>
        /// The log row's ID is computed inside the INSERT as MAX(AutoID)+1, read WITH (NOLOCK); for
        /// example, a highest AutoID of 41 gives ID 42. On an empty table MAX returns NULL, so ID
        /// is inserted as NULL.
        /// </summary>
        async Task IItemCommands.CreateInventoryTransferLogEntryAsync(IMeldadexTransactionContext context, InventoryTransferLogModel inventoryTransferLogModel)
        {
            await context.Connection.ExecuteAsync(
@"INSERT INTO [InventoryTransferLog](ID,ItemID, DetailID, Quantity, StoreID, CashierID, Type, Cost, ReasonCodeID, ComputedQuantity)VALUES
            ((SELECT MAX(AutoID)+1 FROM InventoryTransferLog WITH (NOLOCK)),@ItemID,@DetailID,@Quantity,@StoreID,@CashierID,@Type,@Cost,@ReasonCodeID,@ComputedQuantity)",
                inventoryTransferLogModel, transaction: context.Transaction);
        }

        /// <summary>
        /// These field names are the same for ItemModel and ItemDynamic. Ship as a collection of names for the full update.
        /// </summary>
        private static readonly HashSet<string> ItemDynamicMatchingField = new HashSet<string>("TaxID,Quantity,QuantityCommitted,ReorderPoint,RestockLevel,LastReceived,LastSold,Price,Cost,PriceA,PriceB,PriceC,MSRP,SaleType,SalePrice,SaleStartDate,SaleEndDate,PriceLowerBound,PriceUpperBound,BuydownPrice,BuydownQuantity".Split(','));
    }
}
