/*
 * Deletes by integer id, updates and inserts StoreModel records within the caller's transaction
 * context; insert returns a StoreModel.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IStoreCommands
    {
        Task DeleteStoreAsync(IMeldadexTransactionContext context, int supplierId);
        Task UpdateStoreAsync(IMeldadexTransactionContext context, StoreModel supplier);
        Task<StoreModel> InsertStoreAsync(IMeldadexTransactionContext context, StoreModel supplier);
    }
}
