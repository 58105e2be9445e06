/*
 * Carries what the flash context needs at initialization: the hub configuration, the logger and
 * the vault manager.
 */
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Communication.Flash.Arguments
{
    public class MELDADEXFlashContextInitArgument
    {
        public MELDADEXFlashHubConfig Config { get; set; }

        /// <summary>
        /// Another name for Config; both names read and write one value.
        /// </summary>
        public MELDADEXFlashHubConfig HubConfig { get => Config; set => Config = value; }

        public IRMHLogger Logger { get; set; }

        public IRMHFlashVaultManager VaultManager { get; set; }
    }
}
