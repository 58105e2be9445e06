/*
 * Writes login changes to HQUser: a new password, the failed-logon count, and a bulk reset of that
 * count after the lockout period. Each method runs on the caller's connection and transaction, so
 * the caller commits or rolls back.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Security;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class UserLoginCommand : IUserLoginCommand
    {
        /// <summary>
        /// Password and UserName come from the model's properties, and the statement clears the
        /// reset flag and stamps the change date.
        /// </summary>
        private const string UpdateNewPassword = @"UPDATE HQUser SET Password=@Password, PasswordResetFlag=0, PasswordChangedDate=getdate() WHERE (UserName = @UserName)";
        private const string UpdateNewFailedLogonAttempts = @"UPDATE HQUser SET FailedLogonAttempts=@FailedLogonAttempts, LastUpdated=getdate() WHERE (UserName = @UserName)";
        /// <summary>
        /// LockOutPeriod is in minutes but compared in seconds, so a value of 15 resets anyone last
        /// updated over 900 seconds ago. UpdateFailedLogonAttempts sets the LastUpdated value this
        /// check measures from.
        /// </summary>
        private const string UpdateFailedLogonAttemptsAfterLockOutPeriodSql = @"
            UPDATE HQUser SET FailedLogOnAttempts = 0 
            WHERE DATEDIFF(s,LastUpdated,getdate()) > (select TOP 1 LockOutPeriod * 60 FROM HQConfiguration)";

        async Task IUserLoginCommand.UpdateWithNewPassword(IMeldadexTransactionContext context, HQUserModel centralUserPass)
        {
            await context.Connection.ExecuteAsync(UpdateNewPassword, centralUserPass,context.Transaction);
        }

        public async Task UpdateFailedLogonAttempts(IMeldadexTransactionContext context, HQUserModel hqUser)
        {
           await context.Connection.ExecuteAsync(UpdateNewFailedLogonAttempts, hqUser, context.Transaction);
        }

        public async Task UpdateFailedLogonAttemptsAfterLockOutPeriod(IMeldadexTransactionContext context)
        {
            await context.Connection.ExecuteAsync(UpdateFailedLogonAttemptsAfterLockOutPeriodSql, null, context.Transaction);
        }
    }
}
