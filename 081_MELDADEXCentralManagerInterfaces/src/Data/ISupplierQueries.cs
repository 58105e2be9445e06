/*
 * Reads suppliers singly, in bulk or by code, and relates suppliers to stores.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISupplierQueries
    {
        Task<IEnumerable<SupplierModel>> GetSuppliersAsync();
        Task<IEnumerable<SupplierModel>> GetActiveSuppliersAsync();
        Task<SupplierModel> GetSupplierByIdAsync(int supplierId);
        Task<bool> HasOtherSupplierWithSupplierNameAsync(int supplierId, string supplierName);

        /// <summary>
        /// Takes an array of supplier ids, for example from a list's ToArray(), and returns their
        /// models in one call.
        /// </summary>
        Task<IEnumerable<SupplierModel>> GetSupplierByIdsAsync(int[] toArray);
        /// <summary>
        /// Takes several supplier ids and one store id, and returns a list of ints.
        /// </summary>
        Task<IEnumerable<int>> GetSupplierStoreAvailability(int[] supplierIDs, int storeId);
        Task<SupplierModel> GetSupplierByCodeAsync(string code);
        /// <summary>
        /// Looks up stores by a sync Guid rather than by an integer id.
        /// </summary>
        Task<IEnumerable<int>> GetSupplierStores(Guid SyncGuid);
    }
}
