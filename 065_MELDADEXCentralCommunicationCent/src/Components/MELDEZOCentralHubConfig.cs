/*
 * Hub configuration typed to MELDEZOCentralSetting for its additional settings; opt-in
 * serialization writes only members marked for JSON.
 */
using Newtonsoft.Json;
using MELDADEX.Communication.Flash.Components.Services.Configurations;

namespace MELDADEX.Central.Communication.Central.Components
{
    [JsonObject(MemberSerialization.OptIn)]
    public class MELDEZOCentralHubConfig : MELDADEXFlashHubConfig<MELDEZOCentralSetting>
    {
    }
}
