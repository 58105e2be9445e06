/*
 * Declares the item operations: loading items with their extended and dynamic fields, saving
 * through TrySaveItemAsync, and deleting by id and type pairs. It also covers aliases,
 * substitutes, kit components, supplier lists and costs, quantity discounts and unit-of-measure
 * data. Many reads return DataSets of item views, each with optional joins, a basic filter and
 * search text. Several supplier and alias writes take isSync, which defaults to true, next to a
 * settable IsSync property. The job methods take dynamic values by name and, optionally,
 * referenced entity GUID and name pairs.
 */
using MELDADEX.Central.Manager.Interfaces.Enums;
using MELDADEX.Central.Manager.Interfaces.Messages;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IItemsManager
    {
        Task<IEnumerable<ItemDynamicModel>> GetItemDynamicAsyncByItemID(ItemModel item);

        /// <summary>
        /// With no argument, ParentItemID is 0.
        /// </summary>
        Task<DataSet> GetItemViewsAsync(int ParentItemID = 0);

        /// <summary>
        /// Takes any number of id and type pairs in one call and reports the outcome as a single
        /// bool.
        /// </summary>
        Task<bool> DeleteItemsAsync(params IdAndType[] items);

        /// <summary>
        /// Takes the item, its extension, a quantity discount and dynamic field values keyed by
        /// name. It reports the result as a SaveItemStatus rather than a bool.
        /// </summary>
        Task<SaveItemStatus> TrySaveItemAsync(ItemModel item, ItemModelExt itemExt, QuantityDiscountModel quantityDiscount, IDictionary<string, ItemDynamicField> itemDynamicValues);

        Task<int> AddQuantityDiscountAndReturnIdAsync(QuantityDiscountModel quantityDiscount);

        /// <summary>
        /// A synchronous factory, unlike the asynchronous loads around it.
        /// </summary>
        ItemModel CreateNewItem();

        Task<ItemModel> GetItemByIdAsync(int itemId);

        Task<IEnumerable<ItemTypeAndCode>> GetMemberOfAsync(int itemId);

        /// <summary>
        /// The result is nullable, so callers must handle a missing date.
        /// </summary>
        Task<DateTime?> GetLastOrderedDateAsync(int itemId);

        Task<decimal> GetLastCostAsync(int itemId);

        Task<IEnumerable<IdAndName>> GetSchedulesAsync();

        Task<QuantityDiscountModel> GetQuantityDiscountAsync(ItemModel item);

        /// <summary>
        /// Accepts several discount types at once and returns an array of id and name pairs.
        /// </summary>
        Task<IdAndName[]> GetQuantityDiscountsByTypeAsync(params QuantityDiscountType[] types);

        Task<IEnumerable<AliasModel>> GetAliasesByItemIdAsync(int itemId);

        /// <summary>
        /// Returns an AliasModel, while the update and delete alias methods return only a Task.
        /// </summary>
        Task<AliasModel> InsertAliasAsync(AliasModel alias, bool isSync = true);

        Task UpdateAliasAsync(AliasModel alias, bool isSync = true);

        Task DeleteAliasAsync(AliasModel alias);

        Task DeleteKitComponentAsync(KitTabViewModel kit);

        /// <summary>
        /// Takes an alias ID and the alias text, and answers with a bool.
        /// </summary>
        Task<bool> HasOtherAliasOrItemLookupCodeAsync(int aliasId, string alias);

        Task AddSubstituteAsync(SubstituteModel substitute);

        Task DeleteSubstituteAsync(SubstituteModel substitute);

        Task<IEnumerable<SubstituteSummary>> GetSubstitutesAsync(int itemId);

        Task<SubstituteSummary> GetSubstitutesDetailsFromItemAsync(int itemId);

        Task<string> GetItemLookupCodeByIdAsync(int itemId);

        Task<IEnumerable<IdAndName>> GetItemMessagesAsync(int MessageID);

        Task<AliasModel> GetAliasByIdAsync(int aliasId);

        Task<IEnumerable<SerialViewModel>> GetSerailsListByItemId(int itemId);

        Task<IEnumerable<KitTabViewModel>> GetKitItemsByItemIdAsync(int itemId);

        Task InsertKitComponentItemAsync(KitModel kitComp);

        Task UpdateKitComponentItemAsync(KitModel kitComp);

        Task<IEnumerable<SupplierListViewModel>> GetSupplierList(int itemID);

        Task<IEnumerable<SupplierCostViewModel>> GetSupplierCostList(int itemID);

        Task InsertIntoSupplierList(SupplierItemModel slModel, bool isSync = true);

        Task UpdateSupplierListAsync(SupplierItemModel slEntry, bool isSync = true);

        /// <summary>
        /// Returns a bool, unlike the insert and update supplier list methods.
        /// </summary>
        Task<bool> DeleteSupplierList(SupplierItemModel slEntry, bool isSync = true);

        Task<POA_ItemModel> GetPOAItemDataAsync(int ItemID);

        Task InsertIntoSupplierCostList(SupplierCostModel slCost, bool isSync = true);

        Task UpdateSupplierCostListAsync(SupplierCostModel slCost, bool isSync = true);

        /// <summary>
        /// Takes the view model SupplierCostViewModel, while insert and update take
        /// SupplierCostModel.
        /// </summary>
        Task DeleteSupplierCostList(SupplierCostViewModel sCost, bool isSync = true);

        Task InsertIntoUOMAsync(POA_ItemModel uom);

        Task UpdateUOMAsync(POA_ItemModel uom);

        /// <summary>
        /// Checks by item ID only and answers with a bool.
        /// </summary>
        Task<bool> HasOtherPOAItemWithSameIDAsync(int ItemID);

        Task<double> GetInventory_OnOrderAsync(int itemID);

        Task<double> GetInventory_TransferOutAsync(int itemID);

        Task UpdateItemForSupplierID(ItemModel _item);

        /// <summary>
        /// Keyed by the item's sync GUID rather than its integer ID.
        /// </summary>
        Task<bool> ISItemAlreadySync(Guid ItemSyncID);

        /// <summary>
        /// Every argument is optional: the joins and the matrix flag default to false, and the
        /// lookup code and filter default to null.
        /// </summary>
        Task<DataSet> GetAllOrSingleItemViewsAsync(string itemLookupCode = null, bool isMatrixKind = false, bool includeAliasJoin = false,
            bool includeItemDynamicJoin = false, string basicFilter = null);

        Task<DataSet> GetItemsExtDescriptionAsync();

        /// <summary>
        /// A settable flag beside the per-call isSync arguments of the write methods.
        /// </summary>
        bool IsSync { get; set; }

        /// <summary>
        /// referencedEntities defaults to null, and any further arguments go in the params array.
        /// </summary>
        Task InsertItemJobAsync(ItemModel item, IDictionary<string, ItemDynamicField> itemDynamicValues, List<Tuple<Guid, string>> referencedEntities = null, params object[] parameters);

        Task UpdateItemJobAsync(ItemModel item, IDictionary<string, ItemDynamicField> itemDynamicValues, List<Tuple<Guid, string>> referencedEntities = null, params object[] parameters);

        /// <summary>
        /// Takes no arguments and returns no result.
        /// </summary>
        Task DeleteItemDynamicWithItemIDZeroAsync();

        Task<DataSet> SearchMatchingAliasesAsync(string searchText);

        Task<DataSet> GetAllItemByAliasAsync(string itemLookupCode = null, bool isMatrixKind = false, bool includeAliasJoin = false,
            bool includeItemDynamicJoin = false, string basicFilter = null, string searchText = null);

        /// <summary>
        /// The join defaults to false, and the filter and search text default to null.
        /// </summary>
        Task<DataSet> GetAllItemByReorderNumberAsync(bool includeAliasJoin = false, string basicFilter = null, string searchText = null);

        Task<DataSet> SearchMatchingAliasesFullItemAsync(string searchText);

        Task<DataSet> SearchMatchingSecondarySupplierReorderNumberAsync(string searchText);

        Task<DataSet> SearchMatchingReorderNumberFullItemAsync(string searchText);

        ItemModelExt CreateNewItemExt();

        Task<ItemModelExt> GetItemExtAsync(int iD);

        /// <summary>
        /// Returns a pair of strings in a Tuple.
        /// </summary>
        Task<Tuple<string, string>> GetNewAutoItemLookupCodeAsync();

        /// <summary>
        /// Fills the given extended object with the stored extended properties of the item.
        /// </summary>
        Task<ItemModelExt> LoadObjectWithExtendedProperties(ItemModelExt itemExt, string itemLookupCode);

        /// <summary>
        /// The languages, as rows the item screen's language grid shows.
        /// </summary>
        Task<DataSet> GettLanguageGridListAsync();
    }
}
