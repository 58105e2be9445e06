using System.Net;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The mail server settings that purchase orders are e-mailed through. UserName is the sender's
    /// address; Credential holds the login that Custom authentication signs in with.
    /// </summary>
    public class SmptConnectionSettingsModel
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public SmtpAuthentication Authentication { get; set; }

        public NetworkCredential Credential { get; set; }

        public bool RequireSecureConnection { get; set; }
    }
}
