/*
 * Generic reads for SynchronizableModel types: the whole set, or one model by integer id.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IQueries<T> where T : SynchronizableModel
    {
        Task<IEnumerable<T>> GetModelsAsync();
        Task<T> GetModelByIdAsync(int iD);
    }
}
