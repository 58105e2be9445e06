namespace MELDADEX.APP.Core.Shared.Models
{
    /// <summary>
    /// The mail server the legacy modules send through.
    /// </summary>
    public class SMTPConfig
    {
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string EmailFrom { get; set; }
        public string EmailSubject { get; set; }
        public bool RequireSecureConnection { get; set; }
        public int SmtpAuth { get; set; }
    }
}
