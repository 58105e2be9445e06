/*
 * Inserts and updates tender types within a caller's transaction; denominations are written as a
 * batch for one tender ID, together with a set of store ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ITenderTypeCommand
    {
        Task<TenderModel> InsertTenderTypeAsync(IMeldadexTransactionContext context, TenderModel tenderType);
        Task UpdateTenderTypeAsync(IMeldadexTransactionContext context, TenderModel tenderType);
        Task UpdateTenderDenominationAsync(IMeldadexTransactionContext context, IEnumerable<TenderDenominationsModel> denominations, int ID, IEnumerable<int> stores);
    }
}
