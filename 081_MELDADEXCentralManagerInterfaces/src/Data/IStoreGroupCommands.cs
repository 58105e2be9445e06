/*
 * Writes store groups and their store membership list within a caller-supplied transaction
 * context.
 */
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IStoreGroupCommands
    {
        Task DeleteStoreGroupAsync(IMeldadexTransactionContext context, int StoreGroupId);
        Task UpdateStoreGroupAsync(IMeldadexTransactionContext context, StoreGroupModel storeGroup);
        Task<StoreGroupModel> InsertStoreGroupAsync(IMeldadexTransactionContext context, StoreGroupModel storeGroup);
        Task<StoreGroupModel> InsertStoreGroupListAsync(IMeldadexTransactionContext context, StoreGroupModel storeGroup);
        /// <summary>
        /// Membership rows are addressed by the pair of store group id and store id, both for
        /// removal and for assignment.
        /// </summary>
        Task DeleteStoreGroupListAsync(IMeldadexTransactionContext context, int StoreGroupId, int StoreID);
        Task AssignStoreGroupListAsync(IMeldadexTransactionContext context, int StoreGroupId, int StoreID);
    }
}
