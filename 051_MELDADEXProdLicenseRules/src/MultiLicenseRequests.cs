using System;
using System.Collections.Generic;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// A store as the licence server's store reset request and reply carry it.
    /// </summary>
    public class Stores
    {
        public string store_id { get; set; }
        public string store_name { get; set; }
        public string store_phone { get; set; }
        public string store_postal_code { get; set; }
        public string store_state { get; set; }
        public string store_key { get; set; }
        public string store_email { get; set; }
        public string store_country { get; set; }
        public string store_city { get; set; }
        public string store_address { get; set; }
        public string account_key { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    /// <summary>
    /// The stores chosen for a reset.
    /// </summary>
    public class SelectedStore
    {
        public List<Stores> Stores { get; set; }
    }

    /// <summary>
    /// The store's details and keys, with every licence key the database holds, that the licensing
    /// manager sends to have the keys made again (Global.GenerateKey).
    /// </summary>
    public class UpdateStoreDetails : StoreDetails
    {
        public string[] license_keys { get; set; }
    }

    /// <summary>
    /// The server's answer to UpdateStoreDetails: one item a licence key of the database.
    /// </summary>
    public class LicenseResponseAllKey
    {
        public StatusCode status { get; set; }
        public string message { get; set; }
        public string product_number { get; set; }
        public string product_name { get; set; }
        public string product_version { get; set; }
        public string product_type { get; set; }
        public string store_type { get; set; }
        public string license_type { get; set; }
        public string license_key { get; set; }
        public string old_license_key { get; set; }
        public DateTime? expiry_date { get; set; }
        public List<LicenseResponseAllKey> Items { get; set; }
    }

    /// <summary>
    /// Releases the seats of one licence key (Global.DeactivateLicenseBySeats).
    /// </summary>
    public class DeactivateLicenseDetailsBySeats
    {
        public string storekey { get; set; }
        public string dbkey { get; set; }
        public string licensekey { get; set; }
    }

    /// <summary>
    /// Who signed in last (the data.xml beside the licensing manager).
    /// </summary>
    public class LoginDetails
    {
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string OTP { get; set; }
    }
}
