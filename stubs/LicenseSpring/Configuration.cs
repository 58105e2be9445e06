// Stand-in for the LicenseSpring licence-server client library: the client's configuration and the
// machine details it reports (host name, local address, hardware ID).
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace LicenseSpring
{
    public class ExtendedOptions
    {
        public string HardwareID { get; set; }

        public string LicenseFilePath { get; set; }
    }

    public class Configuration
    {
        public Configuration(string apiKey, string sharedKey, string productCode, ExtendedOptions extendedOptions = null)
        {
            ApiKey = apiKey;
            SharedKey = sharedKey;
            ProductCode = productCode;
            ExtendedOptions = extendedOptions ?? new ExtendedOptions();
        }

        public string ApiKey { get; }

        public string SharedKey { get; }

        public string ProductCode { get; }

        public ExtendedOptions ExtendedOptions { get; }

        public string Hostname => Dns.GetHostName();

        public string LocalIp
        {
            get
            {
                var address = Dns.GetHostAddresses(Dns.GetHostName())
                    .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
                return (address ?? IPAddress.Loopback).ToString();
            }
        }

        /// <summary>
        /// The hardware ID set in the extended options, else one derived from this machine's name.
        /// </summary>
        public string HardwareID
        {
            get
            {
                if (!string.IsNullOrEmpty(ExtendedOptions.HardwareID))
                    return ExtendedOptions.HardwareID;
                using (var sha = SHA256.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.OSVersion.Platform));
                    return BitConverter.ToString(hash).Replace("-", string.Empty);
                }
            }
        }
    }
}
