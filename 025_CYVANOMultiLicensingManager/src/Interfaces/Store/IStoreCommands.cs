/*
 * Declares store writes, each run inside a transaction context the caller supplies and owns.
 */
using MELDADEX.Central.Models;
using CYVANO.MultiLicensingManager.Models;

using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces.Store
{
    public interface IStoreCommands
    {
        Task DeleteStoreAsync(IMeldadexTransactionContext context, int supplierId);
        Task UpdateStoreAsync(IMeldadexTransactionContext context, StoreModel supplier);
        /// <summary>
        /// Returns a StoreModel, the record as stored, not the one passed in.
        /// </summary>
        Task<StoreModel> InsertStoreAsync(IMeldadexTransactionContext context, StoreModel supplier);
    }
}
