using System.Net;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Process-wide settings a service applies before it opens any connection.
    /// </summary>
    public static class ServiceHelper
    {
        /// <summary>
        /// Lets outgoing HTTPS calls use TLS 1.2 and stops the client from waiting for
        /// "100 Continue" before it sends a request body.
        /// </summary>
        public static void ServicePointManager_Init()
        {
#pragma warning disable SYSLIB0014
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = false;
#pragma warning restore SYSLIB0014
        }
    }
}
