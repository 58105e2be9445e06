/*
 * Role reads, mostly scoped by a PrivilegesType: roles as models or as id-and-name pairs, one
 * user's role, and whether a given user id has an admin role.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Security;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Sercurity
{
    public interface ICentralUserRolesQueries : IQueries<UserRoleModel>
    {
        Task<IEnumerable<UserRoleModel>> GetUserRoleByUserAsync(PrivilegesType PType);

        Task<IdAndName[]> GetUserRolesAsync(PrivilegesType privilegesType);

        Task<bool> ExistsAdminRoleAsync(int userID);

        Task<UserRoleModel> GetUserRoleByUserIdAsync(int userID, PrivilegesType PT);
    }
}
