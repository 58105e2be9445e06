/*
 * Persists item classes, their components, matrix attribute display orders, items and per-store
 * ItemDynamic rows through Dapper, always on the connection and transaction carried by the
 * caller's context. Inserts return the new identity that SCOPE_IDENTITY reports, and an item
 * insert also writes one ItemDynamic row for each store that the item reports. Updates follow one
 * pattern: load the stored row by key, ask the partial-update manager which fields differ, drop
 * fields that must never be written, and put the generated SET list into an UPDATE template. Item
 * class and component deletes go through SQL, and two calls hand item classes to the distributed
 * job manager.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.ItemClass
{
    /// <summary>
    /// Implements the interface explicitly, so its members can only be called through an
    /// IItemClassCommand reference. The class itself never commits or rolls back; that is left to
    /// the owner of the transaction context.
    /// </summary>
    public sealed class ItemClassCommand : Interfaces.Data.IItemClassCommand
    {
        #region private field
        /// <summary>
        /// Distributed job manager that receives the insert, update and delete jobs for item
        /// classes and item class components.
        /// </summary>
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// Builds the sync guid for each ItemDynamic row that InsertItemAsync creates, seeded with
        /// the store number.
        /// </summary>
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly IStoreQueries _storeQueries;
        /// <summary>
        /// Compares a stored row with an incoming model and returns the changed fields as a
        /// name-keyed collection, which the update methods trim and turn into SQL.
        /// </summary>
        private readonly IPartialUpdateManager _partialUpdate;
        private  readonly IEntityStoreGroupsCommands _storeGroupCommands;
        #endregion

        #region sql statements

        /// <summary>
        /// Splits a comma list into twenty item field names that also exist on the per-store
        /// ItemDynamic data. The set uses the default comparer, so names match only with exact
        /// case.
        /// </summary>
        private static readonly HashSet<string> ItemDynamicMatchingField = new HashSet<string>(
                     "TaxID,Quantity,QuantityCommitted,ReorderPoint,RestockLevel,LastReceived,LastSold,Price,Cost,PriceA,PriceB,PriceC,MSRP,SalePrice,SaleStartDate,SaleEndDate,PriceLowerBound,PriceUpperBound,BuydownPrice,BuydownQuantity"
                     .Split(','));

        #endregion

        #region Item Class
        /// <summary>
        /// The trailing SCOPE_IDENTITY returns the identity created by this insert in the current
        /// scope, which InsertItemClassAsync reads as the new ID.
        /// </summary>
        private const string SqlInsertItemClass = @"
insert into ItemClass (Description,Dimensions,Title1,Title2,Title3,ClassType,UseComponentPrice,ItemLookupCode,Notes,DepartmentID,CategoryID,Price,Cost,SupplierID,BarcodeFormat,SubDescription1,SubDescription2,SubDescription3,TaxID,SyncGuid)
values(@Description,@Dimensions,@Title1,@Title2,@Title3,@ClassType,@UseComponentPrice,@ItemLookupCode,@Notes,@DepartmentID,@CategoryID,@Price,@Cost,@SupplierID,@BarcodeFormat,@SubDescription1,@SubDescription2,@SubDescription3,@TaxID,@SyncGuid);
SELECT SCOPE_IDENTITY()";

        private const string sqlSelectItemClassById = "select * from ItemClass where ID= @ID";

        private const string sqlSelectItemClassCompById = "select * from ItemClassComponent where ID= @ID";

        private const string sqlSelectMatrixAttributeDisplayOrderById = "select * from MatrixAttributeDisplayOrder where ID= @ID";

        /// <summary>
        /// The {UPDATED_FIELDS} placeholder here and in the other UPDATE templates is replaced by
        /// text at run time. Values still bind as Dapper parameters taken from the model's
        /// properties with the same names.
        /// </summary>
        private const string sqlUpdateItemClass = @"UPDATE ItemClass SET {UPDATED_FIELDS} WHERE ID = @ID";
        private const string sqlUpdateItemClassComponent = @"UPDATE ItemClassComponent SET {UPDATED_FIELDS} WHERE ID = @ID";

        private const string sqlUpdateMatrixAttributeDisplayOrder = @"UPDATE MatrixAttributeDisplayOrder SET {UPDATED_FIELDS} WHERE ID = @ID";

        /// <summary>
        /// As with the item class insert, the trailing select gives the component's new identity to
        /// InsertItemClassComponentAsync.
        /// </summary>
        private const string SqlInsertItemClassComp = @"
insert into ItemClassComponent (ItemClassID,ItemID,Quantity,Detail1,Detail2,Detail3,LastUpdated,Price,SyncGuid)
values (@ItemClassID,@ItemID,@Quantity,@Detail1,@Detail2,@Detail3,@LastUpdated,@Price,@SyncGuid);
SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// When an Item with this SyncGuid already exists, the insert is skipped and no row is
        /// returned. Otherwise the trailing SELECT returns the new row's identity value.
        /// </summary>
        private const string SqlInsertItem = @"IF NOT EXISTS(SELECT [ID] FROM [Item] WHERE SyncGuid=@SyncGuid) BEGIN INSERT INTO Item(ItemType, ItemLookupCode, Description, DepartmentID, CategoryID, SubDescription1, SubDescription2,
SubDescription3, Weight, BinLocation, BarcodeFormat, PictureName, ExtendedDescription, Notes, ReplacementCost, Cost, Price, PriceA, PriceB, PriceC, SupplierID, TaxID,
Taxable, TagAlongItem, TagAlongQuantity, ParentItem, ParentQuantity, ReorderPoint, RestockLevel, ItemNotDiscountable, Inactive, LastUpdated,LastReceived,UnitOfMeasure,BlockSalesReason,DateCreated,Content,UsuallyShip,SyncGuid)
VALUES
(@ItemType, @ItemLookupCode, @Description, @DepartmentID, @CategoryID, @SubDescription1, @SubDescription2, @SubDescription3, @Weight, @BinLocation, @BarcodeFormat,
@PictureName, @ExtendedDescription, @Notes, @ReplacementCost, @Cost, @Price, @PriceA, @PriceB, @PriceC, @SupplierID, @TaxID, @Taxable, @TagAlongItem, @TagAlongQuantity,
@ParentItem, @ParentQuantity, @ReorderPoint, @RestockLevel, @ItemNotDiscountable, @Inactive, @LastUpdated, @LastReceived,@UnitOfMeasure,@BlockSalesReason,@DateCreated,@Content,@UsuallyShip,@SyncGuid);
        SELECT SCOPE_IDENTITY() END";

        private const string SqlSelectItem = @"SELECT * FROM Item WHERE ID = @ID";

        private const string SqlUpdateItem = @"UPDATE Item SET {UPDATED_FIELDS} WHERE ID = @ID";

        /// <summary>
        /// The trailing Ident_current select is ignored, because InsertItemAsync runs this
        /// statement with ExecuteAsync, which returns only the affected row count.
        /// </summary>
        private const string SqlInsertItemDynamic = @"
INSERT INTO ItemDynamic (ItemID, StoreID, TaxID, Quantity, QuantityCommitted, ReorderPoint, RestockLevel, LastReceived, LastSold, SnapShotQuantity, SnapShotQuantityCommitted, DeltaQuantity, DeltaQuantityCommitted, SnapShotTime, SnapShotPrice, SnapShotPriceA, SnapShotPriceB, SnapShotPriceC, SnapShotSalePrice, SnapShotSaleStartDate, SnapShotSaleEndDate, SnapShotCost, SnapShotLastCost, SnapShotReplacementCost, SnapShotPriceLowerBound, SnapShotPriceUpperBound, SnapShotReorderPoint, SnapShotRestockLevel, SnapShotTaxID, Price, Cost, PriceLevelA, PriceLevelB, PriceLevelC, MSRP, SalePrice, SaleStartDate, SaleEndDate, LowerBound, UpperBound, BuydownPrice, BuydownQuantity, SyncGuid)
VALUES (@ItemID, @StoreID, @TaxID, @Quantity, @QuantityCommitted, @ReorderPoint, @RestockLevel, @LastReceived, @LastSold, @SnapShotQuantity, @SnapShotQuantityCommitted, @DeltaQuantity, @DeltaQuantityCommitted, @SnapShotTime, @SnapShotPrice, @SnapShotPriceA, @SnapShotPriceB, @SnapShotPriceC, @SnapShotSalePrice, @SnapShotSaleStartDate, @SnapShotSaleEndDate, @SnapShotCost, @SnapShotLastCost, @SnapShotReplacementCost, @SnapShotPriceLowerBound, @SnapShotPriceUpperBound, @SnapShotReorderPoint, @SnapShotRestockLevel, @SnapShotTaxID, @Price, @Cost, @PriceLevelA, @PriceLevelB, @PriceLevelC, @MSRP, @SalePrice, @SaleStartDate, @SaleEndDate, @LowerBound, @UpperBound, @BuydownPrice, @BuydownQuantity, @SyncGuid)

SELECT Ident_current('ItemDynamic')
";
        /// <summary>
        /// This statement has no identity select, so callers get no new ID back from it.
        /// </summary>
        private const string SqlInsertMatrixAttributeDisplayOrder = @"
insert into  MatrixAttributeDisplayOrder (ItemClassID,Dimension,Attribute,Code,DisplayOrder,Inactive,SyncGuid)
values (@ItemClassID,@Dimension,@Attribute,@Code,@DisplayOrder,@Inactive,@SyncGuid)";

        /// <summary>
        /// Removes a single component by its sync guid; the parameter name is matched by Dapper
        /// against the anonymous object's syncGuid property.
        /// </summary>
        private const string sqlDeleteItemclassComponent = @"DELETE ItemClassComponent WHERE SyncGuid=@syncGuid";

        private const string sqlSelectItemDynamicById = "select * from ItemDynamic where ItemID = @ItemID and StoreID = @StoreID";

        private const string SqlUpdateItemDynamic = @"UPDATE ItemDynamic SET {UPDATED_FIELDS} WHERE ItemID = @ItemID and StoreID = @StoreID";

        /// <summary>
        /// Removes every component belonging to one item class, unlike the statements that delete
        /// by component ID or sync guid.
        /// </summary>
        private const string sqlDeleteItemClassComponent = @"Delete ItemClassComponent WHERE ItemClassID = @itemclassID";

        #endregion

        /// <summary>
        /// Passed as the store target in both ItemClass job calls below.
        /// </summary>
        private const int SyncWithAllStores = -1;

        /// <summary>
        /// The store-group commands field is not set here, so it keeps its default value.
        /// </summary>
        public ItemClassCommand(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries, IPartialUpdateManager partialUpdate, IStoreQueries storeQueries, ISyncGuidGenerator syncGuidGenerator)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _partialUpdate = partialUpdate;
            _storeQueries = storeQueries;
            _syncGuidGenerator = syncGuidGenerator;
        }

        async Task<int> Interfaces.Data.IItemClassCommand.InsertItemClassAsync(IMeldadexTransactionContext context, ItemClassModel itemClass)
        {
            // QueryAsync is used rather than ExecuteAsync so the identity from the trailing select
            // can be read. FirstOrDefault turns an empty result into 0.
            var seq = await context.Connection.QueryAsync<int>(SqlInsertItemClass, itemClass, context.Transaction);
            return seq.FirstOrDefault();
        }

        /// <summary>
        /// When no row has the model's ID, the method returns without writing anything; it never
        /// falls back to an insert.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.UpdateItemClassAsync(IMeldadexTransactionContext context, ItemClassModel itemClass)
        {
            var id = new { ID = itemClass.ID };
            var orig = await context.Connection.QueryFirstOrDefaultAsync<ItemClassModel>(sqlSelectItemClassById, id, context.Transaction);
            if (orig == null) return;
            // Only fields whose values differ between the stored row and the model are returned.
            // When nothing differs, no UPDATE is sent.
            var changed = _partialUpdate.GetGettersOfTheChangedFields<ItemClassModel>(orig, itemClass);
            if (changed.Count > 0)
            {
                await context.Connection.ExecuteAsync(sqlUpdateItemClass.Replace("{UPDATED_FIELDS}", changed.GenerateUpdateSql()), itemClass, context.Transaction);
            }
        }

        async Task<int> Interfaces.Data.IItemClassCommand.InsertItemAsync(IMeldadexTransactionContext context, ItemModel _Item)
        {
            // The statement's IF NOT EXISTS guard means an existing SyncGuid yields no rows, so ID
            // becomes 0.
            var seq = await context.Connection.QueryAsync<int>(SqlInsertItem, _Item, context.Transaction);
            _Item.ID = seq.FirstOrDefault();
            // Returning 0 here on a duplicate SyncGuid skips creating per-store ItemDynamic rows
            // for the item that already exists.
            if (_Item.ID == 0) return 0;
            // The cast throws InvalidCastException if the model does not implement the
            // associated-stores interface. The store list comes from calling the Stores delegate,
            // once per insert.
            foreach (var store in ((IEntityStoreGroupAssociatedStores)_Item).Stores?.Invoke())
            {
                // Each per-store copy gets its own sync guid built from the store number. For
                // store 7, GenerateSyncGuid receives (ushort)7.
                var dyn = _Item.CloneAsItemDynamic(store, _syncGuidGenerator.GenerateSyncGuid((ushort)store), false);
                await context.Connection.ExecuteAsync(SqlInsertItemDynamic, dyn, context.Transaction);
            }
            // Returns the same value already assigned to _Item.ID.
            return seq.FirstOrDefault();
        }

        /// <summary>
        /// Like the other updates, this returns silently when no Item row has the given ID.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.UpdateItemAsync(IMeldadexTransactionContext context, ItemModel item)
        {
            var id = new { ID = item.ID };
            var orig = await context.Connection.QueryFirstOrDefaultAsync<ItemModel>(SqlSelectItem, id, context.Transaction);
            if (orig == null) return;
            var changedFields = _partialUpdate.GetGettersOfTheChangedFields<ItemModel>(orig, item);
            // These four fields are removed from the change set, so an update never writes
            // SyncGuid, WebItem, Quantity or DateCreated, even when the incoming model differs.
            changedFields.Remove(nameof(ItemModel.SyncGuid));
            changedFields.Remove(nameof(ItemModel.WebItem));
            changedFields.Remove(nameof(ItemModel.Quantity));
            changedFields.Remove(nameof(ItemModel.DateCreated));
            // ItemType is pinned to the stored value. The change set was built before this reset,
            // so if ItemType differed it stays in the SET list but writes back the original value.
            // For example, stored type 0 and incoming type 5 still leave 0 in the row.
            if (item.ItemType != orig.ItemType)
                item.ItemType = orig.ItemType;
            // The UPDATE runs only when GetUserUpdatedProperties yields at least one entry for
            // this item, not just when the change set is non-empty.
            if (changedFields.GetUserUpdatedProperties(item).Any())
            {
                await context.Connection.ExecuteAsync(SqlUpdateItem.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()), item, context.Transaction);
            }

            foreach (var _matchingField in ItemDynamicMatchingField)
            {
                if (changedFields.ContainsKey(_matchingField))
                {
                    changedFields.Remove(_matchingField);
                }
            }
        }

        /// <summary>
        /// Deletes all components of the item class in one statement; zero matching rows is not an
        /// error.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.DeleteItemClassComponentAsync(IMeldadexTransactionContext context, int ItemClassID)
        {
            await context.Connection.ExecuteAsync(sqlDeleteItemClassComponent, new { itemclassID = ItemClassID }, context.Transaction);
        }

        /// <summary>
        /// Returns the new component identity, or 0 if the insert produced no row.
        /// </summary>
        async Task<int> Interfaces.Data.IItemClassCommand.InsertItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel _ICCMoels)
        {
            var seq = await context.Connection.QueryAsync<int>(SqlInsertItemClassComp, _ICCMoels, context.Transaction);

            return seq.FirstOrDefault();
        }

        async Task Interfaces.Data.IItemClassCommand.UpdateItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel _ICCMoels)
        {
            var id = new { ID = _ICCMoels.ID };
            var orig = await context.Connection.QueryFirstOrDefaultAsync<ItemClassComponentModel>(sqlSelectItemClassCompById, id, context.Transaction);
            if (orig == null) return;
            var changed = _partialUpdate.GetGettersOfTheChangedFields<ItemClassComponentModel>(orig, _ICCMoels);
            // Description, ItemLookupCode and LastUpdated are removed from the change set, so
            // differences in them never reach ItemClassComponent through this update.
            changed.Remove(nameof(ItemClassComponentModel.Description));
            changed.Remove(nameof(ItemClassComponentModel.ItemLookupCode));
            changed.Remove(nameof(ItemClassComponentModel.LastUpdated));
            // A component whose only differences were in the removed fields causes no database
            // write.
            if (changed.Count > 0)
            {
                await context.Connection.ExecuteAsync(sqlUpdateItemClassComponent.Replace("{UPDATED_FIELDS}", changed.GenerateUpdateSql()), _ICCMoels, context.Transaction);
            }
        }

        /// <summary>
        /// After the insert, it also looks up the parent ItemClass sync guid through the
        /// foreign-key helper.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.InsertMatrixAttributeDisplayOrderAsync(IMeldadexTransactionContext context, MatrixAttributeDisplayOrderModel _MADOModel)
        {
            await context.Connection.QueryAsync<int>(SqlInsertMatrixAttributeDisplayOrder, _MADOModel, context.Transaction);
            await GetForeignKeysAsyncForMatrixAttributeDisplayOrder(context, _MADOModel);
        }

        /// <summary>
        /// Follows the same read-compare-write steps as UpdateItemClassAsync and keeps every
        /// changed field.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.UpdateMatrixAttributeDisplayOrderAsync(IMeldadexTransactionContext context, MatrixAttributeDisplayOrderModel _MADOModel)
        {
            var id = new { ID = _MADOModel.ID };
            var orig = await context.Connection.QueryFirstOrDefaultAsync<MatrixAttributeDisplayOrderModel>(sqlSelectMatrixAttributeDisplayOrderById, id, context.Transaction);
            if (orig == null) return;
            var changed = _partialUpdate.GetGettersOfTheChangedFields<MatrixAttributeDisplayOrderModel>(orig, _MADOModel);
            if (changed.Count > 0)
            {
                await context.Connection.ExecuteAsync(sqlUpdateMatrixAttributeDisplayOrder.Replace("{UPDATED_FIELDS}", changed.GenerateUpdateSql()), _MADOModel, context.Transaction);
            }
        }

        async Task Interfaces.Data.IItemClassCommand.UpdateItemDynamicsAsync(IMeldadexTransactionContext context, ItemDynamicModel _ItemDyn)
        {
            // id field is itemid and storeid (composite key)
            var id = new { ItemID = _ItemDyn.ItemID, StoreID = _ItemDyn.StoreID };
            // The whole row is read back, so only fields that differ from the stored row count
            // as changed. Key and sync columns are never written.
            var orig = await context.Connection.QueryFirstOrDefaultAsync<ItemDynamicModel>(sqlSelectItemDynamicById, id, context.Transaction);
            if (orig == null) return;
            var changed = _partialUpdate.GetGettersOfTheChangedFields<ItemDynamicModel>(orig, _ItemDyn);
            // "ID" is removed by string rather than nameof, along with the composite key and
            // SyncGuid, so a key change in the model can never move the row to another item or
            // store.
            changed.Remove("ID");
            changed.Remove(nameof(ItemDynamicModel.ItemID));
            changed.Remove(nameof(ItemDynamicModel.StoreID));
            changed.Remove(nameof(ItemDynamicModel.SyncGuid));
            if (changed.Count > 0)
            {
                await context.Connection.ExecuteAsync(SqlUpdateItemDynamic.Replace("{UPDATED_FIELDS}", changed.GenerateUpdateSql()), _ItemDyn, context.Transaction);
            }
        }

        #region private methods
        /// <summary>
        /// The dictionary ignores case, so later lookups such as "taxid" and "TaxID" find the same
        /// entry. Each value is the sync guid of the referenced row, looked up in the table named
        /// beside it.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, ItemModel item)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["DepartmentID"] = await _miscQueries.GetSyncGuidAsync(context, "Department", item.DepartmentID);
            dict["CategoryID"] = await _miscQueries.GetSyncGuidAsync(context, "Category", item.CategoryID);
            dict["MessageID"] = await _miscQueries.GetSyncGuidAsync(context, "ItemMessage", item.MessageID);
            dict["QuantityDiscountID"] = await _miscQueries.GetSyncGuidAsync(context, "QuantityDiscount", item.QuantityDiscountID);
            dict["TaxID"] = await _miscQueries.GetSyncGuidAsync(context, "Tax", item.TaxID);
            dict["SupplierID"] = await _miscQueries.GetSyncGuidAsync(context, "Supplier", item.SupplierID);
            // SubCategoryID is resolved against the Category table, the same table used for
            // CategoryID.
            dict["SubCategoryID"] = await _miscQueries.GetSyncGuidAsync(context, "Category", item.SubCategoryID);
            dict["SaleScheduleID"] = await _miscQueries.GetSyncGuidAsync(context, "Schedule", item.SaleScheduleID);
            dict["TenderID"] = await _miscQueries.GetSyncGuidAsync(context, "Tender", item.TenderID);
            return dict;
        }

        /// <summary>
        /// Builds the same kind of map for an item class, covering only department, category, tax
        /// and supplier.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsyncForItemClass(IMeldadexTransactionContext context, ItemClassModel item)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["DepartmentID"] = await _miscQueries.GetSyncGuidAsync(context, "Department", item.DepartmentID);
            dict["CategoryID"] = await _miscQueries.GetSyncGuidAsync(context, "Category", item.CategoryID);
            dict["TaxID"] = await _miscQueries.GetSyncGuidAsync(context, "Tax", item.TaxID);
            dict["SupplierID"] = await _miscQueries.GetSyncGuidAsync(context, "Supplier", item.SupplierID);
            return dict;
        }

        /// <summary>
        /// Maps a component's two parents, the item class and the item, to their sync guids.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsyncForItemClassComponent(IMeldadexTransactionContext context, ItemClassComponentModel item)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["ItemClassID"] = await _miscQueries.GetSyncGuidAsync(context, "ItemClass", item.ItemClassID);
            dict["ItemID"] = await _miscQueries.GetSyncGuidAsync(context, "Item", item.ItemID);
            return dict;
        }

        /// <summary>
        /// Returns only the ItemClass sync guid, keyed by "ItemClassID".
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsyncForMatrixAttributeDisplayOrder(IMeldadexTransactionContext context, MatrixAttributeDisplayOrderModel item)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["ItemClassID"] = await _miscQueries.GetSyncGuidAsync(context, "ItemClass", item.ItemClassID);
            return dict;
        }

        async Task Interfaces.Data.IItemClassCommand.PrepareItemDynamic(IMeldadexTransactionContext context, int[] stores, int[] items)
        {
            // Forms every item-store pair. For items [1,2] and stores [10,20] this gives four
            // pairs: (1,10), (1,20), (2,10) and (2,20).
            var collection = items.SelectMany(i => stores, (i, s) => new { ItemID = i, StoreID = s });
            var tmpItemDyn = "#tmpItemDyn";

            // The first table of the resulting DataSet is what the bulk copy sends to the server.
            var dsItemDyn = collection.ToDataSet();
            // A #-prefixed table lives only in this connection's session. That is why the
            // drop-if-exists, create, bulk copy and insert all run on the same connection and
            // transaction. Dropping first lets a second call on the same session start from an
            // empty table.
            await context.Connection.ExecuteAsync(
              string.Format(@"IF OBJECT_ID('tempdb..{0}') IS NOT NULL
                         DROP TABLE {0} CREATE TABLE {0} ([ItemID] Int Not Null Default(0),
                         [StoreID] Int Not Null Default(0)) ", tmpItemDyn), null, context.Transaction);
            // The bulk copy must be given the context transaction; otherwise it could not write
            // into a table created inside that open transaction.
            using (var sbc = new SqlBulkCopy(context.Connection, SqlBulkCopyOptions.Default, context.Transaction))
            {
                sbc.DestinationTableName = tmpItemDyn;
                await sbc.WriteToServerAsync(dsItemDyn.Tables[0]);
            }
            // The left join keeps only pairs that have no ItemDynamic row yet. Existing rows are
            // left untouched, and new rows start with Quantity and QuantityCommitted set to 0.
            await context.Connection.ExecuteAsync(
                    $@"INSERT INTO [ItemDynamic](ItemID,StoreID,Quantity,QuantityCommitted)
            SELECT tmp.[ItemID],tmp.[StoreID],0,0 FROM {tmpItemDyn} tmp LEFT OUTER JOIN [ItemDynamic] id 
            ON tmp.[ItemID]=id.[ItemID] AND tmp.[StoreID]=id.[StoreID] WHERE id.ItemID IS NULL",
                    null, context.Transaction);
        }

        #endregion

        #region "distributive calls"

        /// <summary>
        /// Hands the item class to the job manager under the "ItemClass" entity name, with
        /// Destination.None and the all-stores target. Any extra parameters are passed along as
        /// given.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.InsertItemClassJobAsync(IMeldadexTransactionContext context, ItemClassModel itemClass, params object[] parameters)
        {
            await _jobs.InsertSynchronizableEntityAsyncV2(context, itemClass, MELDADEX.Communication.Core.Models.Destination.None, null, SyncWithAllStores, "ItemClass", parameters);
        }
        /// <summary>
        /// The update job uses the same target and entity name as the insert job, and passes one
        /// more null argument before the entity name.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.UpdateItemClassJobAsync(IMeldadexTransactionContext context, ItemClassModel itemClass, params object[] parameters)
        {
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, itemClass, MELDADEX.Communication.Core.Models.Destination.None, null, SyncWithAllStores, null, "ItemClass", parameters);
        }

        #endregion

        /// <summary>
        /// Deletes by identity only and queues no job, unlike the overload that takes a sync guid.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.DeleteItemClassComponent(IMeldadexTransactionContext context, int id)
        {
            // ExecuteScalarAsync on a DELETE returns no row, so the Guid result is its default
            // value and is not used.
            await context.Connection.ExecuteScalarAsync<Guid>("DELETE ItemClassComponent WHERE ID = @Id", new { Id = id },
                            context.Transaction);
        }

        /// <summary>
        /// Deletes the row by sync guid, then queues a delete job built from a model that carries
        /// only that sync guid.
        /// </summary>
        async Task Interfaces.Data.IItemClassCommand.DeleteItemClassComponent(IMeldadexTransactionContext context, Guid itemClassComponentSyncGuid)
        {
            await context.Connection.ExecuteScalarAsync<Guid>(sqlDeleteItemclassComponent, new { syncGuid = itemClassComponentSyncGuid }, context.Transaction);
            // The job is queued even when the DELETE matched no row, because nothing between the
            // two calls checks the result.
            await _jobs.DeleteSynchronizableEntityAsyncV2(context, new ItemClassComponentModel() { SyncGuid = itemClassComponentSyncGuid }, MELDADEX.Communication.Core.Models.Destination.None);
        }
    }
}
