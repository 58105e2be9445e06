using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components.Services.Configurations
{
    /// <summary>
    /// A hub config with the settings of the program that runs the hub.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class MELDADEXFlashHubConfig<TSetting> : MELDADEXFlashHubConfig
        where TSetting : IRMHFlashAdditionalSetting
    {
        [JsonProperty]
        public TSetting AdditionalSettings { get; set; }
    }
}
