/*
 * Bundles what the host hands an extension at initialization: the database connection string, the
 * logger, the flash context, the hub proxy and the extension's own settings.
 */
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Communication.Flash.Arguments
{
    public class MELDADEXFlashExtensionInitArgument
    {
        public string ConnectionString { get; set; }

        public IRMHLogger Logger { get; set; }

        public IRMHFlashContext FlashContext { get; set; }

        public IRMHFlashHubProxy HubProxy { get; set; }

        public MELDADEXFlashExtensionConfiguration ExtensionConfig { get; set; }
    }
}
