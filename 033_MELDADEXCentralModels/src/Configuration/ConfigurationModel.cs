/*
 * Holds one store's configuration row. It is chiefly password and lockout policy: length and
 * character-class counts, password history, lockout attempts and period, and expiry and reminder
 * periods, alongside the next automatic account number. It inherits from
 * ConfigurationSynchronizableModel rather than SynchronizableModel, and every int reads 0 until
 * set.
 */
using System;
namespace MELDADEX.Central.Models.Configuration
{
    /// <summary>
    /// The store configuration record (the Configuration table).
    /// </summary>
    public class ConfigurationModel : ConfigurationSynchronizableModel
    {
        public DateTime LastUpdated { get; set; }
        public int NextAutoAccountNumber { get; set; }
        public bool ComplexityRequired { get; set; }
        public int KeepPasswordHistory { get; set; }
        public int NoOfNumeric { get; set; }
        public int NoOfSpecialChar { get; set; }
        public int NoOfUpperCase { get; set; }
        public int PasswordLength { get; set; }
        public int StoreID { get; set; }
        public bool AccountLockedCheck { get; set; }
        public int LockOutAttempts { get; set; }
        public int LockOutPeriod { get; set; }
        public bool PasswordExpireCheck { get; set; }
        public int PasswordWillExpire { get; set; }
        public int ReminderPeriod { get; set; }
    }
}
