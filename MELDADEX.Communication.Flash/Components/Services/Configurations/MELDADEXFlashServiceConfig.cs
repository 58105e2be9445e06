using System;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components.Services.Configurations
{
    /// <summary>
    /// What every service of the config file has: its ID (the one on the command line), name and
    /// main database.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class MELDADEXFlashServiceConfig
    {
        [JsonProperty]
        public Guid ServiceId { get; set; }

        [JsonProperty]
        public string ServiceName { get; set; }

        [JsonProperty]
        public string MainDatabaseConnectionString { get; set; }
    }
}
