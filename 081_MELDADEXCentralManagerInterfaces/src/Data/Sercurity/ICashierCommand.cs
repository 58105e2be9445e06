/*
 * Generic cashier commands extended with an insert that returns a CashierModel and an update, both
 * run in a caller's transaction.
 */
using MELDADEX.Central.Models.Security;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Sercurity
{
    public interface ICashierCommand : ICommands<CashierModel>
    {
        Task<CashierModel> InsertAsync(IMeldadexTransactionContext context, CashierModel model);

        Task UpdateAsync(IMeldadexTransactionContext context, CashierModel model);
    }
}
