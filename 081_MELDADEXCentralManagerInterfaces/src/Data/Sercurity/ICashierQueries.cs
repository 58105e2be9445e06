/*
 * Generic cashier queries plus GetByIdsAsync, which takes a single int id, and a call returning
 * all cashiers.
 */
using MELDADEX.Central.Models.Security;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Sercurity
{
    public interface ICashierQueries : IQueries<CashierModel>
    {
        Task<CashierModel> GetByIdsAsync(int id);

        Task<IEnumerable<CashierModel>> GetAllAsync();
    }
}
