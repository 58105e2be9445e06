/*
 * Plain data classes for a licensing exchange: customer registration, login credentials, token
 * replies and license deactivation requests and results. They carry only auto-properties with no
 * logic. The lower-case, underscore names match JSON keys one to one when serialized by property
 * name.
 */
using System.Management;
using System.Security;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// Registration payload that mixes company and contact fields with credentials, the database
    /// and store keys, and token values.
    /// </summary>
    public class CustomerDetails
    {
        public string name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string country { get; set; }
        public string postal_code { get; set; }
        public string phone { get; set; }
        public string database_key { get; set; }
        public string store_key { get; set; }
        public string email { get; set; }
        public string customer_first_name { get; set; }
        public string customer_last_name { get; set; }
        public string password { get; set; }
        public string confirmation_password { get; set; }
        public string customer_email { get; set; }
        public string company_name { get; set; }
        public string registration_id { get; set; }
        /// <summary>
        /// product_number is the only non-string member, so a missing value reads as 0 rather than
        /// null.
        /// </summary>
        public int product_number { get; set; }
        public string secret_key { get; set; }
        public string token { get; set; }
    }

    public class Token
    {
        public string token { get; set; }
    }

    public class ValidCustomer
    {
        public string email { get; set; }
        public string password { get; set; }
    }

    public class TokenResponse
    {
        public string token { get; set; }
        public string status { get; set; }
        public string location { get; set; }
        public string product_expiry { get; set; }
        /// <summary>
        /// As a byte, product_options holds only values 0 through 255.
        /// </summary>
        public byte product_options { get; set; }
    }

    public class DeactivateLicenseDetails
    {
        public string storekey { get; set; }
        public string dbkey { get; set; }
        /// <summary>
        /// licensekeys is an array that may be null or empty, so callers should handle both.
        /// </summary>
        public string[] licensekeys { get; set; }
    }

    public class DeactivateReturn
    {
        /// <summary>
        /// status uses the StatusCode type here, unlike the string status in TokenResponse.
        /// </summary>
        public StatusCode status { get; set; }
        public string message { get; set; }
    }
}
