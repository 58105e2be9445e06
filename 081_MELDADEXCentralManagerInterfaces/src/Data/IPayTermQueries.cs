/*
 * Adds two code-string lookups for pay term models to the generic IQueries reads.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IPayTermQueries : IQueries<PayTermModel>
    {
        Task<PayTermModel> GetModelByCodeAsync(string code);
        Task<PayTermModel> GetPayTermByCode(string code);
    }
}
