using System;
using System.Linq;
using System.Threading;
using System.Windows;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// The till's session security: cashier sign-in and sign-out, passwords and their policy
    /// (the store configuration), privileges, the cashier override and the idle time-out of the
    /// register's POS profile. Dialogs are asked for through the transaction's security events.
    /// </summary>
    public class SecurityModel : BaseModel, ISecurity
    {
        private Timer _idleTimer;

        public ICashier Cashier { get; set; }
        public bool PasswordEncrypted { get; set; }
        public bool IsShowing { get; set; }
        public bool IsPromptedForSelectCustomerAlready { get; set; }
        public ICashier CurrentCashier { get; set; }
        public ICashier PreviousCashier { get; set; }

        private static ITransaction Transaction
        {
            get { return ServiceProvider.Instance.GetService(typeof(ITransaction)) as ITransaction; }
        }

        private static IConfiguration Configuration
        {
            get { return Transaction?.Configuration; }
        }

        /// <summary>
        /// Null for an unknown cashier, true when the cashier has no password yet.
        /// </summary>
        public bool? Security_CheckUserWithEmptyPassword(string userName)
        {
            var cashier = Security_GetCashierByCashierNumber(userName);
            if (cashier == null)
            {
                return null;
            }
            return string.IsNullOrEmpty(cashier.Password);
        }

        /// <summary>
        /// True when the password must be reset, or has expired or expires within the reminder
        /// period.
        /// </summary>
        public bool Security_CheckIfPasswordRequiresChange(string userName)
        {
            var cashier = Security_GetCashierByCashierNumber(userName);
            if (cashier == null)
            {
                return false;
            }
            if (cashier.PasswordResetFlag)
            {
                return true;
            }
            return Configuration != null && Configuration.PasswordExpireCheck && cashier.PasswordChangedDate != null
                && Security_GetExpriedDays(cashier).Days <= Configuration.ReminderPeriod;
        }

        public bool Cashier_CreateNewPassword(string number, string newPassword, out string reason)
        {
            var cashier = Security_GetCashierByCashierNumber(number);
            if (cashier == null)
            {
                reason = SharedConstants.SECURITY_ACTION_USERNOTFOUND_MESSAGE;
                return false;
            }
            if (!Security_ValidateNewPassword(number, newPassword, out reason))
            {
                return false;
            }

            var stored = PasswordEncrypted ? Cryptographer.Encrypt(newPassword) : newPassword;
            if (!CashierFactory.Instance.UpdateCashierPassword(cashier.ID, stored))
            {
                reason = SharedConstants.SECURITY_ACTION_CANNOTUPDATEPASSWORD_MESSAGE;
                return false;
            }
            CashierFactory.Instance.UpdateCashierExtPasswordCashierExt(cashier.ID, stored);
            PasswordHistoryFactory.Instance.Insert(cashier.ID, Cryptographer.Encrypt(newPassword));
            Security_UpdateCashier_SetPasswordResetFlag(cashier, false);
            return true;
        }

        /// <summary>
        /// Writes the cashier's CashierExt row; false when the cashier already has one.
        /// </summary>
        public bool Cashier_CreateNewCashierExt(string number, string newPassword, out string reason)
        {
            reason = string.Empty;
            var cashier = Security_GetCashierByCashierNumber(number);
            if (cashier == null)
            {
                reason = SharedConstants.SECURITY_ACTION_CASHIERNOTEXISTINDATABASE_MESSAGE;
                return false;
            }
            if (CashierFactory.Instance.GetByNumberExt(cashier.ID.ToString()) != null)
            {
                return false;
            }
            cashier.Password = newPassword;
            if (!CashierFactory.Instance.Save(cashier))
            {
                reason = SharedConstants.SECURITY_ACTION_CANNOTUPDATECASHIER_MESSAGE;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The password policy of the store configuration: length, upper case, numeric and
        /// special characters when complexity is required, and no reuse of the kept history.
        /// </summary>
        public bool Security_ValidateNewPassword(string userName, string newPassword, out string reason)
        {
            reason = string.Empty;
            newPassword = newPassword ?? string.Empty;
            var configuration = Configuration;
            if (configuration != null)
            {
                if (newPassword.Length < configuration.PasswordLength)
                {
                    reason = string.Format(SharedConstants.SECURITY_ACTION_PASSWORDMINIMUMLENGTH_MESSAGE, configuration.PasswordLength);
                    return false;
                }
                if (configuration.ComplexityRequired)
                {
                    if (newPassword.Count(char.IsUpper) < configuration.NoOfUpperCase)
                    {
                        reason = SharedConstants.SECURITY_ACTION_PASSWORDMUSTHAVEUPPERCASE_MESSAGE;
                        return false;
                    }
                    if (newPassword.Count(char.IsDigit) < configuration.NoOfNumeric)
                    {
                        reason = SharedConstants.SECURITY_ACTION_PASSWORDMUSTHAVENUMERIC_MESSAGE;
                        return false;
                    }
                    if (newPassword.Count(c => !char.IsLetterOrDigit(c)) < configuration.NoOfSpecialChar)
                    {
                        reason = SharedConstants.SECURITY_ACTION_PASSWORDMUSTHAVESPECIALCHARACTER_MESSAGE;
                        return false;
                    }
                }
            }

            var cashier = Security_GetCashierByCashierNumber(userName);
            if (cashier != null && (StoredPasswordMatches(cashier, newPassword)
                || (configuration != null && configuration.KeepPasswordHistory > 0
                    && PasswordHistoryFactory.Instance.CheckPasswordHistoryByCashierIDAndPassword(cashier.ID, newPassword, configuration.KeepPasswordHistory))))
            {
                reason = SharedConstants.SECURITY_ACTION_PASSWORDMUSTDIFFERENTFROMPREVIOUSPASSWORD_MESSAGE;
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the password is the cashier's, false when the account is locked out, null for
        /// an unknown cashier or a wrong password. With isUpdateCashier the session's cashier is
        /// set to the one found either way.
        /// </summary>
        public bool? Security_ValidatePassword(string number, string password, bool isUpdateCashier)
        {
            var cashier = Security_GetCashierByCashierNumber(number);
            if (cashier == null)
            {
                Transaction?.OnSecurityEvent_InvalidLogin(number);
                return null;
            }
            if (isUpdateCashier)
            {
                Cashier = cashier;
            }
            if (Configuration != null && Configuration.AccountLockedCheck && cashier.Lockout
                && cashier.LastAttempt.AddMinutes(Configuration.LockOutPeriod) > DateTime.Now)
            {
                Transaction?.OnSecurityEvent_LockedAccount(cashier);
                return false;
            }
            if (!StoredPasswordMatches(cashier, password ?? string.Empty))
            {
                Transaction?.OnSecurityEvent_LoginFailed(cashier);
                return null;
            }
            return true;
        }

        public ICashier Security_GetCashierByCashierNumber(string number)
        {
            return string.IsNullOrWhiteSpace(number) ? null : CashierFactory.Instance.GetByNumber(number);
        }

        /// <summary>
        /// A cashier with the full-access store manager role, or with the Administrator or the
        /// asked privilege bit set, may act. The cashier signed in is asked when none is given.
        /// </summary>
        public bool Security_GetPermissionByUserPrivileges(UserPrivilegesEnum action, ICashier currentCashier = null)
        {
            var cashier = currentCashier ?? CurrentCashier ?? Cashier;
            if (cashier == null)
            {
                return false;
            }
            return (cashier.StoreManagerRolePrivileges ?? string.Empty).Trim() == CashierFactory.keyFullPrivileges
                || CashierHelper.IsOptionSet(cashier, UserPrivilegesEnum.Administrator)
                || CashierHelper.IsOptionSet(cashier, action);
        }

        public int Security_GetRegisterID()
        {
            return Configuration?.Register?.ID ?? 0;
        }

        /// <summary>
        /// A valid sign-in clears the failed attempts and the lockout; an invalid one counts an
        /// attempt and locks the account once the configured attempts are used up.
        /// </summary>
        public void Security_UpdateCashier(bool valid, ICashier cashier)
        {
            if (cashier == null)
            {
                return;
            }
            cashier.LastAttempt = DateTime.Now;
            if (valid)
            {
                cashier.FailedLoginCounter = 0;
                cashier.Lockout = false;
            }
            else
            {
                cashier.FailedLoginCounter++;
                cashier.Lockout = Configuration != null && Configuration.AccountLockedCheck && cashier.FailedLoginCounter >= Configuration.LockOutAttempts;
            }
            CashierFactory.Instance.Save(cashier);
        }

        public void Security_UpdateCashier_SetPasswordResetFlag(ICashier cashier, bool value)
        {
            if (cashier != null && CashierFactory.Instance.UpdateCashier_PasswordResetFlag(cashier.ID, value))
            {
                cashier.PasswordResetFlag = value;
            }
        }

        /// <summary>
        /// Restarts the idle time-out (minutes of the register's POS profile; none when 0) while a
        /// cashier is signed in.
        /// </summary>
        public void Security_ResetIdleTimeOut()
        {
            var minutes = Configuration?.Register?.POSProfile?.IdleLogOffTimeout ?? 0;
            if (minutes <= 0 || CurrentCashier == null)
            {
                return;
            }
            if (_idleTimer == null)
            {
                _idleTimer = new Timer(_ => OnIdleTimeOut());
            }
            _idleTimer.Change(TimeSpan.FromMinutes(minutes), Timeout.InfiniteTimeSpan);
        }

        public void Security_StopIdleTimer()
        {
            _idleTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void Security_InvokeLoginDialog(bool canClose = true)
        {
            Transaction?.OnSecurityEvent_InvokeLoginDialog(canClose);
        }

        public void Security_InvokeLicenseDialog(bool showSwitchMessage = true)
        {
            Transaction?.OnSecurityEvent_InvokeLicenseDialog(showSwitchMessage);
        }

        /// <summary>
        /// Keeps the cashier signed in, to return to when the override signs off.
        /// </summary>
        public void Security_CashierOverride_InvokeLoginDialog()
        {
            PreviousCashier = CurrentCashier;
            Transaction?.OnSecurityEvent_InvokeCashierOverrideLoginDialog();
        }

        /// <summary>
        /// Closes the till when forced or when the cashier may exit.
        /// </summary>
        public void Security_ShutDown(bool bForce = false, ICashier currentCashier = null)
        {
            if (!bForce && !Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.Exit, currentCashier))
            {
                return;
            }
            Security_StopIdleTimer();
            Transaction?.OnSecurityEvent_ShutDown();
            Application.Current?.Dispatcher.Invoke(() => Application.Current.Shutdown());
        }

        public bool Security_CheckIfExistsCashierExternalByCashierID(int id)
        {
            return CashierFactory.Instance.CheckIfExistsCashierExternalByCashierID(id);
        }

        /// <summary>
        /// Signs the cashier in: the cashier rings up the transaction and the idle time-out starts.
        /// </summary>
        public void Security_SetCashierForTransaction(ICashier cashier)
        {
            CurrentCashier = cashier;
            var transaction = Transaction;
            if (transaction != null)
            {
                transaction.Cashier = cashier;
            }
            else
            {
                Cashier = cashier;
            }
            Security_UpdateCashier(true, cashier);
            transaction?.OnSecurityEvent_LoginSuccess(cashier);
            Security_ResetIdleTimeOut();
        }

        public void Security_Logout()
        {
            var cashier = CurrentCashier;
            Security_StopIdleTimer();
            CurrentCashier = null;
            PreviousCashier = null;
            IsPromptedForSelectCustomerAlready = false;
            var transaction = Transaction;
            if (transaction != null)
            {
                transaction.Cashier = null;
            }
            else
            {
                Cashier = null;
            }
            transaction?.OnSecurityEvent_LogoutSuccess(cashier);
        }

        /// <summary>
        /// Hands the transaction back to the cashier signed in before the override.
        /// </summary>
        public void Security_CashierOverride_LogOff()
        {
            var overrideCashier = Transaction?.Cashier;
            if (PreviousCashier != null && Transaction != null)
            {
                Transaction.Cashier = PreviousCashier;
                CurrentCashier = PreviousCashier;
            }
            PreviousCashier = null;
            Transaction?.OnSecurityEvent_CashierOverride_LogoutSuccess(overrideCashier);
        }

        /// <summary>
        /// The time left until the password expires (negative once it has).
        /// </summary>
        public TimeSpan Security_GetExpriedDays(ICashier cashier)
        {
            if (cashier?.PasswordChangedDate == null || Configuration == null)
            {
                return TimeSpan.MaxValue;
            }
            return cashier.PasswordChangedDate.Value.AddDays(Configuration.PasswordWillExpire) - DateTime.Now;
        }

        public bool Security_CheckAllowedToAccessTheLoyaltyProgramByCashierID(int id)
        {
            return CashierFactory.Instance.CheckAllowedToAccessTheLoyaltyProgramByCashierID(id);
        }

        private bool StoredPasswordMatches(ICashier cashier, string password)
        {
            var stored = cashier.Password ?? string.Empty;
            if (PasswordEncrypted && stored.Length > 0)
            {
                try
                {
                    stored = Cryptographer.Decrypt(stored);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return stored == password;
        }

        /// <summary>
        /// The idle cashier is signed out and the sign-in dialog asked for.
        /// </summary>
        private void OnIdleTimeOut()
        {
            Action logOff = () =>
            {
                Security_Logout();
                Security_InvokeLoginDialog(false);
            };
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(logOff);
            }
            else
            {
                logOff();
            }
        }
    }
}
