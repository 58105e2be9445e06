using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    /// <summary>
    /// Every write takes an IMeldadexTransactionContext, so the caller decides which transaction it
    /// runs in.
    /// </summary>
    public interface IPurchaserCommands
    {
        Task DeletePurchaserAsync(IMeldadexTransactionContext context, int PurchasersId);
        Task UpdatePurchaserAsync(IMeldadexTransactionContext context, PurchaserModel Purchasers);
        Task<PurchaserModel> InsertPurchaserAsync(IMeldadexTransactionContext context, PurchaserModel Purchasers);
    }
}
