/*
 * Persists what the item creation wizard produces, using Dapper on the caller's connection and
 * transaction. Staging rows go into MELDADEX_ICW_Item and MELDADEX_ICW_ItemClass; when the model
 * exposes a store list, the store-group commands also register the row's SyncGuid in GlobalCatalog
 * for those stores. Final rows for Item, ItemClass, ItemClassComponent,
 * MatrixAttributeDisplayOrder and SupplierList are inserted with SQL and then passed to the
 * distributed job manager, along with a dictionary that maps each foreign-key column to the
 * SyncGuid of the referenced row. Updates read the stored row, diff it against the incoming model
 * and write only the changed columns. Every database call uses the passed transaction, so commit
 * and rollback belong to the caller.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>
    /// Writes what the item creation wizard produces. Staging rows (MELDADEX_ICW_*) are registered
    /// in GlobalCatalog once per assigned store. Final catalogue rows are queued through the
    /// distributed job manager, with their foreign keys expressed as SyncGuids.
    /// </summary>
    public sealed class ItemCreationWizardCommands : IItemCreationWizardCommands
    {
        /// <summary>
        /// Produces the per-store SyncGuid given to each ItemDynamic row cloned in InsertItemAsync.
        /// </summary>
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly IStoreQueries _storeQueries;
        /// <summary>
        /// Compares a stored model with an incoming one and returns the changed field names, which
        /// GenerateUpdateSql turns into a SET clause.
        /// </summary>
        private readonly IPartialUpdateManager _partialUpdate;
        /// <summary>
        /// Queues the inserted or updated catalogue entities for synchronization, together with
        /// their foreign-key SyncGuids.
        /// </summary>
        private readonly IDistributedDataOperationManager _jobs;
        /// <summary>
        /// Writes the GlobalCatalog entries that tie a staging row's SyncGuid to its stores.
        /// </summary>
        private readonly IEntityStoreGroupsCommands _storeGroupCommands;
        /// <summary>
        /// Looks up the SyncGuid of a row from its table name and integer ID, and is used by every
        /// foreign-key builder below.
        /// </summary>
        private readonly IMiscellaneousQueries _miscQueries;
        #region SQL Scripts
        /// <summary>
        /// The caller supplies ID explicitly. Every column is bound by name from a property of the
        /// same name on ItemCreationWizardModel.
        /// </summary>
        private const string SqlInsertICWItem = @"
INSERT INTO MELDADEX_ICW_Item (ID,ItemLookupCode,Description,DepartmentID,CategoryID,SubDescription1,SubDescription2,SubDescription3,
Weight,BinLocation,ExtendedDescription,Notes,Price,PriceA,PriceB,PriceC,Cost,ReplacementCost,TaxID,ItemType,SupplierID,
SupplierCost,ReorderNumber,MasterPackQuantity,BarcodeFormat,PictureName,TagAlongItem,TagAlongQuantity,ParentItem,ParentQuantity,
ItemClassID,ItemClassDetail1,ItemClassDetail2,ItemClassDetail3,AttributeID,Attribute0,Attribute1,Attribute2,Attribute3,UserFieldID,
UserField1,UserField2,UserField3,UserField4,UserField5,Include,Existed,SequenceNo,Alias,ReorderPoint,RestockLevel,Inactive,TaxRate,
ItemNotDiscountable,SyncGuid) 
VALUES 
( @ID,@ItemLookupCode,@Description,@DepartmentID,@CategoryID,@SubDescription1,@SubDescription2,@SubDescription3,@Weight,@BinLocation,
@ExtendedDescription,@Notes,@Price,@PriceA,@PriceB,@PriceC,@Cost,@ReplacementCost,@TaxID,@ItemType,@SupplierID,@SupplierCost,@ReorderNumber,
@MasterPackQuantity,@BarcodeFormat,@PictureName,@TagAlongItem,@TagAlongQuantity,@ParentItem,@ParentQuantity,@ItemClassID,@ItemClassDetail1,
@ItemClassDetail2,@ItemClassDetail3,@AttributeID,@Attribute0,@Attribute1,@Attribute2,@Attribute3,@UserFieldID,@UserField1,@UserField2,
@UserField3,@UserField4,@UserField5,@Include,@Existed,@SequenceNo,@Alias,@ReorderPoint,@RestockLevel,@Inactive,@TaxRate,@ItemNotDiscountable,@SyncGuid);
SELECT Ident_current('Item')";

        /// <summary>
        /// Loads the stored staging row so UpdateICWItemAsync can diff it against the incoming
        /// model.
        /// </summary>
        private const string SqlSelectItem = "SELECT * FROM MELDADEX_ICW_Item WHERE ID = @ID";
        /// <summary>
        /// Loads the stored SupplierList row that UpdateSupplierItemAsync diffs against.
        /// </summary>
        private const string SqlSelectSupplierItem = "SELECT * FROM SupplierList WHERE ID = @ID";

        /// <summary>
        /// {UPDATED_FIELDS} is replaced with the SET list built from the changed fields. Parameters
        /// come from the whole model, so each listed column needs a property of the same name.
        /// </summary>
        private const string SqlUpdateItem = "UPDATE MELDADEX_ICW_Item SET {UPDATED_FIELDS} WHERE ID = @ID";
        private const string SqlUpdateSupplierItem = "UPDATE SupplierList SET {UPDATED_FIELDS} WHERE ID = @ID";

        /// <summary>
        /// ID is left out, so the database assigns the identity and SELECT SCOPE_IDENTITY() returns
        /// it. InsertItemAsync uses that value as the new item ID.
        /// </summary>
        private const string SqlInsertItem = @"INSERT INTO Item(ItemType, ItemLookupCode, Description, DepartmentID, CategoryID, SubDescription1, SubDescription2,
SubDescription3, Weight, BinLocation, BarcodeFormat, PictureName, ExtendedDescription, Notes, ReplacementCost, Cost, Price, PriceA, PriceB, PriceC, SupplierID, TaxID,
Taxable, TagAlongItem, TagAlongQuantity, ParentItem, ParentQuantity, ReorderPoint, RestockLevel, ItemNotDiscountable, Inactive, LastUpdated,LastReceived,UnitOfMeasure,BlockSalesReason,DateCreated,Content,UsuallyShip,SyncGuid)
VALUES
(@ItemType, @ItemLookupCode, @Description, @DepartmentID, @CategoryID, @SubDescription1, @SubDescription2, @SubDescription3, @Weight, @BinLocation, @BarcodeFormat,
@PictureName, @ExtendedDescription, @Notes, @ReplacementCost, @Cost, @Price, @PriceA, @PriceB, @PriceC, @SupplierID, @TaxID, @Taxable, @TagAlongItem, @TagAlongQuantity,
@ParentItem, @ParentQuantity, @ReorderPoint, @RestockLevel, @ItemNotDiscountable, @Inactive, @LastUpdated, @LastReceived,@UnitOfMeasure,@BlockSalesReason,@DateCreated,@Content,@UsuallyShip,@SyncGuid);
        SELECT SCOPE_IDENTITY()";


        /// <summary>
        /// One row per store, holding that store's quantities, prices and snapshot columns for the
        /// new item.
        /// </summary>
        private const string SqlInsertItemDynamic = @"
INSERT INTO ItemDynamic (ItemID, StoreID, TaxID, Quantity, QuantityCommitted, ReorderPoint, RestockLevel, LastReceived, LastSold, SnapShotQuantity, SnapShotQuantityCommitted, DeltaQuantity, DeltaQuantityCommitted, SnapShotTime, SnapShotPrice, SnapShotPriceA, SnapShotPriceB, SnapShotPriceC, SnapShotSalePrice, SnapShotSaleStartDate, SnapShotSaleEndDate, SnapShotCost, SnapShotLastCost, SnapShotReplacementCost, SnapShotPriceLowerBound, SnapShotPriceUpperBound, SnapShotReorderPoint, SnapShotRestockLevel, SnapShotTaxID, Price, Cost, PriceLevelA, PriceLevelB, PriceLevelC, MSRP, SalePrice, SaleStartDate, SaleEndDate, LowerBound, UpperBound, BuydownPrice, BuydownQuantity, SyncGuid)
VALUES (@ItemID, @StoreID, @TaxID, @Quantity, @QuantityCommitted, @ReorderPoint, @RestockLevel, @LastReceived, @LastSold, @SnapShotQuantity, @SnapShotQuantityCommitted, @DeltaQuantity, @DeltaQuantityCommitted, @SnapShotTime, @SnapShotPrice, @SnapShotPriceA, @SnapShotPriceB, @SnapShotPriceC, @SnapShotSalePrice, @SnapShotSaleStartDate, @SnapShotSaleEndDate, @SnapShotCost, @SnapShotLastCost, @SnapShotReplacementCost, @SnapShotPriceLowerBound, @SnapShotPriceUpperBound, @SnapShotReorderPoint, @SnapShotRestockLevel, @SnapShotTaxID, @Price, @Cost, @PriceLevelA, @PriceLevelB, @PriceLevelC, @MSRP, @SalePrice, @SaleStartDate, @SaleEndDate, @LowerBound, @UpperBound, @BuydownPrice, @BuydownQuantity, @SyncGuid)

SELECT Ident_current('ItemDynamic')
";


        /// <summary>
        /// Returns no identity. Callers get back only the queued synchronization.
        /// </summary>
        private const string SqlInsertSupplierItem = @"
INSERT INTO SupplierList (MinimumOrder, ItemID, SupplierID, Cost, ReorderNumber, MasterPackQuantity, TaxRate, SyncGuid)
VALUES (@MinimumOrder,@ItemID,@SupplierID,@Cost,@ReorderNumber,@MasterPackQuantity,@TaxRate, @SyncGuid)
";

        /// <summary>
        /// Points an existing GlobalCatalog entry, matched by SyncGuid, at the Item table.
        /// </summary>
        private const string SqlUpdateGC = "UPDATE GlobalCatalog SET TableName ='Item' WHERE SyncGuid = @SyncGuid";
        #endregion




        public ItemCreationWizardCommands(
            ISyncGuidGenerator syncGuidGenerator,
            IStoreQueries storeQueries,
            IPartialUpdateManager partialUpdate,
            IEntityStoreGroupsCommands storeGroupCommands,
            IDistributedDataOperationManager jobs,
            IMiscellaneousQueries miscQueries)
        {
            _jobs = jobs;
            _storeGroupCommands = storeGroupCommands;
            _syncGuidGenerator = syncGuidGenerator;
            _storeQueries = storeQueries;
            _partialUpdate = partialUpdate;

            _miscQueries = miscQueries;
        }

        /// <summary>
        /// Returns null when the entity does not implement IEntityStoreGroupAssociatedStores or has
        /// no Stores delegate; otherwise it runs the delegate on each call. The cast through object
        /// lets any generic T be tested.
        /// </summary>
        private IEnumerable<int> GetStoresInStoreGroup<T>(T entity)
        {
            return ((object)entity as IEntityStoreGroupAssociatedStores)?.Stores?.Invoke();
        }

        public async Task InsertICWItemAsync(IMeldadexTransactionContext context, ItemCreationWizardModel item)
        {
            try
            {
                var idss = (await context.Connection.QueryAsync<int>(SqlInsertICWItem, item, context.Transaction)).FirstOrDefault();
                var stores = GetStoresInStoreGroup(item);
                // With no stores the staging row stays in place but gets no GlobalCatalog entry.
                if (stores == null || stores.Count() == 0)
                    return;

                await _storeGroupCommands.InsertGlobalCatalogAsync(context, "MELDADEX_ICW_Item", item.SyncGuid, stores);
            }
            catch (Exception ex)
            {
                throw ex;
            

            }


        }

        /// <summary>
        /// Retags the GlobalCatalog entry with this SyncGuid so it refers to Item instead of a
        /// staging table.
        /// </summary>
        public async Task UpdateGCAsync(IMeldadexTransactionContext context, Guid SyncGUID)
        {
            await context.Connection.ExecuteAsync(SqlUpdateGC, new { SyncGuid = SyncGUID }, context.Transaction);
        }

        /// <summary>
        /// Steps run in this order: insert the Item row, add one ItemDynamic row per store linked
        /// to the new ID, resolve foreign-key SyncGuids, queue synchronization, then drop the
        /// staging GlobalCatalog entry. Returns the new ID, or 0 if the insert returned no row.
        /// </summary>
        public async Task<int> InsertItemAsync(IMeldadexTransactionContext context, ItemModel item)
        {
            try
            {
                var ids = await context.Connection.QueryAsync<int>(SqlInsertItem, item, context.Transaction);

                // The direct cast needs ItemModel to implement IEntityStoreGroupAssociatedStores;
                // otherwise it throws InvalidCastException.
                foreach (var storeId in ((IEntityStoreGroupAssociatedStores)item).Stores?.Invoke())
                {
                    // The cast keeps only the low 16 bits of the store ID. For example, store
                    // 70000 becomes 4464 (70000 − 65536) when the SyncGuid is generated.
                    var clonedItemDynamic = item.CloneAsItemDynamic(storeId, _syncGuidGenerator.GenerateSyncGuid((ushort)storeId), true);
                    // Links each per-store row to the Item row inserted just above through the
                    // identity that query returned.
                    clonedItemDynamic.ItemID = ids.FirstOrDefault();
                    await context.Connection.ExecuteAsync(SqlInsertItemDynamic, clonedItemDynamic, context.Transaction);
                }
                // Foreign keys are resolved after the inserts, within the same transaction, so
                // rows written earlier in it can be found.
                var buffer = await GetForeignKeysAsync(context, item);
                await _jobs.InsertSynchronizableEntityAsyncV2(context, item, Destination.None, buffer); 
                // Removes the staging registration whose SyncGuid matches the final item's, so
                // GlobalCatalog no longer lists it under MELDADEX_ICW_Item.
                await context.Connection.ExecuteAsync("DELETE FROM [GlobalCatalog] WHERE [TableName]='MELDADEX_ICW_Item' AND SyncGuid=@SyncGuid", new { SyncGuid = item.SyncGuid }, context.Transaction);
                return ids.FirstOrDefault();
            }
            catch (Exception EX )
            {
                throw EX;
            }

        }

        /// <summary>
        /// Inserts the ItemClass row, resolves its department, category, tax and supplier
        /// SyncGuids, and queues it. Returns the identity from SCOPE_IDENTITY(), or 0 if none came
        /// back.
        /// </summary>
        public async Task<int> InsertItemClassAsync(IMeldadexTransactionContext context, ItemClassModel itemClass)
        {
            var ids = await context.Connection.QueryAsync<int>(SqlInsertItemClass, itemClass, context.Transaction);
            var buffer = await GetForeignKeysAsyncForItemClass(context, itemClass);
            await _jobs.InsertSynchronizableEntityAsyncV2(context, itemClass, Destination.None, buffer);
            return ids.FirstOrDefault();
        }

        /// <summary>
        /// The insert returns no identity. Only the ItemClassID and ItemID links are resolved to
        /// SyncGuids before the component is queued.
        /// </summary>
        public async Task InsertItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel _ICCMoels)
        {

            var ids = await context.Connection.QueryAsync<int>(SqlInsertItemClassComp, _ICCMoels, context.Transaction);
            var buffer = await GetForeignKeysAsyncForItemClassComponent(context, _ICCMoels);
            await _jobs.InsertSynchronizableEntityAsyncV2(context, _ICCMoels, Destination.None, buffer);
        }

        /// <summary>
        /// The row must be inserted before its ItemClass SyncGuid is looked up and the entity is
        /// queued.
        /// </summary>
        public async Task InsertMatrixAttributeDisplayOrderAsync(IMeldadexTransactionContext context, MatrixAttributeDisplayOrderModel _MADOModel)
        {
            try
            {
                var ids = await context.Connection.QueryAsync<int>(SqlInsertMatrixAttributeDisplayOrder, _MADOModel, context.Transaction);
            }
            catch (Exception ex)
            {
                throw ex;

            }
            // Only ItemClassID is a foreign key here.
            var buffer = await GetForeignKeysAsyncForMatrixAttributeDisplayOrder(context, _MADOModel);
            await _jobs.InsertSynchronizableEntityAsyncV2(context, _MADOModel, Destination.None, buffer);
        }
        /// <summary>
        /// Returns without writing anything when no staging row has this ID or when nothing differs
        /// from the stored row.
        /// </summary>
        public async Task UpdateICWItemAsync(IMeldadexTransactionContext context, ItemCreationWizardModel item)
        {
            var originalRetailHomeSystemItem = await context.Connection.QueryFirstOrDefaultAsync<ItemCreationWizardModel>(SqlSelectItem, new { ID = item.ID }, context.Transaction);
            if (originalRetailHomeSystemItem == null)
                return;

            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(originalRetailHomeSystemItem, item);
            if (changedFields.Count == 0)
                return;
            //Remove non property field in the dynamic object 
            changedFields.Remove("CategoryName");
            // None of these names appear among MELDADEX_ICW_Item's columns in the insert above, so
            // they must not reach the generated SET list.
            changedFields.Remove("DepartmentName");
            changedFields.Remove("DepartmentCode");
            changedFields.Remove("FormModeID");
            changedFields.Remove("SupplierName");
            changedFields.Remove("Quantity");
            changedFields.Remove("UserCode");

            // The removals above can empty the set. For example, if only DepartmentName changed,
            // the count drops to 0 and no UPDATE runs, but GlobalCatalog registration still goes
            // ahead.
            if (changedFields.Count != 0)
                await context.Connection.ExecuteAsync(SqlUpdateItem.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()), item, context.Transaction);
            var stores = GetStoresInStoreGroup(item);
            if (stores == null || stores.Count() == 0)
                return;

            // Runs on every call that has stores, even when no columns were written.
            await _storeGroupCommands.InsertGlobalCatalogAsync(context, "MELDADEX_ICW_Item", item.SyncGuid, stores);

        }

        /// <summary>
        /// Runs the caller's SQL text as given, binding parameters by name from the item's
        /// properties.
        /// </summary>
        public async Task UpdateICWItemAsync_Custamize(IMeldadexTransactionContext context, ItemCreationWizardModel item, string SqlQuery)
        {

            await context.Connection.ExecuteAsync(SqlQuery, item, context.Transaction);

        }
        /// <summary>
        /// No parameters are bound, so the SQL text must be complete in itself.
        /// </summary>
        public async Task DeleteICWItemAsync(IMeldadexTransactionContext context, string SqlQuery)
        {

            await context.Connection.ExecuteAsync(SqlQuery, null, context.Transaction);

        }

        /// <summary>
        /// Updates only changed SupplierList columns, then queues an update carrying the same
        /// change set for the SupplierList table.
        /// </summary>
        public async Task UpdateSupplierItemAsync(IMeldadexTransactionContext context, SupplierItemModel supp)
        {
            var originalSupplierItem = await context.Connection.QueryFirstOrDefaultAsync<SupplierItemModel>(SqlSelectSupplierItem, new { ID = supp.Id }, context.Transaction);
            if (originalSupplierItem == null)
                return;

            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(originalSupplierItem, supp);
            // SyncGuid is removed so the row's identity for synchronization is never overwritten
            // or sent as a change.
            changedFields.Remove("SyncGuid");

            if (changedFields.Count == 0)
                return;
            await context.Connection.ExecuteAsync(SqlUpdateSupplierItem.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()), supp, context.Transaction);
            // The change set goes to the job manager along with Destination.None, a null
            // foreign-key buffer and -1.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, supp, Destination.None, null, -1, changedFields, "SupplierList" );
        }

        /// <summary>
        /// Inserts the SupplierList row, resolves its item and supplier SyncGuids, and queues it
        /// under the SupplierList table name given explicitly.
        /// </summary>
        public async Task InsertSupplierItemAsync(IMeldadexTransactionContext context, SupplierItemModel Supp)
        {
            try
            {
                var idss = (await context.Connection.QueryAsync<int>(SqlInsertSupplierItem, Supp, context.Transaction)).FirstOrDefault();
                var buffer = await GetForeignKeysAsyncForSupplierList(context, Supp);
                await _jobs.InsertSynchronizableEntityAsyncV2(context, Supp, Destination.None, buffer, tableName: "SupplierList");
            }catch(Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Staging item class with its ID supplied explicitly and no identity returned.
        /// </summary>
        const string SqlInsertICWItemClass = @"
insert into MELDADEX_ICW_ItemClass (ID,ItemLookupCode,Description,Dimensions,Title1,Title2,Title3,ClassType,UseComponentPrice,AttribLookupCode,AttribDim,Attributes,Attribute1,Attribute2,Attribute3,CategoryID,SupplierID,DepartmentID,SyncGuid)
values (@ID,@ItemLookupCode,@Description,@Dimensions,@Title1,@Title2,@Title3,@ClassType,@UseComponentPrice,@AttribLookupCode,@AttribDim,@Attributes,@Attribute1,@Attribute2,@Attribute3,@CategoryID,@SupplierID,@DepartmentID,@SyncGuid)";

        /// <summary>
        /// ID is left out, so SELECT SCOPE_IDENTITY() returns the new class ID to
        /// InsertItemClassAsync.
        /// </summary>
        const string SqlInsertItemClass = @"
insert into ItemClass (Description,Dimensions,Title1,Title2,Title3,ClassType,UseComponentPrice,ItemLookupCode,Notes,DepartmentID,CategoryID,Price,Cost,SupplierID,BarcodeFormat,SubDescription1,SubDescription2,SubDescription3,TaxID,SyncGuid)
values(@Description,@Dimensions,@Title1,@Title2,@Title3,@ClassType,@UseComponentPrice,@ItemLookupCode,@Notes,@DepartmentID,@CategoryID,@Price,@Cost,@SupplierID,@BarcodeFormat,@SubDescription1,@SubDescription2,@SubDescription3,@TaxID,@SyncGuid);
SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// Links an item to an item class along with its quantity, details and price.
        /// </summary>
        const string SqlInsertItemClassComp = @"
insert into ItemClassComponent (ItemClassID,ItemID,Quantity,Detail1,Detail2,Detail3,LastUpdated,Price,SyncGuid)
values (@ItemClassID,@ItemID,@Quantity,@Detail1,@Detail2,@Detail3,@LastUpdated,@Price,@SyncGuid)";

        /// <summary>
        /// Stores the display order of each attribute code within a dimension of an item class.
        /// </summary>
        const string SqlInsertMatrixAttributeDisplayOrder = @"
insert into  MatrixAttributeDisplayOrder (ItemClassID,Dimension,Attribute,Code,DisplayOrder,Inactive,SyncGuid)
values (@ItemClassID,@Dimension,@Attribute,@Code,@DisplayOrder,@Inactive,@SyncGuid)
SELECT SCOPE_IDENTITY()";

        #region 
        /// <summary>
        /// Same pattern as InsertICWItemAsync: insert the staging row, then register it in
        /// GlobalCatalog only when stores are present.
        /// </summary>
        public async Task InsertICWItemClassAsync(IMeldadexTransactionContext context, ICW_ItemClassModel iClass)
        {
            try
            {
                var ids = (await context.Connection.QueryAsync<int>(SqlInsertICWItemClass, iClass, context.Transaction)).FirstOrDefault();
                var stores = GetStoresInStoreGroup(iClass);
                if (stores == null || stores.Count() == 0)
                    return;

                await _storeGroupCommands.InsertGlobalCatalogAsync(context, "MELDADEX_ICW_ItemClass", iClass.SyncGuid, stores);
            }
            catch (Exception exx) {

                throw exx;
            }
        }


        #endregion


        /// <summary>
        /// Maps ten ItemModel foreign-key columns to the SyncGuids of the rows they point to,
        /// awaiting each lookup in turn. SubCategoryID is resolved in Category and ParentItem in
        /// Item. Keys ignore case, so the consumer's column casing does not matter.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, ItemModel item)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase)
            {
                ["DepartmentID"] = (await _miscQueries.GetSyncGuidAsync(context, "Department", item.DepartmentID)),
                ["CategoryID"] = (await _miscQueries.GetSyncGuidAsync(context, "Category", item.CategoryID)),
                ["MessageID"] = (await _miscQueries.GetSyncGuidAsync(context, "ItemMessage", item.MessageID)),
                ["QuantityDiscountID"] = (await _miscQueries.GetSyncGuidAsync(context, "QuantityDiscount", item.QuantityDiscountID)),
                ["TaxID"] = (await _miscQueries.GetSyncGuidAsync(context, "ItemTax", item.TaxID)),
                ["SupplierID"] = (await _miscQueries.GetSyncGuidAsync(context, "Supplier", item.SupplierID)),
                ["SubCategoryID"] = (await _miscQueries.GetSyncGuidAsync(context, "Category", item.SubCategoryID)),
                ["SaleScheduleID"] = (await _miscQueries.GetSyncGuidAsync(context, "Schedule", item.SaleScheduleID)),
                ["TenderID"] = (await _miscQueries.GetSyncGuidAsync(context, "Tender", item.TenderID)),
                ["ParentItem"] = (await _miscQueries.GetSyncGuidAsync(context, "Item", item.ParentItem))
            };
            return dict;
        }

        /// <summary>
        /// Resolves department, category, tax and supplier for an item class, using the same table
        /// names as the item lookups.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsyncForItemClass(IMeldadexTransactionContext context, ItemClassModel item)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase)
            {
                ["DepartmentID"] = (await _miscQueries.GetSyncGuidAsync(context, "Department", item.DepartmentID)),
                ["CategoryID"] = (await _miscQueries.GetSyncGuidAsync(context, "Category", item.CategoryID)),
                ["TaxID"] = (await _miscQueries.GetSyncGuidAsync(context, "ItemTax", item.TaxID)),
                ["SupplierID"] = (await _miscQueries.GetSyncGuidAsync(context, "Supplier", item.SupplierID))
            };
            return dict;
        }

        /// <summary>
        /// Resolves both ends of the component link: the item class and the item.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsyncForItemClassComponent(IMeldadexTransactionContext context, ItemClassComponentModel item)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase)
            {
                ["ItemClassID"] = (await _miscQueries.GetSyncGuidAsync(context, "ItemClass", item.ItemClassID)),
                ["ItemID"] = (await _miscQueries.GetSyncGuidAsync(context, "Item", item.ItemID))
            };
            return dict;
        }

        /// <summary>
        /// A display-order row refers only to its item class.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsyncForMatrixAttributeDisplayOrder(IMeldadexTransactionContext context, MatrixAttributeDisplayOrderModel item)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase)
            {
                ["ItemClassID"] = (await _miscQueries.GetSyncGuidAsync(context, "ItemClass", item.ItemClassID))
                
            };
            return dict;
        }

        /// <summary>
        /// The model's ItemId and SupplierId properties are published under the column names ItemID
        /// and SupplierID.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsyncForSupplierList(IMeldadexTransactionContext context, SupplierItemModel Supp)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase)
            {
                ["ItemID"] = (await _miscQueries.GetSyncGuidAsync(context, "Item", Supp.ItemId)),
                ["SupplierID"] = (await _miscQueries.GetSyncGuidAsync(context, "Supplier", Supp.SupplierId))

            };
            return dict;
        }
    }
}
