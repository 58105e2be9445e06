using System;

namespace MELDADEX.Communication.Flash.Models
{
    /// <summary>
    /// The last handshake seen from another hub.
    /// </summary>
    public class MELDADEXFlashHubStatus
    {
        public string Version { get; set; }

        public DateTime LastHandshake { get; set; }
    }
}
