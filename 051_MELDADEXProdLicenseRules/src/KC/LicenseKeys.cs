using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MELDADEX.ProdLicense.Rules;

namespace KC
{
    /// <summary>
    /// The account key and store key that a licence request carries, and the check of the licence
    /// key the licence server answers with. The check is a stand-in that refuses every key; only
    /// the licence server makes keys, and nothing here builds one.
    /// </summary>
    internal static class LicenseKeys
    {
        private const int FailReasonInvalidLicense = 4;

        /// <summary>
        /// The account key of a database, or null when it has no key table record.
        /// </summary>
        public static string BuildKeyFromRequest(KeyRecord record)
        {
            if (record == null)
                return null;
            return Format(Hash(string.Join("|", record.DatabaseName, record.CreatedTicks, record.PrimaryKeyTicks, record.VersionDefaultTicks)));
        }

        /// <summary>
        /// The store key: the store's name and address, so that a key follows its store.
        /// </summary>
        public static string BuildStoreKey(DatStore store, byte variant)
        {
            if (store == null)
                return null;
            return Format(Hash(string.Join("|", variant, store.Name, store.Street, store.Address, store.Zip, store.City, store.State, store.Country)));
        }

        /// <summary>
        /// Stand-in for the licence vendor's key check, which no package serves and which is not
        /// rebuilt here: it accepts no key, so every licence stays unregistered.
        /// </summary>
        public static bool TryValidateLicense(string key, DatProduct product, string seed, out byte version, out byte options, out byte sites, out DateTime? expireDate, ref int failReason)
        {
            version = 0;
            options = 0;
            sites = 0;
            expireDate = null;
            failReason = FailReasonInvalidLicense;
            return false;
        }

        private static byte[] Hash(string text)
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        /// <summary>
        /// The first 15 bytes as five dash-separated groups of six hex digits.
        /// </summary>
        private static string Format(byte[] hash)
        {
            var hex = string.Concat(hash.Take(15).Select(b => b.ToString("X2")));
            return string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 6, 6)));
        }
    }
}
