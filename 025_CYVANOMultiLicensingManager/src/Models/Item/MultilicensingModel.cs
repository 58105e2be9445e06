/*
 * JSON shapes for multi-license data, all but VerifyOTP deriving from SynchronizableModel.
 * MultiLicenseMainModel holds one product's seat counts plus lists of Tokens and GroupTokens.
 * MultiLicenseModel carries lists with a status and message. Tokens and GroupTokens hold per-token
 * and per-group detail, and their date getters parse the stored text on each read and return it as
 * dd-MMM-yyyy. Setters store raw text, so a value is only checked when it is read.
 */
using MELDADEX.Central.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CYVANO.MultiLicensingManager.Models.Item
{
    public class MultiLicenseMainModel : SynchronizableModel
    {
        /// <summary>
        /// The key here is a string, while Tokens and GroupTokens take product_number as an int.
        /// </summary>
        [Key]
        [JsonProperty(PropertyName = "product_number")]
        public string ProductNumber { get; set; }

        [JsonProperty(PropertyName = "product_name")]
        public string Productname { get; set; }

        [JsonProperty(PropertyName = "customer_name")]
        public string Customername { get; set; }

        [JsonProperty(PropertyName = "customer_number")]
        public string Customernumber { get; set; }

        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// Non-nullable, so a missing created_at or expiry key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty(PropertyName = "expiry")]
        public DateTime Expiry { get; set; }

        /// <summary>
        /// No code here derives available_seats from the other three counts; each is stored as
        /// received.
        /// </summary>
        [JsonProperty(PropertyName = "original_seats")]
        public int Originalseats { get; set; }

        [JsonProperty(PropertyName = "redeemed_seats")]
        public int Redeemedseats { get; set; }

        [JsonProperty(PropertyName = "deactivated_seats")]
        public int Deactivatedseats { get; set; }

        [JsonProperty(PropertyName = "available_seats")]
        public int Availableseats { get; set; }
        /// <summary>
        /// Items, Tokens and GroupTokens have no JsonProperty, so Json.NET uses these C# names as
        /// keys.
        /// </summary>
        public IEnumerable<MultiLicenseModel> Items { get; set; }

        public List<Tokens> Tokens { get; set; }

        public List<GroupTokens> GroupTokens { get; set; }
    }


    public class MultiLicenseModel: SynchronizableModel
    {
        public List<string> ResetTokens { get; set; }

        public List<Tokens> Tokens { get; set; }

        public List<GroupTokens> GroupTokens { get; set; }

        /// <summary>
        /// The lower-case status and message give the same JSON shape as MultiLicenseItemError.
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int status { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string message { get; set; }

    }

    public class MultiLicenseItemModel : SynchronizableModel
    {
        public int ID { get; set; }

        public string Code { get; set; }
    }

    /// <summary>
    /// Only the status and message pair, without the token lists of MultiLicenseModel.
    /// </summary>
    public class MultiLicenseItemError : SynchronizableModel
    {
        [JsonProperty(PropertyName = "status")]
        public int status { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string message { get; set; }
    }


    public class Tokens: SynchronizableModel
    {
        [JsonProperty(PropertyName = "product_name")]
        public string Productname { get; set; }

        [JsonProperty(PropertyName = "license_type")]
        public string Licensetype { get; set; }

        [JsonProperty(PropertyName = "product_number")]
        public int ProductNumber { get; set; }

        [JsonProperty(PropertyName = "customer_name")]
        public string Customername { get; set; }

        [JsonProperty(PropertyName = "customer_number")]
        public string Customernumber { get; set; }

        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// Holds the raw text; it reads "Lifetime" until a value is set.
        /// </summary>
        private string _Expiry = "Lifetime";

        [JsonProperty(PropertyName = "expiry")]
        public string Expiry {
            get
            {
                // Convert.ToDateTime parses the stored text with the current culture, and
                // dd-MMM-yyyy gives a two-digit day, that culture's abbreviated month name and a
                // four-digit year. A null stored value is replaced by "Lifetime" in the field, and
                // that text is returned.
                if (_Expiry != null)
                    return Convert.ToDateTime(_Expiry).ToString("dd-MMM-yyyy");
                else
                    return _Expiry = "Lifetime";
            }
            set
            {
                // Nothing is parsed here, so text that is not a date raises its FormatException on
                // the next read of Expiry, not on assignment.
                _Expiry = value;
            }
        }


        /// <summary>
        /// Same rule as Expiry, except that null or empty yields an empty string.
        /// </summary>
        private string _EP_Expiry = "";

        [JsonProperty(PropertyName = "ep_expiry")]
        public string EP_Expiry
        {
            get
            {
                // A non-empty value is parsed and reformatted the same way as Expiry.
                if (!string.IsNullOrEmpty(_EP_Expiry))
                    return Convert.ToDateTime(_EP_Expiry).ToString("dd-MMM-yyyy");
                else
                    return _EP_Expiry = "";
            }
            set
            {
                _EP_Expiry = value;
            }
        }

        /// <summary>
        /// Kept as raw text; unlike the expiry fields it is never reformatted.
        /// </summary>
        [JsonProperty(PropertyName = "ep_current")]
        public string EP_Current { get; set; }

        /// <summary>
        /// The JsonProperty sits on the private field, so Json.NET reads and writes created_at
        /// straight into _CreatedAt and skips the formatting getter. The public CreatedAt property
        /// is also serialized, under its own name, with the formatted value.
        /// </summary>
        [JsonProperty(PropertyName = "created_at")]
        private string _CreatedAt = "";
        public string CreatedAt
        {
            get
            {
                // Same empty-string rule as EP_Expiry: null or empty is stored back as "" and
                // returned unparsed.
                if (!string.IsNullOrEmpty(_CreatedAt))
                    return Convert.ToDateTime(_CreatedAt).ToString("dd-MMM-yyyy");
                else
                    return _CreatedAt = "";
            }
            set 
            {
                _CreatedAt = value;
            }
        }

        [JsonProperty(PropertyName = "available_seats")]
        public int Availableseats { get; set; }

        [JsonProperty(PropertyName = "redeemed_seats")]
        public int Redeemedseats { get; set; }

        [JsonProperty(PropertyName = "original_seats")]
        public int Originalseats { get; set; }

        [JsonProperty(PropertyName = "deactivated_seats")]
        public int Deactivatedseats { get; set; }

        private bool _Basepack;

        /// <summary>
        /// An explicit backing field with no logic, so this behaves like an auto-property, as do
        /// Storetype and Producttype.
        /// </summary>
        [JsonProperty(PropertyName = "is_base_pack")]
        public bool Basepack {
            get
            {
                return _Basepack;
            }
            set
            {
                _Basepack = value;
            }
        }

        private string _store_type;

        [JsonProperty(PropertyName = "store_type")]
        public string Storetype
        {
            get
            {
                return _store_type;
            }
            set
            {
                _store_type = value;
            }
        }

        private string _product_type;

        [JsonProperty(PropertyName = "product_type")]
        public string Producttype
        {
            get
            {
                return _product_type;
            }
            set
            {
                _product_type = value;
            }
        }
    }

    /// <summary>
    /// Same date getters and seat counts as Tokens, but it has no token or created_at member.
    /// </summary>
    public class GroupTokens: SynchronizableModel
    {
        [JsonProperty(PropertyName = "product_name")]
        public string Productname { get; set; }

        [JsonProperty(PropertyName = "license_type")]
        public string Licensetype { get; set; }

        [JsonProperty(PropertyName = "product_number")]
        public int ProductNumber { get; set; }

        [JsonProperty(PropertyName = "customer_name")]
        public string Customername { get; set; }

        [JsonProperty(PropertyName = "customer_number")]
        public string Customernumber { get; set; }

        private string _Expiry = "Lifetime";

        [JsonProperty(PropertyName = "expiry")]
        public string Expiry
        {
            get
            {
                // Same parsing as Tokens.Expiry, with null reset to "Lifetime".
                if (_Expiry != null)
                    return Convert.ToDateTime(_Expiry).ToString("dd-MMM-yyyy");
                else
                    return _Expiry = "Lifetime";
            }
            set
            {
                _Expiry = value;
            }
        }

        private string _EP_Expiry = "";

        [JsonProperty(PropertyName = "ep_expiry")]
        public string EP_Expiry
        {
            get
            {
                if (!string.IsNullOrEmpty(_EP_Expiry))
                    return Convert.ToDateTime(_EP_Expiry).ToString("dd-MMM-yyyy");
                else
                    return _EP_Expiry = "";
            }
            set
            {
                _EP_Expiry = value;
            }
        }

        [JsonProperty(PropertyName = "ep_current")]
        public string EP_Current { get; set; }

        [JsonProperty(PropertyName = "available_seats")]
        public int Availableseats { get; set; }

        [JsonProperty(PropertyName = "original_seats")]
        public int Originalseats { get; set; }

        [JsonProperty(PropertyName = "redeemed_seats")]
        public int Redeemedseats { get; set; }

        [JsonProperty(PropertyName = "deactivated_seats")]
        public int Deactivatedseats { get; set; }

        private bool _Basepack;

        [JsonProperty(PropertyName = "is_base_pack")]
        public bool Basepack
        {
            get
            {
                return _Basepack;
            }
            set
            {
                _Basepack = value;
            }
        }

        private string _store_type;

        [JsonProperty(PropertyName = "store_type")]
        public string Storetype
        {
            get
            {
                return _store_type;
            }
            set
            {
                _store_type = value;
            }
        }

        private string _product_type;

        [JsonProperty(PropertyName = "product_type")]
        public string Producttype
        {
            get
            {
                return _product_type;
            }
            set
            {
                _product_type = value;
            }
        }

    }
    /// <summary>
    /// Not a SynchronizableModel, and status is a string here, unlike the int status in the other
    /// models.
    /// </summary>
    public class VerifyOTP
    {

        [JsonProperty(PropertyName = "status")]
        public string status { get; set; }

    }

}
