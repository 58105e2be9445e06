/*
 * Declares a generic write contract for any type derived from SynchronizableModel, with insert,
 * update and delete inside a caller-supplied transaction context.
 */
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICommands<T> where T : SynchronizableModel
    {
        Task<T> InsertModelAsync(IMeldadexTransactionContext context, T iemMessage);
        Task UpdateModelAsync(IMeldadexTransactionContext context, T iemMessage);
        Task DeleteModelAsync(IMeldadexTransactionContext context, int id);

        /// <summary>
        /// The V2 methods have the same signatures as the three above, so an implementer must
        /// supply both sets.
        /// </summary>
        Task<T> InsertModelAsyncV2(IMeldadexTransactionContext context, T iemMessage);
        Task UpdateModelAsyncV2(IMeldadexTransactionContext context, T iemMessage);
        Task DeleteModelAsyncV2(IMeldadexTransactionContext context, int id);
    }
}
