using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components.Services.Configurations
{
    [JsonObject(MemberSerialization.OptIn)]
    public class MELDADEXFlashRuntimeConfig
    {
        [JsonProperty]
        public int BoProcessorBatchSize { get; set; } = 100;

        /// <summary>
        /// Seconds between two handshakes with each output hub.
        /// </summary>
        [JsonProperty]
        public int HandshakeInterval { get; set; } = 60;
    }
}
