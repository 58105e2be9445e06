/*
 * Declares read-only store lookups: the IDs of active stores and the full store list.
 */
using MELDADEX.Central.Models;
using CYVANO.MultiLicensingManager.Models;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces.Store
{
    public interface IStoreQueries
    {
        Task<IEnumerable<int>> GetActiveStoreIdsAsync();
        Task<IEnumerable<StoreModel>> GetStoreList();
    }
}
