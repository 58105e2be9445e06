/*
 * Updates an HQ user's password and failed logon count within a caller-supplied transaction; the
 * lockout-period reset takes no user model.
 */
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.Security;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IUserLoginCommand
    {
        Task UpdateWithNewPassword(IMeldadexTransactionContext context, HQUserModel centralUserPass);
        Task UpdateFailedLogonAttempts(IMeldadexTransactionContext context, HQUserModel hqUser);
        Task UpdateFailedLogonAttemptsAfterLockOutPeriod(IMeldadexTransactionContext context);
    }
}
