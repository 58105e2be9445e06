/*
 * Role writes within a transaction: assigning a role id to a user id, saving a changed role, and
 * refreshing privileges from a UserRoleModel.
 */
using MELDADEX.Central.Models.Security;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Sercurity
{
    public interface ICentralUserRolesCommand : ICommands<UserRoleModel>
    {
      Task UpdateUserRole(IMeldadexTransactionContext context, int userID, int roleID);
      Task OnUpdateAsync(IMeldadexTransactionContext context, UserRoleModel currentRole);
      Task RefreshUserPrivilegesAsync(IMeldadexTransactionContext context, UserRoleModel userRoleModel);
    }
}
