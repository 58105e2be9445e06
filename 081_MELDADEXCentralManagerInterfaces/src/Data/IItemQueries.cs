/*
 * Declares the read contract for items and their related data: item views, lookups by id, code and
 * alias, per-store dynamic rows, substitutes, kits, serials, supplier lists and costs, matrix
 * classes, and filtered lists for worksheets. Most members take plain keys and no transaction
 * context. Three members take a context so a read can run inside the caller's work. Results come
 * as typed models, DataSets or scalars depending on the member.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IItemQueries
  {
    /// <summary>
    /// ParentItemID defaults to 0 when the caller omits it.
    /// </summary>
    Task<DataSet> GetItemViewsAsync(int ParentItemID = 0);

    /// <summary>
    /// Takes a transaction context and the current itemID beside the code, so the item being edited
    /// can be told apart from others with that code.
    /// </summary>
    Task<bool> HasOtherItemWithSameCodeAsync(IMeldadexTransactionContext context, string code, int itemID);

    //for lm and Assembly Item
    Task<ItemModel> GetItemAsCompForLMAndAssemblyItemByIdAsync(int itemId, int ItemType);

    Task<IEnumerable<ItemModel>> GetItemAsCompForLMAndAssemblyItemByItemLookupCodeAsync(string itemLookupCode);

    /// <summary>
    /// The overload without a context; the overload below adds a context and a getCostOnly flag
    /// defaulting to false.
    /// </summary>
    Task<ItemModel> GetItemByIdAsync(int itemId);

    Task<ItemModel> GetItemByIdAsync(IMeldadexTransactionContext context, int itemId, bool getCostOnly = false);

    Task<string> GetItemLookupCodeByIdAsync(int itemId);

    Task<IEnumerable<ItemTypeAndCode>> GetMemberOfAsync(int itemId);

    Task<DateTime?> GetLastOrderedDateAsync(int itemId);

    Task<IEnumerable<IdAndName>> GetSchedulesAsync();

    Task<IEnumerable<SubstituteSummary>> GetSubstituteSummariesAsync(int itemId);

    Task<SubstituteSummary> GetSubstitutesDetailsFromItemAsync(int itemId);

    Task<IEnumerable<IdAndName>> GetItemMessagesAsync(int MessageID);

    /// <summary>
    /// Keyed by store and item; a second overload takes the same keys plus a transaction context.
    /// </summary>
    Task<ItemDynamicModel> GetItemDynamicAsync(int storeId, int itemId);

    /// <summary>
    /// Keyed by item only, so it returns a sequence rather than one model.
    /// </summary>
    Task<IEnumerable<ItemDynamicModel>> GetItemDynamicAsyncByItemID(int itemId);

    Task<ItemDynamicModel> GetItemDynamicAsync(IMeldadexTransactionContext context, int storeId, int itemId);

    Task<AliasModel> GetAliasByIdAsync(int aliasId);

    /// <summary>
    /// excludeInActive must be passed; getDepartmentOnly defaults to false. The category, supplier
    /// and supplier list variants follow the same shape.
    /// </summary>
    Task<IEnumerable<ItemModel>> GetItemByDepartmentIdsAsync(int[] departmentIds, bool excludeInActive, bool getDepartmentOnly = false);

    Task<IEnumerable<ItemModel>> GetItemByCategoryIdsAsync(int[] categoryIds, bool excludeInActive, bool getCategoryOnly = false);

    Task<IEnumerable<ItemModel>> GetItemBySupplierIdsAsync(int[] supplierIds, bool excludeInActive, bool getSupplierOnly = false);

    Task<IEnumerable<ItemModel>> GetItemBySupplierListAsync(int[] supplierIds, bool excludeInActive, bool getSupplierListOnly = false);

    /// <summary>
    /// The trailing params int[] accepts any number of store ids, including none, after
    /// filterFields.
    /// </summary>
    Task<IEnumerable<WorksheetItemModel>> GetItemByItemFilterAsync(string ItemFilter, bool excludeInActive, IEnumerable<string> filterFields, params int[] stores);

    /// <summary>
    /// Takes item ids and one store id, and returns a sequence of ints.
    /// </summary>
    Task<IEnumerable<int>> GetItemStoreAvailability(int[] itemIds, int storeId);

    Task<IEnumerable<ItemClassModel>> GetMatrixItemByDepartmentIdsAsync(int[] departmentIds);

    Task<IEnumerable<ItemClassModel>> GetMatrixItemByCategoryIdsAsync(int[] categoryIds);

    Task<IEnumerable<ItemClassModel>> GetMatrixItemBySupplierIdsAsync(int[] supplierIds);

    Task<IEnumerable<ItemModel>> GetMatrixCompItemByItemIdsAsync(int[] itemClassIds, bool excludeInActive);

    Task<IEnumerable<ItemClassModel>> GetMatrixCompItemByItemFilterAsync(string itemFilter);

    Task<IEnumerable<WorkSheet_SupplierList>> GetItemSupplierListByDepartmentIdsAsync(int[] departmentIds, bool excludeInactive);

    Task<IEnumerable<WorkSheet_SupplierList>> GetItemSupplierListByCategoryIdsAsync(int[] categoryIds, bool excludeInactive);

    Task<IEnumerable<WorkSheet_SupplierList>> GetItemSupplierListBySupplierIdsAsync(int[] supplierIds, bool excludeInactive);

    /// <summary>
    /// Unlike the other supplier-list queries, filter is optional and defaults to null.
    /// </summary>
    Task<IEnumerable<WorkSheet_SupplierList>> GetItemSupplierListByItemFiltersAsync(int[] ItemIDs, bool excludeInActive, string filter = null);

    Task<IEnumerable<WorkSheet_SupplierList>> GetItemSupplierListByItemIdsAsync(int itemId);

    Task<ItemModel> GetItemByItemLookupCodeAsync(string ILC);

    Task<ItemModel> GetItemByAliasAsync(string Alias);

    Task<IEnumerable<SerialViewModel>> GetSerailsListByItemIdAsync(int itemId);

    Task<IEnumerable<KitTabViewModel>> GetKitItemsByItemIdAsync(int itemId);

    Task<IEnumerable<SupplierListViewModel>> GetSupplierList(int itemID);

    Task<SupplierItemModel> GetPrimarySupplierItemAsync(int itemID);

    Task<IEnumerable<ItemDynamicModel>> GetItemStoreQuantity(int storeID);

    Task<IEnumerable<SupplierCostViewModel>> GetSupplierCostList(int itemID);

    Task<POA_ItemModel> GetPOAItemDataAsync(int ItemID);

    Task<bool> HasOtherPOAItemWithSameIDAsync(int ItemID);

    /// <summary>
    /// Returns a decimal, while the on-order and transfer-out totals that follow return double.
    /// </summary>
    Task<decimal> GetLastCostAsync(int itemId);

    Task<double> GetInventory_OnOrderAsync(int itemId);

    Task<double> GetInventory_TransferOutAsync(int itemId);

    /// <summary>
    /// Keyed by the item's sync Guid rather than its int id.
    /// </summary>
    Task<bool> ISItemAlreadySync(Guid ItemSyncID);

    /// <summary>
    /// Every parameter is optional, so a call with no arguments is allowed; the defaults are null
    /// for the strings and false for the flags.
    /// </summary>
    Task<DataSet> GetAllOrSingleItemViewsAsync(string itemLookupCode = null, bool isMatrixKind = false, bool includeAliasJoin = false, bool includeItemDynamicJoin = false, string basicFilter = null);

    Task<ItemDynamicViewModel> GetItemDynamicDataByItemIDAndStoreIdAsync(int itemID, int StoreId);

    Task<ItemDynamicViewModel> GetItemDynamicByItemLookupCodeAndStoreIdAsync(string itemLookupCode, int StoreId);

    Task<DataSet> GetItemsExtDescriptionAsync();

    /// <summary>
    /// The only member here that returns a bare Task with no result.
    /// </summary>
    Task DeleteItemDynamicWithItemIDZeroAsync();

    Task<DataSet> SearchMatchingAliasesAsync(string searchText);

    Task<DataSet> SearchMatchingSecondarySupplierReorderNumberAsync(string searchText);

    Task<ItemModelExt> GetItemsExt(int itemId);

    /// <summary>
    /// Returns three strings as one Tuple.
    /// </summary>
    Task<System.Tuple<string, string, string>> GetNewAutoItemLookupCodeAsync();

    /// <summary>
    /// The only synchronous member here; it returns the string directly instead of a Task.
    /// </summary>
    string GetBinLocationFromItemId(int itemId);

    /// <summary>
    /// The @ prefix makes this a verbatim identifier; the parameter is named alias.
    /// </summary>
    Task<DataSet> SearchMatchingAliasesFullItemAsync(String @alias);

    Task<DataSet> SearchMatchingReorderNumberFullItemAsync(string searchText);

    /// <summary>
    /// Takes the same optional parameters as GetAllOrSingleItemViewsAsync plus an optional
    /// searchText, all defaulting to null or false.
    /// </summary>
    Task<DataSet> GetAllItemByAliasAsync(string itemLookupCode = null, bool isMatrixKind = false, bool includeAliasJoin = false, bool includeItemDynamicJoin = false, string basicFilter = null, string searchText = null);

    /// <summary>
    /// All three parameters are optional, defaulting to false and null.
    /// </summary>
    Task<DataSet> GetAllItemByReorderNumberAsync(bool includeAliasJoin = false, string basicFilter = null, string searchText = null);
  }
}
