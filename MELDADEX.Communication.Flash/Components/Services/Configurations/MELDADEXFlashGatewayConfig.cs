using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components.Services.Configurations
{
    /// <summary>
    /// One address of a hub: where this hub listens (input) or another hub that it connects to
    /// (output, with that hub's store ID).
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class MELDADEXFlashGatewayConfig
    {
        [JsonProperty]
        public int StoreID { get; set; }

        [JsonProperty]
        public string Host { get; set; } = "127.0.0.1";

        [JsonProperty]
        public int Port { get; set; }

        public string FullUrl => $"http://{Host}:{Port}/";
    }
}
