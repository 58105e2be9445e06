/*
 * Declares CurrencyModel reads without a transaction context: the full list, a single currency by
 * integer id, or one by description string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICurrencyQueries
    {
        Task<IEnumerable<CurrencyModel>> GetCurrenciesAsync();
        Task<CurrencyModel> GetCurrencyByIdAsync(int contextId);
        Task<CurrencyModel> GetByDescriptionAsync(string currencyDescription);
    }
}
