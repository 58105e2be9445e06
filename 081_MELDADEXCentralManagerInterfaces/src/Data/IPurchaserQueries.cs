/*
 * Reads purchaser models as a list, by numeric id or by purchaser code, each through an awaitable
 * Task.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IPurchaserQueries
    {
        Task<IEnumerable<PurchaserModel>> GetPurchasersAsync();
        Task<PurchaserModel> GetPurchaserByIdAsync(int id);
        Task<PurchaserModel> GetPurchaserByCode(string purchaserCode);
    }
}
