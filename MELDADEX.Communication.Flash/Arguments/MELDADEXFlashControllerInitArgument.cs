using System;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Communication.Flash.Arguments
{
    public class MELDADEXFlashControllerInitArgument
    {
        public string ConfigFile { get; set; }

        public Guid ServiceId { get; set; }

        public MELDADEXFlashServiceType ServiceType { get; set; }

        public IRMHLogger Logger { get; set; }

        public string LogFolder { get; set; }

        public string VaultFolder { get; set; }

        public string SslCertFolder { get; set; }
    }
}
