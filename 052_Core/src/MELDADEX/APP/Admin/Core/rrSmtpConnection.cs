using System.Net;

namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// The mail server a message is sent through, how to log on to it, and the address the test
    /// mail goes to.
    /// </summary>
    public class rrSmtpConnection
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public bool RequireSecureConnection { get; set; }

        public SmtpAuthenticationMethod Authentication { get; set; }

        public NetworkCredential Credential { get; set; }

        public string EMail { get; set; }
    }
}
