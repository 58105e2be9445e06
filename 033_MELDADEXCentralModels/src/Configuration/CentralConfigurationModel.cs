/*
 * Carries central configuration values as plain get/set properties: a headquarters option integer,
 * the headquarters address, auto-numbering settings and password and account lockout rules. No
 * validation or defaults run here, so every range and unit is up to the code that fills or reads
 * it.
 */
namespace MELDADEX.Central.Models.Configuration
{
    public class CentralConfigurationModel
    {
        #region Options
        public int HQOptions { get; set; }
        #endregion

        #region Billing and Shipping Address
        public string HQName { get; set; }
        public string HQAddress1 { get; set; }
        public string HQCity { get; set; }
        public string HQCountry { get; set; }
        public string HQState { get; set; }
        public string HQZip { get; set; }
        #endregion

        #region General

        public bool useAutonumberConfig { get; set; }
        public string NumberFormat { get; set; }
        /// <summary>
        /// NextNumber is kept as text while its step is an int, so advancing it needs parsing by
        /// the caller.
        /// </summary>
        public string NextNumber { get; set; }
        public int IncrementNextNumberBy { get; set; }
        #endregion

        #region User Qualification
        public bool PasswordExpireCheck { get; set; }
        public int PasswordWillExpire { get; set; }
        public int ReminderPeriod { get; set; }
        public int KeepPasswordHistory { get; set; }
        public bool AccountLockedCheck { get; set; }
        public int LockOutAttempts { get; set; }
        public int LockOutPeriod { get; set; }
        public bool ComplexityRequired { get; set; }
        public int PasswordLength { get; set; }
        public int NoOfUpperCase { get; set; }
        public int NoOfNumeric { get; set; }
        public int NoOfSpecialChar { get; set; }
        #endregion
    }
}
