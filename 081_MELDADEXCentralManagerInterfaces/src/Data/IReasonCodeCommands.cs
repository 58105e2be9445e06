/*
 * Deletes, updates and inserts reason codes within a caller-supplied transaction context; insert
 * hands back a ReasonCodeModel, while delete needs only the id.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IReasonCodeCommands
    {
        Task DeleteReasonCodeAsync(IMeldadexTransactionContext context, int reasonCodeId);
        Task UpdateReasonCodeAsync(IMeldadexTransactionContext context, ReasonCodeModel reasonCode);
        Task<ReasonCodeModel> InsertReasonCodeAsync(IMeldadexTransactionContext context, ReasonCodeModel reasonCode);
    }
}
