/*
 * Store license records exchanged as JSON. Each AllStoreLicenseModel maps snake_case keys onto its
 * properties and can hold a nested list of the same type through Items. AllStoreLicenseItemModel
 * carries only an ID and a code.
 */
using MELDADEX.Central.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CYVANO.MultiLicensingManager.Models.Item
{
    public class AllStoreLicenseModel : SynchronizableModel
    {
        [Key]
        [JsonProperty(PropertyName = "product_number")]
        public int ProductNumber { get; set; }

        [JsonProperty(PropertyName = "product_name")]
        public string Productname { get; set; }

        [JsonProperty(PropertyName = "product_version")]
        public string Productversion { get; set; }

        [JsonProperty(PropertyName = "license_key")]
        public string Licensekey { get; set; }

        /// <summary>
        /// Nullable, unlike the string ExpiryDate, so a missing or null created_date stays null.
        /// </summary>
        [JsonProperty(PropertyName = "created_date")]
        public DateTime? CreatedDate { get; set; }


        [JsonProperty(PropertyName = "expiry_date")]
        public string ExpiryDate { get; set; }


        [JsonProperty(PropertyName = "license_type")]
        public string Licensetype { get; set; }        
        /// <summary>
        /// Has no JsonProperty, so Json.NET reads and writes it under the name Items.
        /// </summary>
        public IEnumerable<AllStoreLicenseModel> Items { get; set; }
    }

    public class AllStoreLicenseItemModel : SynchronizableModel
    {
        public int ID { get; set; }

        public string Code { get; set; }
    }
}
