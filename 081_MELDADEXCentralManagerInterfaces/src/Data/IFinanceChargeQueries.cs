/*
 * Declares AR_FinanceChargeModel reads with no transaction context: all, one by ID, and a bool
 * check on an id and code.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IFinanceChargeQueries
    {
        Task<IEnumerable<AR_FinanceChargeModel>> GetFinanceChargeAsync();
        Task<AR_FinanceChargeModel> GetFinanceChargeByIDAsync(int ID);
        Task<bool> HasOtherFinanceChargeWithCodeAsync(int Id, string code);
    }
}
