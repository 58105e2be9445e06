namespace MELDADEX.Framework.Structural.Models
{
    /// <summary>
    /// The password policy of the store's or head office's users: the length and the number of
    /// capitals, digits and special characters a password needs when complexity is required, how
    /// many earlier passwords may not come back, and after how many days a password expires and
    /// how many days before that the user is asked to change it.
    /// </summary>
    public class Configuration_PasswordPolicy
    {
        public bool ComplexityRequired { get; set; }

        public int PasswordLength { get; set; }

        public int NoOfUpperCase { get; set; }

        public int NoOfNumeric { get; set; }

        public int NoOfSpecialChar { get; set; }

        public int KeepPasswordHistory { get; set; }

        public bool PasswordExpireCheck { get; set; }

        public int PasswordWillExpire { get; set; }

        public int ReminderPeriod { get; set; }
    }
}
