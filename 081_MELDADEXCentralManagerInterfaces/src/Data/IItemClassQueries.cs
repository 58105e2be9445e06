/*
 * Declares item class reads, including matrix attribute display order, class components, item
 * lookup codes and per-store item dynamics. Some methods take an IMeldadexTransactionContext so
 * they can read inside the caller's transaction, while the others take none.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IItemClassQueries
    {
        Task<IEnumerable<ItemClassModel>> GetItemsClassUnionICWItemClass();
        Task<ItemClassModel> GetItemsClassByIDAsync(int ItemClassID);
        /// <summary>
        /// Has no transaction context and returns MatrixAttributeDisplayOrderView objects, while
        /// the next method takes one and returns MatrixAttributeDisplayOrderModel objects for the
        /// same ItemClassID and DimID.
        /// </summary>
        Task<IEnumerable<MatrixAttributeDisplayOrderView>> GetMatrixAttributeDisplayOrderByDimIDAsync(int ItemClassID, int DimID);
        Task<IEnumerable<MatrixAttributeDisplayOrderModel>> GetListMatrixAttributeDisplayOrderByDimIDAsync(IMeldadexTransactionContext context, int ItemClassID, int DimID);
        /// <summary>
        /// Returns a single MatrixAttributeDisplayOrderModel for the pair, not a bool.
        /// </summary>
        Task<MatrixAttributeDisplayOrderModel> CheckMatrixAttributeDIsplayorderHasSameAttributeAsync(IMeldadexTransactionContext context, int ItemClassID, int DimID);
        Task<IEnumerable<ItemClassComponenView>> GetItemClassComponentrByDimIDAsync(IMeldadexTransactionContext context, int ItemClassID);
        /// <summary>
        /// Takes the lookup code and an ID together and returns a bool.
        /// </summary>
        Task<bool> HasOtherItemWithSameCodeAsync(string LookupCode, int ID);
        /// <summary>
        /// Does the same check inside a transaction context, and IsClass defaults to false when
        /// omitted.
        /// </summary>
        Task<bool> HasOtherItemWithSameCodeWithTransAsync(IMeldadexTransactionContext context, string LookupCode, int ID, bool IsClass = false);
        /// <summary>
        /// Returns a System.Guid for a lookup code.
        /// </summary>
        Task<System.Guid> GetItem_GUIDAsync(IMeldadexTransactionContext context, string LookupCode);
        /// <summary>
        /// Despite the Has prefix, the result is a System.Guid for the ItemClassID and ItemID pair.
        /// </summary>
        Task<System.Guid> HasOtherItemClassComponentWithSameCodeAsync(IMeldadexTransactionContext context, int ItemClassID, int ItemID);
        /// <summary>
        /// Returns the component's integer ID for the same ItemClassID and ItemID pair.
        /// </summary>
        Task<int> GetItemClassComponent_IDAsync(IMeldadexTransactionContext context, int ItemClassID, int ItemID);
        /// <summary>
        /// Looks up item dynamics by item and store, and IsCopy defaults to false.
        /// </summary>
        Task<ItemDynamicModel> GetItemsDynamicbyIDAsync(IMeldadexTransactionContext context, int ItemID, int StoreID, bool IsCopy = false);
        Task<ItemModel> GetItemsByIDAsync(IMeldadexTransactionContext context, int ItemID);
    }
}
