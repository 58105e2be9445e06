/*
 * Generic HQ user queries plus a call that returns every HQUserModel.
 */
using MELDADEX.Central.Models.Security;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Sercurity
{
    public interface IHQUserQueries : IQueries<HQUserModel>
    {
        Task<IEnumerable<HQUserModel>> GetAllAsync();
    }
}
