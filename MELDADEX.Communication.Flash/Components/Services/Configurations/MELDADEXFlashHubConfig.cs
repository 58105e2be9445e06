using System.Collections.Generic;
using MELDADEX.Communication.Core.Models;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components.Services.Configurations
{
    [JsonObject(MemberSerialization.OptIn)]
    public class MELDADEXFlashHubConfig : MELDADEXFlashServiceConfig
    {
        /// <summary>
        /// The hub's own destination; set when the config is validated, not read from the file.
        /// </summary>
        public Destination Destination { get; set; }

        [JsonProperty]
        public List<MELDADEXFlashGatewayConfig> InputGateways { get; set; } = new List<MELDADEXFlashGatewayConfig>();

        [JsonProperty]
        public List<MELDADEXFlashGatewayConfig> OutputGateways { get; set; } = new List<MELDADEXFlashGatewayConfig>();

        [JsonProperty]
        public MELDADEXFlashRuntimeConfig RuntimeConfig { get; set; }

        /// <summary>
        /// The vaults the hub keeps, one for each destination it sends jobs to; set when the
        /// config is validated.
        /// </summary>
        public List<MELDADEXFlashVaultConfig> Vaults { get; set; } = new List<MELDADEXFlashVaultConfig>();
    }
}
