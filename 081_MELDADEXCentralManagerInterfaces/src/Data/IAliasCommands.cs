/*
 * Declares writes for AliasModel records. Each takes an IMeldadexTransactionContext that the
 * caller supplies, so the caller opens, commits or rolls back the work.
 */
using MELDADEX.Central.Models.Item;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IAliasCommands
    {
        /// <summary>
        /// isSync defaults to true when omitted, here and on update; delete has no such flag.
        /// </summary>
        Task<AliasModel> InsertAliasAsync(IMeldadexTransactionContext context, AliasModel alias, bool isSync = true);
        Task UpdateAliasAsync(IMeldadexTransactionContext context, AliasModel alias, bool isSync = true);
        Task DeleteAliasAsync(IMeldadexTransactionContext context, AliasModel alias);
    }
}
