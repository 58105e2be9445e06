/*
 * JSON shapes on SynchronizableModel: Commanresponse carries a Data string and a Date string, and
 * StoreResetError maps a reply's status and message fields.
 */
using Newtonsoft.Json;
using MELDADEX.Central.Models;
namespace MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense
{
    public class StoreResetError : SynchronizableModel
    {
        [JsonProperty(PropertyName = "status")]
        public int status { get; set; }
        [JsonProperty(PropertyName = "message")]
        public string message { get; set; }

    }
    public class Commanresponse : SynchronizableModel
    {
        public string Data { get; set; }
        public string Date { get; set; }
    }
}
