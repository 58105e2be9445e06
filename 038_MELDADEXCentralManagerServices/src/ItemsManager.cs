/*
 * Coordinates item maintenance for the central manager: it builds new item models with defaults,
 * saves items with their quantity discount and extended data, pushes per-store dynamic field edits
 * into ItemDynamic rows and queues insert or update jobs for the associated stores, and deletes
 * items, aliases, substitutes, kit components and supplier rows. Reads are mostly handed straight
 * to the query interfaces. Most writes go through ExecuteInTransactionAndReturnAsync or an inline
 * copy of its pattern: open a context from the data provider, run the work, end the transaction
 * only if nothing threw, and on failure set the error on the context, log it and rethrow.
 * Per-store edits arrive as one flat dictionary keyed "storeId-Field", which
 * SeparateChangedFieldsPerStore regroups before each store's row is updated.
 * SaveItemDynamicChangesAndSyncThemWithStoresAsync takes the caller's context instead of opening
 * its own, so it can run inside a larger transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Enums;
using MELDADEX.Central.Manager.Interfaces.Messages;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services
{
    public sealed class ItemsManager : IItemsManager
    {
        /// <summary>
        /// Used only by GettLanguageGridListAsync.
        /// </summary>
        private readonly IMiscellaneousQueries _misceQueries;
        /// <summary>
        /// Source of the transaction contexts for the writes in this class; EndTransactionAsync is
        /// called on a context only after its work has finished without throwing.
        /// </summary>
        private readonly IDataProvider _data;

        private readonly IItemQueries _itemQueries;
        private readonly IItemCommands _itemCommands;
        private readonly IQuantityDiscountCommands _quantityDiscountCommands;
        private readonly IDiscountCommands _discountCommands;
        private readonly IQuantityDiscountQueries _quantityDiscountQueries;
        private readonly IAliasQueries _aliasQueries;
        private readonly IAliasCommands _aliasCommands;
        /// <summary>
        /// Supplies sync GUIDs for new items, substitutes, quantity discounts that lack one, and
        /// per-store ItemDynamic rows, where the store ID is passed in.
        /// </summary>
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// Supplies getter and setter maps keyed by property name, used to apply dynamic field
        /// edits by name rather than by fixed code.
        /// </summary>
        private readonly IDynamicPropertyProvider _dynamicProperties;
        private readonly IDistributedDataOperationManager _syncManager;
        private readonly IMeldadexLogger _logger;
        private readonly ICentralConfigurationCommands _centralConfigurationCommands;

        public bool IsSync { get; set; }
        /// <summary>
        /// Maps ItemDynamic field names, as they appear in per-store edit keys, to the ItemModel
        /// property names used to look up getters; the save routine falls back to the field name
        /// itself when no entry exists. The read-only wrapper keeps this shared static map from
        /// being changed at run time.
        /// </summary>
        public static readonly IDictionary<string, string>
            ItemFieldsByItemDynamicMap
                = new ReadOnlyDictionary<string, string>(
                    new Dictionary<string, string>
                    {
                        {"PriceLevelA", "PriceA"},
                        {"PriceLevelB", "PriceB"},
                        {"PriceLevelC", "PriceC"},
                        {"MSRP", "MSRP"},
                        {"LowerBound", "PriceLowerBound"},
                        {"UpperBound", "PriceUpperBound"},
                        {"SaleType", "SaleType"},
                    });

        public ItemsManager(IMiscellaneousQueries miscellaneousQueries, IDataProvider data, IItemQueries itemQueries, IItemCommands itemCommands
            , IQuantityDiscountCommands quantityDiscountCommands, IDiscountCommands discountCommands
            , IQuantityDiscountQueries quantityDiscountQueries, IAliasQueries aliasQueries, IAliasCommands aliasCommands
            , ISyncGuidGenerator syncGuidGenerator, IDynamicPropertyProvider dynamicProperties
            , IDistributedDataOperationManager syncManager, IMeldadexLogger logger
            , ICentralConfigurationCommands centralConfigurationCommands
            )
        {
            _misceQueries = miscellaneousQueries;
            _data = data;

            _itemQueries = itemQueries;
            _itemCommands = itemCommands;
            _quantityDiscountCommands = quantityDiscountCommands;
            _discountCommands = discountCommands;
            _quantityDiscountQueries = quantityDiscountQueries;
            _aliasQueries = aliasQueries;
            _aliasCommands = aliasCommands;
            _syncGuidGenerator = syncGuidGenerator;
            _dynamicProperties = dynamicProperties;
            _syncManager = syncManager;
            _logger = logger;
            _centralConfigurationCommands = centralConfigurationCommands;
        }

        /// <summary>
        /// Fills a fresh item with defaults: a new sync GUID, creation and receive stamps in local
        /// time, empty strings rather than null for the text fields, Taxable on, and an empty store
        /// list. Because the Stores delegate returns an empty array, the per-store loop in the save
        /// routine runs zero times until stores are assigned.
        /// </summary>
        ItemModel IItemsManager.CreateNewItem()
        {
            var item = new ItemModel();
            item.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
            item.DateCreated = DateTime.Now;
            item.LastReceived = DateTime.Now;
            item.BinLocation = "";
            item.PictureName = "";
            item.UnitOfMeasure = "";
            item.BlockSalesReason = "";
            item.Content = "";
            item.UsuallyShip = "";
            item.ItemCannotBeSold = null;
            item.ItemCannotBeRet = null;
            item.DeleteZeroBalanceEntry = null;
            item.IsGlobalvoucher = false;
            item.TenderID = 0;
            item.IsAutogenerated = null;
            item.NumberFormat = "";
            item.Taxable = true;
            ((IEntityStoreGroupAssociatedStores) item).Stores = () => new int[] { };
            return item;
        }

        ItemModelExt IItemsManager.CreateNewItemExt()
        {
            return new ItemModelExt();
        }

        Task<DataSet> IItemsManager.GetItemViewsAsync(int ParentItemID)
        {
            return _itemQueries.GetItemViewsAsync(ParentItemID);
        }

        Task<IEnumerable<ItemTypeAndCode>> IItemsManager.GetMemberOfAsync(int itemId)
        {
            return _itemQueries.GetMemberOfAsync(itemId);
        }

        Task<DateTime?> IItemsManager.GetLastOrderedDateAsync(int itemId)
        {
            return _itemQueries.GetLastOrderedDateAsync(itemId);
        }

        public Task<decimal> GetLastCostAsync(int itemId)
        {
            return _itemQueries.GetLastCostAsync(itemId);

        }
        /// <summary>
        /// Resolves the discount through the QuantityDiscountID stored on the item, not through the
        /// item's own ID.
        /// </summary>
        Task<QuantityDiscountModel> IItemsManager.GetQuantityDiscountAsync(ItemModel item)
        {
            return _quantityDiscountQueries.GetQuantityDiscountByIdAsync(item.QuantityDiscountID);
        }

        /// <summary>
        /// Flattens each matching discount to its ID and Description and materializes the result
        /// into an array, so callers get a fixed snapshot.
        /// </summary>
        async Task<IdAndName[]> IItemsManager.GetQuantityDiscountsByTypeAsync(params QuantityDiscountType[] types)
        {
            return (await _quantityDiscountQueries.GetQuantityDiscountsByTypeAsync(types))
                .Select(e => new IdAndName(e.ID, e.Description))
                .ToArray();
        }

        /// <summary>
        /// Deletes each entry in order, choosing the matrix or standard path by casting Type to
        /// ItemType. Every item runs in its own transaction, so if the third of five fails, the
        /// first two have already had their transactions ended and the last two are not attempted.
        /// A failure is logged inside the helper and again here before being rethrown; true comes
        /// back only when all entries were processed.
        /// </summary>
        async Task<bool> IItemsManager.DeleteItemsAsync(IdAndType[] items)
        {
            //Here if they abort the delete, we shouldn't be doing this.
            if (items == null)
                return false;

            try
            {
                foreach (var item in items)
                {
                    // Matrix, random matrix and kit matrix types take the matrix path; any other
                    // value, including one outside the enum, falls to the standard delete.
                    if (((ItemType)item.Type).IsOneOf(ItemType.Matrix, ItemType.Item_Random_Matrix, ItemType.Item_Kit_Matrix))
                    {
                        await DeleteMatrixItemAsync(item.Id);
                    }
                    else
                    {
                        await DeleteStandardItemAsync(item.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                await _logger.LogErrorAsync(ex);
                throw;
            }

            return true;
        }

        Task<ItemModel> IItemsManager.GetItemByIdAsync(int itemId)
        {
            return _itemQueries.GetItemByIdAsync(itemId);
        }

        Task<ItemModelExt> IItemsManager.GetItemExtAsync(int itemId)
        {
            return _itemQueries.GetItemsExt(itemId);
        }

        Task<string> IItemsManager.GetItemLookupCodeByIdAsync(int itemId)
        {
            return _itemQueries.GetItemLookupCodeByIdAsync(itemId);

        }

        /// <summary>
        /// Normalizes the sale fields for the chosen SaleType. Then, in one transaction, it rejects
        /// a duplicate lookup code, saves the quantity discount, inserts or updates the item and
        /// writes its extended data. LastUpdated is stamped before the transaction opens, so the
        /// model carries the new time even when the save is rejected.
        /// </summary>
        async Task<SaveItemStatus> IItemsManager
            .TrySaveItemAsync(ItemModel item, ItemModelExt itemExt, QuantityDiscountModel quantityDiscount,
                IDictionary<string, ItemDynamicField> itemDynamicValues)
        {

            item.LastUpdated = DateTime.Now;
            //discount
            switch (item.SaleType)
            {
                // NoSale wipes every sale value; ItemSales drops only the schedule link and keeps
                // price and dates; DateRange drops the explicit dates and keeps the schedule ID.
                // Any other SaleType leaves the fields as given.
                case SaleType.NoSale:
                    item.SalePrice = 0;
                    item.SaleStartDate = null;
                    item.SaleEndDate = null;
                    item.SaleScheduleID = 0;
                    break;
                case SaleType.ItemSales:
                    item.SaleScheduleID = 0;
                    break;
                case SaleType.DateRange:
                    item.SaleStartDate = null;
                    item.SaleEndDate = null;
                    break;
            }

            return await ExecuteInTransactionAndReturnAsync(async context =>
            {
                var result = SaveItemStatus.ProcessSucceed;
                // The duplicate check runs before any write and returns early. The lambda still
                // completes normally, so the wrapper ends the transaction, and the caller gets
                // ItemHasOtherItemLookupCodeError as a status instead of an exception.
                if (await _itemQueries.HasOtherItemWithSameCodeAsync(context, item.ItemLookupCode, item.ID))
                {
                    result = SaveItemStatus.ItemHasOtherItemLookupCodeError;
                    return result;
                }

                // The discount is saved before the item so that a newly assigned
                // QuantityDiscountID is already on the item when its row is inserted or updated.
                await TrySaveQuantityDiscountAsync(context, item, quantityDiscount);

                // An ID of zero or below marks an item that has not been stored yet.
                if (item.ID <= 0)
                {
                    await _itemCommands.InsertItemAsync(context, item);
                }
                else
                {
                    await _itemCommands.UpdateItemAsync(context, item);
                }

                if (itemExt != null)
                {
                    // ItemId is copied from item.ID after the insert or update call rather than
                    // before, so any ID that call assigns to the model is the one the extension
                    // row gets.
                    itemExt.ItemId = item.ID;
                    await _itemCommands.InsertOrUpdateItemExtAsync(context, itemExt);
                }

                return result;
            });

        }


        public async Task<IEnumerable<ItemDynamicModel>> GetItemDynamicAsyncByItemID(ItemModel item)
        {
            using (await _data.StartTransactionContextAsync())
            {
                return await _itemQueries.GetItemDynamicAsyncByItemID(item.ID);
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction and never ends it. It updates the HQ item row, then
        /// handles each associated store that has edits: it loads or creates that store's
        /// ItemDynamic row, applies the changed fields and writes the row back. Finally it queues
        /// one insert or update job addressed to the whole store list and adjusts store-group
        /// activity for the item and any referenced entities. InsertItemJobAsync and
        /// UpdateItemJobAsync supply and end the transaction.
        /// </summary>
        public async Task SaveItemDynamicChangesAndSyncThemWithStoresAsync(IMeldadexTransactionContext context, ItemModel item, IDictionary<string, ItemDynamicField> itemDynamicValues, bool isInsert, List<Tuple<Guid, string>> referencedEntities = null, params object[] parameters)
        {
            await _itemCommands.UpdateItemHQAsync(context, item);

            // Keys such as "3-PriceLevelA" are regrouped here as store 3 → { PriceLevelA → field
            // }.
            var perStore = SeparateChangedFieldsPerStore(itemDynamicValues);
            var itemGetters = _dynamicProperties.GetPropertyGetters<ItemModel>(canBeReadOnly: false);
            var itemDynamicSetters = _dynamicProperties.GetPropertySetters<ItemDynamicModel>();

            var entities = new List<Tuple<Guid, string>>();
            // The Stores delegate is evaluated once. The resulting list drives the per-store loop
            // and is also the target of the job and the store-group calls below.
            var storeList = ((IEntityStoreGroupAssociatedStores)item).Stores != null ? (((IEntityStoreGroupAssociatedStores)item).Stores()): null;

            foreach (var storeId in storeList)
            {
                // Associated stores that have no edits are skipped, as are stores whose entry is
                // null.
                if (!perStore.ContainsKey(storeId))
                {
                    continue;
                }

                var fields = perStore[storeId];
                if (fields == null) //if no changes were made
                {
                    continue;
                }

                // A store without an ItemDynamic row gets one cloned from the base item, with
                // stock counters and last received/sold dates reset. It is inserted first, and the
                // changed fields are then applied to the returned model and written by the update
                // below. The store ID is narrowed to ushort for the GUID generator, so store 65536
                // would be passed as 0.
                var itemDyn = await _itemQueries.GetItemDynamicAsync(context, storeId, item.ID);
                if (itemDyn == null)
                {
                    itemDyn = item.CloneAsItemDynamic(storeId, _syncGuidGenerator.GenerateSyncGuid((ushort)storeId));
                    itemDyn.Quantity = 0;
                    itemDyn.QuantityCommitted = 0;
                    itemDyn.ReorderPoint = 0;
                    itemDyn.RestockLevel = 0;
                    itemDyn.LastReceived = null;
                    itemDyn.LastSold = null;
                    itemDyn = await _itemCommands.InsertItemDynamicAsync(context, itemDyn);

                }

                var changedFields = new Dictionary<string, Func<object, object>>();

                foreach (var field in fields)
                {
                    Action<object, object> setter;
                    // Field names with no settable property on ItemDynamicModel are ignored, so
                    // neither the row nor changedFields records them.
                    if (!itemDynamicSetters.TryGetValue(field.Key, out setter))
                    {
                        continue;
                    }

                    if (field.Key.Equals("Quantity", StringComparison.OrdinalIgnoreCase))
                    {
                        // The converted value is discarded. The call only makes a Quantity value
                        // that cannot be read as a double throw here, which abandons the whole
                        // save before the setter runs and leaves the caller's transaction unended.
                        Convert.ToDouble(field.Value.Value);
                    }

                    // DBNull from the edited values is turned into null before it reaches the
                    // property setter.
                    setter(itemDyn, ((object)field.Value.Value == DBNull.Value) ? null : field.Value.Value);

                    string fieldDbName;
                    // Dynamic names are translated to ItemModel names where they differ:
                    // PriceLevelA becomes PriceA and LowerBound becomes PriceLowerBound. A name
                    // not in the map, such as Cost, is used as is.
                    var fldDbKey = ItemFieldsByItemDynamicMap.TryGetValue(field.Key, out fieldDbName) ? fieldDbName : field.Key;

                    Func<object, object> propGetter;
                    // Only names that ItemModel exposes as a readable property are kept, so
                    // changedFields holds a getter for each base-item field touched by this
                    // store's edits.
                    if (itemGetters.TryGetValue(fldDbKey, out propGetter))
                    {
                        changedFields[fldDbKey] = propGetter;
                    }
                }

                var itemOnSaleFields = new[] { "SalePrice", "SaleStartDate", "SaleEndDate" };
                var itemIsOnSaleEdited = false;

                // An edit to SalePrice, SaleStartDate or SaleEndDate also marks SaleType as
                // changed, provided ItemModel has a SaleType getter. It also sets the flag used
                // for the SaleType decision below.
                if (changedFields.Keys.Any(fldkey => itemOnSaleFields.Any(i => i == fldkey))
                    && itemGetters.TryGetValue("SaleType", out Func<object, object> propGetter2))
                {
                    changedFields["SaleType"] = propGetter2;
                    itemIsOnSaleEdited = true;
                }

                // The store row is written once, after all of its fields have been set.
                await _itemCommands.UpdateItemDynamicAsync(context, itemDyn);

                // A base-item view of the store row is built with the HQ item's sync GUID, ID and
                // store list, so it reads as the same item carrying that store's values.
                var itemBase = itemDyn.CloneAsItem(item.SyncGuid);
                itemBase.ID = item.ID;
                ((IEntityStoreGroupAssociatedStores) itemBase).Stores = ((IEntityStoreGroupAssociatedStores) item).Stores;

                // Both sides of the non-short-circuit | are plain bools. SalePrice 4.99 gives
                // ItemSales. SalePrice 0 gives ItemSales only when a sale field was edited in this
                // call; otherwise it gives NoSale.
                if (itemBase.SalePrice != 0 | itemIsOnSaleEdited)
                {
                    itemBase.SaleType = SaleType.ItemSales;
                }
                else
                {
                    itemBase.SaleType = SaleType.NoSale;
                }


                var cascade = item.ShallowCopy();

                UpdateItemFieldsFromItemDynamicAssignment(cascade, itemBase);
            }
            // After all stores are handled, one job is queued for the full store list. The list is
            // wrapped in a Destination and cast to int, and the extra parameters are passed
            // through unchanged.
            if (isInsert)
            {
                await _itemCommands.InsertItemJobAsync(context, item, (int)new Destination(storeList), parameters);
            }
            else
            {
                await _itemCommands.UpdateItemJobAsync(context, item, (int)new Destination(storeList), parameters);
            }

            // The item itself is always passed to DeactiveStoreGroup for the store list, whereas
            // referenced entities are toggled only when the caller supplied a non-empty list.
            entities.Add(new Tuple<Guid, string>(item.SyncGuid, @"Item"));
            await _itemCommands.DeactiveStoreGroup(entities, storeList, context.Transaction);

            if (referencedEntities != null && referencedEntities.Any())
            {
                await _itemCommands.ToggleActiveStoreGroupsAsync(referencedEntities, storeList, context.Transaction);
            }
        }

        /// <summary>
        /// Copies the per-store tax, stock, pricing, sale, bound and buydown values onto a base
        /// item. SaleType is copied unless the target already holds DateRange. So a target set to
        /// DateRange stays DateRange even when the store copy says ItemSales or NoSale.
        /// </summary>
        private void UpdateItemFieldsFromItemDynamicAssignment(ItemModel baseItem, ItemModel itemDynamic)
        {
            baseItem.TaxID = itemDynamic.TaxID;
            baseItem.Quantity = itemDynamic.Quantity;
            baseItem.QuantityCommitted = itemDynamic.QuantityCommitted;
            baseItem.ReorderPoint = itemDynamic.ReorderPoint;
            baseItem.RestockLevel = itemDynamic.RestockLevel;
            baseItem.LastReceived = itemDynamic.LastReceived;
            baseItem.LastSold = itemDynamic.LastSold;
            baseItem.Price = itemDynamic.Price;
            baseItem.Cost = itemDynamic.Cost;
            baseItem.PriceA = itemDynamic.PriceA;
            baseItem.PriceB = itemDynamic.PriceB;
            baseItem.PriceC = itemDynamic.PriceC;
            baseItem.MSRP = itemDynamic.MSRP;
            baseItem.SalePrice = itemDynamic.SalePrice;
            baseItem.SaleStartDate = itemDynamic.SaleStartDate;
            baseItem.SaleEndDate = itemDynamic.SaleEndDate;
            if (baseItem.SaleType != SaleType.DateRange)
                baseItem.SaleType = itemDynamic.SaleType;

            baseItem.PriceLowerBound = itemDynamic.PriceLowerBound;
            baseItem.PriceUpperBound = itemDynamic.PriceUpperBound;
            baseItem.BuydownPrice = itemDynamic.BuydownPrice;
            baseItem.BuydownQuantity = itemDynamic.BuydownQuantity;
        }

        /// <summary>
        /// Splits keys of the form "storeId-FieldName" on '-', so "12-Price" goes to store 12 under
        /// Price. The first segment must parse as an int, or int.Parse throws. Text after a second
        /// dash is dropped, and a key with no dash throws IndexOutOfRangeException. Field names per
        /// store are compared case-insensitively, so "12-price" and "12-Price" collapse into one
        /// entry, and the one enumerated last wins.
        /// </summary>
        private static IDictionary<int, IDictionary<string, ItemDynamicField>> SeparateChangedFieldsPerStore(IDictionary<string, ItemDynamicField> itemDynamicValues)
        {

            var perStore = new Dictionary<int, IDictionary<string, ItemDynamicField>>();
            foreach (var kv in itemDynamicValues)
            {
                var storeKey = kv.Key.Split('-');
                var storeId = int.Parse(storeKey[0]);
                var key = storeKey[1];

                IDictionary<string, ItemDynamicField> fields;
                if (!perStore.TryGetValue(storeId, out fields))
                {
                    perStore[storeId] = fields = new Dictionary<string, ItemDynamicField>(StringComparer.InvariantCultureIgnoreCase);
                }
                fields[key] = kv.Value;
            }

            return perStore;
        }

        /// <summary>
        /// Saves the discount only when one was given and its type is Sales; otherwise nothing is
        /// written and false is returned. A missing sync GUID is generated first. The returned ID
        /// is copied onto the item only when it is positive, yet true is returned whenever the save
        /// call completes.
        /// </summary>
        private async Task<bool> TrySaveQuantityDiscountAsync(IMeldadexTransactionContext context, ItemModel item, QuantityDiscountModel quantityDiscount)
        {
            if (quantityDiscount == null) return false;
            if (quantityDiscount.Type != QuantityDiscountType.Sales) return false;

            if (quantityDiscount.SyncGuid == Guid.Empty) quantityDiscount.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
            var id = await _quantityDiscountCommands.AddOrUpdateQuantityDiscountAndReturnIdAsync(context, quantityDiscount);
            if (id > 0) item.QuantityDiscountID = id;
            return true;
        }

        Task<IEnumerable<IdAndName>> IItemsManager.GetSchedulesAsync()
        {
            return _itemQueries.GetSchedulesAsync();
        }



        Task<IEnumerable<IdAndName>> IItemsManager.GetItemMessagesAsync(int MessageID)
        {
            return _itemQueries.GetItemMessagesAsync(MessageID);
        }

        Task<AliasModel> IItemsManager.GetAliasByIdAsync(int aliasId)
        {
            return _itemQueries.GetAliasByIdAsync(aliasId);
        }

        Task<IEnumerable<AliasModel>> IItemsManager.GetAliasesByItemIdAsync(int itemId)
        {
            return _aliasQueries.GetAliasesByItemIdAsync(itemId);
        }

        Task<IEnumerable<SubstituteSummary>> IItemsManager.GetSubstitutesAsync(int itemId)
        {
            return _itemQueries.GetSubstituteSummariesAsync(itemId);
        }

        Task<SubstituteSummary> IItemsManager.GetSubstitutesDetailsFromItemAsync(int itemId)
        {
            return _itemQueries.GetSubstitutesDetailsFromItemAsync(itemId);
        }


        Task<AliasModel> IItemsManager.InsertAliasAsync(AliasModel alias, bool isSync)
        {
            // The model returned by the alias command is handed back only after its transaction
            // has been ended.
            return ExecuteInTransactionAndReturnAsync(context => _aliasCommands.InsertAliasAsync(context, alias, isSync));
        }

        Task IItemsManager.UpdateAliasAsync(AliasModel alias, bool isSync)
        {
            return ExecuteInTransactionAsync(context => _aliasCommands.UpdateAliasAsync(context, alias, isSync));
        }

        Task IItemsManager.DeleteAliasAsync(AliasModel alias)
        {
            return ExecuteInTransactionAsync(context => _aliasCommands.DeleteAliasAsync(context, alias));
        }
        Task IItemsManager.DeleteKitComponentAsync(KitTabViewModel kit)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.DeleteKitComponetAsync(context, kit));
        }

        Task<bool> IItemsManager.HasOtherAliasOrItemLookupCodeAsync(int aliasId, string alias)
        {
            return _aliasQueries.HasOtherAliasOrItemLookupCodeAsync(aliasId, alias);
        }

        Task IItemsManager.AddSubstituteAsync(SubstituteModel substitute)
        {
            // The sync GUID is generated when the transaction work runs, so each call gets a new
            // one.
            return ExecuteInTransactionAsync(context => _itemCommands.AddSubstituteAsync(context, substitute, _syncGuidGenerator.GenerateSyncGuid()));
        }

        Task IItemsManager.DeleteSubstituteAsync(SubstituteModel substitute)
        {
            // A null substitute returns a completed task without opening a transaction.
            return substitute != null
                       ? ExecuteInTransactionAsync(context => _itemCommands.DeleteSubstituteAsync(context, substitute))
                       : Task.FromResult(0);
        }

        /// <summary>
        /// Adapts work that has no result to the shared wrapper below by returning a placeholder
        /// true, so both kinds share one transaction and error path.
        /// </summary>
        private async Task ExecuteInTransactionAsync(Func<IMeldadexTransactionContext, Task> executeAsync)
        {
            await ExecuteInTransactionAndReturnAsync(async context =>
            {
                await executeAsync(context);
                return true;
            });
        }

        /// <summary>
        /// Shared transaction wrapper. EndTransactionAsync runs only after the work finishes
        /// without throwing. On an exception, the context's Error is set, the exception is logged
        /// and rethrown with its stack intact. The using block disposes the context in both cases,
        /// and a result is returned only after the transaction has been ended.
        /// </summary>
        private async Task<T> ExecuteInTransactionAndReturnAsync<T>(Func<IMeldadexTransactionContext, Task<T>> executeAsync)
        {
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    var result = await executeAsync(context);
                    await context.EndTransactionAsync();
                    return result;
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes a non-matrix item in one transaction. Tag-along and parent references are
        /// updated, and class component, offline inventory and kit component rows are removed, all
        /// before the item row itself is deleted. Any failure leaves EndTransactionAsync uncalled,
        /// then logs and rethrows.
        /// </summary>
        private async Task DeleteStandardItemAsync(int id)
        {
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    await _itemCommands.UpdateItemTagAlongAsync(context, id);
                    await _itemCommands.UpdateItemParentAsync(context, id);
                    await _itemCommands.DeleteFromItemClassComponentAsync(context, id);
                    await _itemCommands.DeleteFromInventoryOfflineAsync(context, id);
                    await _itemCommands.DeleteFromKitComponetAsync(context, id);
                    await _itemCommands.DeleteItemAsync(context, id);

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Matrix items are removed through their item class and item class component rows only;
        /// this path makes no DeleteItemAsync call.
        /// </summary>
        private async Task DeleteMatrixItemAsync(int id)
        {
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    await _itemCommands.DeleteFromItemClassAsync(context, id);
                    await _itemCommands.DeleteFromItemClassComponentAsync(context, id);
                    
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
        }

        Task<IEnumerable<SerialViewModel>> IItemsManager.GetSerailsListByItemId(int itemId)
        {
            return _itemQueries.GetSerailsListByItemIdAsync(itemId);
        }
        Task<IEnumerable<KitTabViewModel>> IItemsManager.GetKitItemsByItemIdAsync(int itemId)
        {
            return _itemQueries.GetKitItemsByItemIdAsync(itemId);
        }
        Task IItemsManager.InsertKitComponentItemAsync(KitModel kitComp)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.AddKitComponentItemAsync(context, kitComp));
        }
        Task IItemsManager.UpdateKitComponentItemAsync(KitModel kitComp)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.UpdateKitComponentItemAsync(context, kitComp));
        }
        Task<IEnumerable<SupplierListViewModel>> IItemsManager.GetSupplierList(int itemID)
        {
            return _itemQueries.GetSupplierList(itemID);
        }
        Task<IEnumerable<SupplierCostViewModel>> IItemsManager.GetSupplierCostList(int itemID)
        {
            return _itemQueries.GetSupplierCostList(itemID);
        }
        /// <summary>
        /// The isSync flag goes to the command unchanged. Each supplier list and supplier cost
        /// write runs in its own transaction.
        /// </summary>
        Task IItemsManager.InsertIntoSupplierList(SupplierItemModel slModel, bool isSync)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.InsertIntoSupplierListAsync(context, slModel, isSync));
        }
        Task IItemsManager.UpdateSupplierListAsync(SupplierItemModel slEntry, bool isSync)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.UpdateSupplierListAsync(context, slEntry, isSync));
        }

        /// <summary>
        /// Returns true once the delete's transaction has been ended; a failure throws rather than
        /// returning false.
        /// </summary>
        Task<bool> IItemsManager.DeleteSupplierList(SupplierItemModel slEntry, bool isSync)
        {
            return ExecuteInTransactionAndReturnAsync(async context =>
            {
                await _itemCommands.DeleteSupplierListAsync(context, slEntry, isSync);
                return true;
            });
        }

        Task<POA_ItemModel> IItemsManager.GetPOAItemDataAsync(int ItemID)
        {
            return _itemQueries.GetPOAItemDataAsync(ItemID);
        }

        Task IItemsManager.InsertIntoSupplierCostList(SupplierCostModel slCost, bool isSync)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.InsertIntoSupplierCostListAsync(context, slCost, isSync));
        }
        Task IItemsManager.UpdateSupplierCostListAsync(SupplierCostModel slCost, bool isSync)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.UpdateSupplierCostListAsync(context, slCost, isSync));
        }
        Task IItemsManager.DeleteSupplierCostList(SupplierCostViewModel slCost, bool isSync)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.DeleteSupplierCostListAsync(context, slCost, isSync));
        }
        Task IItemsManager.InsertIntoUOMAsync(POA_ItemModel uom)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.InsertIntoUOMAsync(context, uom));
        }
        Task IItemsManager.UpdateUOMAsync(POA_ItemModel uom)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.UpdateUOMAsync(context, uom));
        }
        Task<bool> IItemsManager.HasOtherPOAItemWithSameIDAsync(int ItemID)
        {
            return _itemQueries.HasOtherPOAItemWithSameIDAsync(ItemID);
        }
        Task<double> IItemsManager.GetInventory_OnOrderAsync(int itemID)
        {
            return _itemQueries.GetInventory_OnOrderAsync(itemID);
        }
        Task<double> IItemsManager.GetInventory_TransferOutAsync(int itemID)
        {
            return _itemQueries.GetInventory_TransferOutAsync(itemID);
        }

        Task IItemsManager.UpdateItemForSupplierID(ItemModel _item)
        {
            return ExecuteInTransactionAsync(context => _itemCommands.UpdateItemForSupplierIDAsync(context, _item));
        }
        Task<bool> IItemsManager.ISItemAlreadySync(Guid ItemSyncID)
        {
            return _itemQueries.ISItemAlreadySync(ItemSyncID);

        }
        Task<DataSet> IItemsManager.
            GetAllOrSingleItemViewsAsync(string itemLookupCode, bool isMatrixKind, bool includeAliasJoin, bool includeItemDynamicJoin, string basicFilter)
        {
            return _itemQueries.GetAllOrSingleItemViewsAsync(itemLookupCode, isMatrixKind, includeAliasJoin, includeItemDynamicJoin, basicFilter);
        }
        Task<DataSet> IItemsManager.GetItemsExtDescriptionAsync()
        {
            return _itemQueries.GetItemsExtDescriptionAsync();
        }

        /// <summary>
        /// Owns the transaction for the shared save-and-sync routine, with isInsert true so that an
        /// insert job is queued. The transaction is ended only if the whole routine succeeds,
        /// including every store's row.
        /// </summary>
        async Task IItemsManager.InsertItemJobAsync(ItemModel item, IDictionary<string, ItemDynamicField> itemDynamicValues, List<Tuple<Guid, string>> referencedEntities, params object[] parameters)
        {
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    await SaveItemDynamicChangesAndSyncThemWithStoresAsync(context, item, itemDynamicValues, isInsert: true, referencedEntities: referencedEntities, parameters: parameters);
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Same as the insert variant, but queues an update job for the associated stores.
        /// </summary>
        async Task IItemsManager.UpdateItemJobAsync(ItemModel item, IDictionary<string, ItemDynamicField> itemDynamicValues, List<Tuple<Guid, string>> referencedEntities, params object[] parameters)
        {
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    await SaveItemDynamicChangesAndSyncThemWithStoresAsync(context, item, itemDynamicValues, isInsert: false, referencedEntities: referencedEntities, parameters: parameters);
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Delegates straight to the query interface; this class opens no transaction context for
        /// it.
        /// </summary>
        async Task IItemsManager.DeleteItemDynamicWithItemIDZeroAsync()
        {
            await _itemQueries.DeleteItemDynamicWithItemIDZeroAsync();
        }
        Task<DataSet> IItemsManager.SearchMatchingAliasesAsync(string searchText)
        {
            return _itemQueries.SearchMatchingAliasesAsync(searchText);
        }
        Task<DataSet> IItemsManager.GetAllItemByAliasAsync(string itemLookupCode, bool isMatrixKind, bool includeAliasJoin, bool includeItemDynamicJoin, string basicFilter, string searchText)
        {
            return _itemQueries.GetAllItemByAliasAsync(itemLookupCode, isMatrixKind, includeAliasJoin, includeItemDynamicJoin, basicFilter, searchText);
        }

        Task<DataSet> IItemsManager.GetAllItemByReorderNumberAsync(bool includeAliasJoin, string basicFilter, string searchText)
        {
            return _itemQueries.GetAllItemByReorderNumberAsync(includeAliasJoin, basicFilter, searchText);
        }

        Task<DataSet> IItemsManager.SearchMatchingAliasesFullItemAsync(string searchText)
        {
            return _itemQueries.SearchMatchingAliasesFullItemAsync(searchText);

        }

        Task<DataSet> IItemsManager.SearchMatchingSecondarySupplierReorderNumberAsync(string searchText)
        {
            return _itemQueries.SearchMatchingSecondarySupplierReorderNumberAsync(searchText);
        }

        Task<DataSet> IItemsManager.SearchMatchingReorderNumberFullItemAsync(string searchText)
        {
            return _itemQueries.SearchMatchingReorderNumberFullItemAsync(searchText);

        }
        /// <summary>
        /// Inserts through the discount commands in its own transaction; a null result from the
        /// insert maps to an ID of 0.
        /// </summary>
        async Task<int> IItemsManager.AddQuantityDiscountAndReturnIdAsync(QuantityDiscountModel quantityDiscount)
        {
            var discount = await ExecuteInTransactionAndReturnAsync(
                    context => _discountCommands.InsertDiscountAsync(context, quantityDiscount));
            return discount != null ? discount.ID : 0;
        }

        /// <summary>
        /// When Item1 equals "Exception", Item1 and Item2 are passed back as they are. Otherwise, a
        /// non-blank Item3 is written to the next-number item setting in a separate transaction,
        /// opened after the code was fetched, and then Item1 and Item2 are returned. Item3 itself
        /// is never returned to the caller.
        /// </summary>
        async Task<Tuple<string, string>> IItemsManager.GetNewAutoItemLookupCodeAsync()
        {
            try
            {
                var resultGetItemLookupCode = await _itemQueries.GetNewAutoItemLookupCodeAsync();

                if (resultGetItemLookupCode.Item1.Equals("Exception"))
                {
                    return new Tuple<string, string>(resultGetItemLookupCode.Item1, resultGetItemLookupCode.Item2);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(resultGetItemLookupCode.Item3))
                    {
                        using (var context = await _data.StartTransactionContextAsync())
                        {
                            try
                            {
                                await _centralConfigurationCommands.UpdateNextNumberItemSettings(context, resultGetItemLookupCode.Item3);

                                await context.EndTransactionAsync();
                            }
                            catch (Exception ex)
                            {
                                context.Error = ex;
                                await _logger.LogErrorAsync(ex);
                                throw;
                            }
                        }
                    }

                    return new Tuple<string, string>(resultGetItemLookupCode.Item1, resultGetItemLookupCode.Item2);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The stored XML of the item's extended properties (ItemExt) is read into the given
        /// object, which parses it into its properties. An item without a row keeps its defaults.
        /// </summary>
        async Task<ItemModelExt> IItemsManager.LoadObjectWithExtendedProperties(ItemModelExt itemExt, string itemLookupCode)
        {
            var item = await _itemQueries.GetItemByItemLookupCodeAsync(itemLookupCode);
            var stored = item == null ? null : await _itemQueries.GetItemsExt(item.ID);
            // Only ID, ItemId and the two XML fields are copied into the caller's instance, which
            // is returned instead of the stored object.
            if (stored != null)
            {
                itemExt.ID = stored.ID;
                itemExt.ItemId = stored.ItemId;
                itemExt.XmlData = stored.XmlData;
                itemExt.ItemCustomPropertyXmlData = stored.ItemCustomPropertyXmlData;
            }
            return itemExt;
        }

        async Task<DataSet> IItemsManager.GettLanguageGridListAsync()
        {
            var languages = await _misceQueries.GetLanguageList();
            // Projects each language to just Id and Name, then turns the sequence into a DataSet
            // through the ToDataSet extension.
            return languages.Select(l => new { l.Id, l.Name }).ToDataSet();
        }
    }
}
