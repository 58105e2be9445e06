/*
 * Declares the asynchronous write contract for items and their related rows: item records,
 * per-store dynamic rows, substitutes, kit components, supplier and supplier-cost entries, units
 * of measure, item jobs, extended properties and transfer log entries. The caller supplies the
 * transaction context on every call; no member creates one. Inserts for items and dynamic rows
 * hand a model back, while the other writes return a bare Task with no result. No call order is
 * fixed by the contract.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  /// <summary>
  /// Write operations on items and their related rows. All members except the two store-group
  /// methods take an IMeldadexTransactionContext from the caller instead of a raw SqlTransaction.
  /// </summary>
  public interface IItemCommands
  {
    Task UpdateItemTagAlongAsync(IMeldadexTransactionContext context, int itemId);

    Task UpdateItemParentAsync(IMeldadexTransactionContext context, int itemId);

    Task DeleteFromItemClassComponentAsync(IMeldadexTransactionContext context, int itemId);

    Task DeleteFromInventoryOfflineAsync(IMeldadexTransactionContext context, int itemId);

    /// <summary>
    /// Takes only an item id, whereas DeleteKitComponetAsync takes a whole KitTabViewModel.
    /// </summary>
    Task DeleteFromKitComponetAsync(IMeldadexTransactionContext context, int itemId);

    Task DeleteKitComponetAsync(IMeldadexTransactionContext context, KitTabViewModel kit);

    Task DeleteItemAsync(IMeldadexTransactionContext context, int itemId);

    Task DeleteFromItemClassAsync(IMeldadexTransactionContext context, int id);

    /// <summary>
    /// Returns the ItemModel from the insert, unlike UpdateItemAsync, which yields no result.
    /// </summary>
    Task<ItemModel> InsertItemAsync(IMeldadexTransactionContext context, ItemModel item);

    Task UpdateItemAsync(IMeldadexTransactionContext context, ItemModel item);

    /// <summary>
    /// The add takes a separate Guid syncId beside the model; the matching delete takes only the
    /// model.
    /// </summary>
    Task AddSubstituteAsync(IMeldadexTransactionContext context, SubstituteModel substituteModel, Guid syncId);

    Task DeleteSubstituteAsync(IMeldadexTransactionContext context, SubstituteModel substituteModel);

    /// <summary>
    /// Returns an ItemDynamicModel from the insert, matching InsertItemAsync, while
    /// UpdateItemDynamicAsync returns a bare Task.
    /// </summary>
    Task<ItemDynamicModel> InsertItemDynamicAsync(IMeldadexTransactionContext context, ItemDynamicModel itemDyn);

    Task UpdateItemDynamicAsync(IMeldadexTransactionContext context, ItemDynamicModel itemDyn);

    Task AddKitComponentItemAsync(IMeldadexTransactionContext context, KitModel kitComponent);

    Task UpdateKitComponentItemAsync(IMeldadexTransactionContext context, KitModel kitComp);

    /// <summary>
    /// On the four supplier-list and supplier-cost insert and update methods, isSync defaults to
    /// true, so callers omit it to get true.
    /// </summary>
    Task InsertIntoSupplierListAsync(IMeldadexTransactionContext context, SupplierItemModel slModel, bool isSync = true);

    Task UpdateSupplierListAsync(IMeldadexTransactionContext context, SupplierItemModel slEntry, bool isSync = true);

    Task InsertIntoSupplierCostListAsync(IMeldadexTransactionContext context, SupplierCostModel slCost, bool isSync = true);

    Task UpdateSupplierCostListAsync(IMeldadexTransactionContext context, SupplierCostModel slCost, bool isSync = true);

    Task InsertIntoUOMAsync(IMeldadexTransactionContext context, POA_ItemModel uom);

    Task UpdateUOMAsync(IMeldadexTransactionContext context, POA_ItemModel uom);

    Task UpdateItemForSupplierIDAsync(IMeldadexTransactionContext context, ItemModel item);

    /// <summary>
    /// The trailing params object[] lets callers pass any number of extra arguments after storeId,
    /// including none; the signature does not constrain their types.
    /// </summary>
    Task InsertItemJobAsync(IMeldadexTransactionContext context, ItemModel item, int storeId, params object[] parameters);

    Task UpdateItemJobAsync(IMeldadexTransactionContext context, ItemModel item, int storeId, params object[] parameters);

    /// <summary>
    /// Has no Async suffix but still returns a Task that must be awaited; entities are Guid and
    /// string pairs, and the transaction parameter defaults to null.
    /// </summary>
    Task DeactiveStoreGroup(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null);

    Task ToggleActiveStoreGroupsAsync(List<Tuple<Guid, string>> referencedEntities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null);

    Task UpdateItemHQAsync(IMeldadexTransactionContext context, ItemModel item);

    /// <summary>
    /// Unlike the supplier insert and update methods, isSync has no default on either delete, so
    /// every caller must pass it.
    /// </summary>
    Task DeleteSupplierListAsync(IMeldadexTransactionContext context, SupplierItemModel slEntry, bool isSync);

    Task DeleteSupplierCostListAsync(IMeldadexTransactionContext context, SupplierCostModel slCost, bool isSync);

    Task CreateInventoryTransferLogEntryAsync(IMeldadexTransactionContext context, InventoryTransferLogModel trLogEntry);

    /// <summary>
    /// Takes only a store id and no item id.
    /// </summary>
    Task InsertItemDynamicForNewStoreAsync(IMeldadexTransactionContext context, int storeId);

    /// <summary>
    /// Takes two store ids, storeId and assignStoreId, and no item id.
    /// </summary>
    Task UpdateItemDynamicForNewStoreAsync(IMeldadexTransactionContext context, int storeId, int assignStoreId);

    Task InsertOrUpdateItemExtAsync(IMeldadexTransactionContext context, ItemModelExt itemExt);
  }
}
