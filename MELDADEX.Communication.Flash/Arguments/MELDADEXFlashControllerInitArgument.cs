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

        /// <summary>
        /// Whether the controller runs the service; the programs beside it (assistant, setup
        /// wizard) only read and write its config and database, and may start with a config that
        /// is not yet complete.
        /// </summary>
        public bool IsServerSide { get; set; } = true;
    }
}
