using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// What every part of a hub (hub, gateways, services) is given by the controller that makes it.
    /// </summary>
    public abstract class MELDADEXFlashServiceComponent
    {
        public IRMHLogger Logger { get; set; }

        public IRMHFlashContext FlashContext { get; set; }

        public MELDADEXFlashHubConfig Config { get; set; }

        public Destination CurrentDestination => Config.Destination;
    }
}
