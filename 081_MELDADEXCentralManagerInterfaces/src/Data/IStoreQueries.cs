/*
 * Reads stores themselves and per-store item values, such as quantities, taxes, prices, sale
 * prices and costs, keyed by item id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IStoreQueries
    {
        Task<IEnumerable<int>> GetActiveStoreIdsAsync();
        /// <summary>
        /// Takes an _IsCopy flag alongside the item id; GetStoreCostAsync takes the same pair.
        /// </summary>
        Task<IEnumerable<StoreQuantity>> GetStoreQuantitiesAsync(int itemID, bool _IsCopy);
        Task<IEnumerable<StoreTax>> GetStoreTaxesAsync(int itemID);
        /// <summary>
        /// Keyed by an item class id rather than an item id.
        /// </summary>
        Task<IEnumerable<StoreTax>> GetStoreTaxesForMatrixAsync(int itemClassID);
        Task<IEnumerable<IdAndName>> GetAllItemTaxesAsync();
        Task<IEnumerable<StorePrices>> GetStorePricesAsync(int itemID);
        Task<IEnumerable<StoreSalePrices>> GetStoreSalePricesAsync(int itemID);
        Task<IEnumerable<StoreCost>> GetStoreCostAsync(int itemID, bool _IsCopy);
        Task<IEnumerable<IdAndName>> GetActiveStoresAsync();
        Task<IEnumerable<StoreModel>> GetFullActiveStoresAsync();
        Task<IEnumerable<StoreModel>> GetAllStoresAsync();
        /// <summary>
        /// Two single-store lookups exist, by id and by auto id; both take an int, so passing the
        /// wrong kind of id still compiles.
        /// </summary>
        Task<StoreModel> GetStoreByIdAsync(int storeId);
        Task<StoreModel> GetStoreByAutoIdAsync(int storeId);
        Task<IEnumerable<StoreModel>> GetStoreList();
        Task<StoreGroupModel> CheckStoreInStoreGroup(int StoreID);
        Task<IEnumerable<string>> GetStoreRegionList();
    }
}
