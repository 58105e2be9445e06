// Stand-in for the softlock12.Key COM key object (machine-bound licence keys), which 051's
// LicenseManagement creates late-bound by its ProgID and asks whether a key is registered. Like any
// licence service stand-in it always refuses: whatever codes and key are set, no key is registered.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace softlock12
{
    [ComVisible(true)]
    [ProgId("softlock12.Key")]
    public class Key
    {
        public string SecretCode { get; set; }

        public string SoftwareCode { get; set; }

        public string LiberationKey { get; set; }

        /// <summary>
        /// Read late-bound as the property "Registered" with the expiry date, version and options.
        /// </summary>
        [IndexerName("Registered")]
        public bool this[DateTime expiry, byte version, byte options]
        {
            get { return false; }
        }
    }
}
