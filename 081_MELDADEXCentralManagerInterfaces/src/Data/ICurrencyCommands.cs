/*
 * Declares CurrencyModel writes inside a caller-supplied transaction context. Insert returns a
 * model and delete needs only the integer id.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICurrencyCommands
    {
        Task<CurrencyModel> InsertCurrencyAsync(IMeldadexTransactionContext context, CurrencyModel Currency);
        Task UpdateCurrencyAsync(IMeldadexTransactionContext context, CurrencyModel Currency);
        Task DeleteCurrencyAsync(IMeldadexTransactionContext context, int CurrencyId);
    }
}
