/*
 * Unit-of-measure reads by id or in full, plus a check whether a code is used by a unit other than
 * UOMId.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.UOM
{
    public interface IUOMQueries
    {
        Task<POA_UOMModel> GetUOMByIDAsync(int ID);
        Task<IEnumerable<POA_UOMModel>> GetUnitOfMeasures();
        Task<bool> HasOtherUOMWithCodeAsync(int UOMId, string code);
    }
}
