/*
 * Reads store groups and their store lists, checks whether another group uses a code, and for a
 * store id returns the ids of stores in the same group.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IStoreGroupQueries
    {
        Task<IEnumerable<StoreGroupModel>> GetStoreGroupsAsync();
        Task<StoreGroupModel> GetStoreGroupByIdAsync(int storeGroupId);
        Task<IEnumerable<StoreAndStoreGroupListModel>> GetStoreAndStoreGroupListAsync();
        Task<bool> HasOtherStoreGroupWithCodeAsync(int storeGroupId, string code);
        Task<IEnumerable<int>> GetStoresSameGroupWithStoreIdAsync(int storeId);
    }
}
