/*
 * Holds the JSON emails value as a single string, not a list.
 */
using Newtonsoft.Json;

namespace CYVANO.MultiLicensingManager.Models.Item
{
    public class OTPSendMailsModel
    {
        [JsonProperty(PropertyName = "emails")]
        public string Emails { get; set; }
    }
}
