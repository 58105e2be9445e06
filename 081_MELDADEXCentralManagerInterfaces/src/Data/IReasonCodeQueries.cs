/*
 * Reads reason codes and checks whether another reason code uses a given code; one id lookup takes
 * a transaction context so it runs inside that transaction.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IReasonCodeQueries
    {
        Task<IEnumerable<ReasonCodeModel>> GetReasonCodesAsync();
        Task<ReasonCodeModel> GetReasonCodeByIdAsync(int reasonCodeId);
        Task<bool> HasOtherReasonCodeWithCodeAsync(int reasonCodeId, string code);
        Task<ReasonCodeModel> GetReasonCodeByIdAsync(IMeldadexTransactionContext context, int reasonCodeId);
    }
}
