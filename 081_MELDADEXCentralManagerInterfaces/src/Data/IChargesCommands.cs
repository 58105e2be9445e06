/*
 * Declares writes for ChargesModel records, all inside a caller-supplied transaction context. Only
 * insert returns a model to the caller.
 */
using MELDADEX.Central.Models.Item;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IChargesCommands
    {
        /// <summary>
        /// Delete needs only the integer id, not a full model.
        /// </summary>
        Task DeleteChargesAsync(IMeldadexTransactionContext context, int chargesId);
        Task UpdateChargesAsync(IMeldadexTransactionContext context, ChargesModel charges);
        Task<ChargesModel> InsertChargesAsync(IMeldadexTransactionContext context, ChargesModel charges);
    }
}
