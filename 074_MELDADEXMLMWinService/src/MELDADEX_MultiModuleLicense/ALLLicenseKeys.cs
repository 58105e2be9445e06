/*
 * Plain data classes with public auto-properties and no behaviour, holding license keys, store and
 * register details, and status results. Store and Register each contain a list of their own type,
 * so one instance can carry a collection of further records of that kind.
 */
using System.Collections.Generic;

namespace MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense
{
    internal class LicenseKeyParam
    {
        public string license_key { get; set; }
        public LicenseKeyParam() { }
    }
    public class Store
    {
        public string account_key { get; set; }
        public string store_key { get; set; }
        public int product_number { get; set; }
        public string product_name { get; set; }
        public string license_key { get; set; }
        /// <summary>
        /// Nothing here creates this list, so it stays null until a caller assigns it.
        /// </summary>
        public List<Store> store { get; set; }
    }
    public class Register
    {
        public string register_number { get; set; }
        public string description { get; set; }
        public string processor_type { get; set; }
        /// <summary>
        /// Held as a string here, while Store.product_number is an int.
        /// </summary>
        public string product_number { get; set; }
        public string merchant_id { get; set; }
        public bool terminal_in_use { get; set; }
        public int transaction_total_count { get; set; }
        public string store_key { get; set; }
        public string account_key { get; set; }
        public string license_key { get; set; }
        public int license_type { get; set; }
        /// <summary>
        /// Kept as a string; nothing here parses or checks the date format.
        /// </summary>
        public string expiry { get; set; }
        /// <summary>
        /// Null until assigned, like Store.store.
        /// </summary>
        public List<Register> register { get; set; }
        public string meldadex_version { get; set; }
    }
    public class ALLLicenseKeys
    {
        public string license_key { get; set; }
        public string expiry { get; set; }
        public string product_number { get; set; }
        public int license_type { get; set; }
    }
    public class EPResult
    {
        public int status { get; set; }
        public string message { get; set; }
        public string ErrorMessage { get; set; }
    }
    public class VerifyAvailablityResult
    {
        public string token { get; set; }
        public int status { get; set; }
        public string message { get; set; }
        public string ErrorMessage { get; set; }
        public bool automated_order { get; set; }
    }
}
