using System;
using System.Linq;
using MELDADEX.Framework.Structural.Models;

namespace MELDADEX.Framework.Factories
{
    /// <summary>
    /// Applies a password policy: whether a new password meets it, and whether a password is due
    /// to be changed.
    /// </summary>
    public static class PasswordPolicesFactory
    {
        /// <summary>
        /// True when the password meets the policy; else false, with the reason in message. The
        /// history check runs last, and only when the rest is met.
        /// </summary>
        public static bool Validate(string password, Configuration_PasswordPolicy policy, ref string message, Func<bool> usedBefore)
        {
            password = password ?? string.Empty;
            if (password.Length < policy.PasswordLength)
            {
                message = string.Format("The password must have at least {0} characters.", policy.PasswordLength);
                return false;
            }
            if (policy.ComplexityRequired)
            {
                if (password.Count(char.IsUpper) < policy.NoOfUpperCase)
                {
                    message = string.Format("The password must have at least {0} capital letters.", policy.NoOfUpperCase);
                    return false;
                }
                if (password.Count(char.IsDigit) < policy.NoOfNumeric)
                {
                    message = string.Format("The password must have at least {0} digits.", policy.NoOfNumeric);
                    return false;
                }
                if (password.Count(c => !char.IsLetterOrDigit(c)) < policy.NoOfSpecialChar)
                {
                    message = string.Format("The password must have at least {0} special characters.", policy.NoOfSpecialChar);
                    return false;
                }
            }
            if (usedBefore != null && usedBefore())
            {
                message = string.Format("The password must differ from the last {0} passwords.", policy.KeepPasswordHistory);
                return false;
            }
            return true;
        }

        /// <summary>
        /// True from the start of the reminder period before the password expires: with expiry
        /// after 30 days and a reminder period of 5, from day 25 after the last change.
        /// </summary>
        public static bool CheckIfPasswordRequiresChange(Configuration_PasswordPolicy policy, DateTime lastChanged)
        {
            if (!policy.PasswordExpireCheck || policy.PasswordWillExpire <= 0) return false;
            DateTime remind = lastChanged.AddDays(policy.PasswordWillExpire - policy.ReminderPeriod);
            return DateTime.Now >= remind;
        }
    }
}
