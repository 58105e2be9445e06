using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MELDADEX.ProdLicense.Rules;

namespace KC
{
    /// <summary>
    /// The account key and store key that a licence request carries, and the check of the licence
    /// key the licence server answers with. A licence key is 16 bytes written as 32 hex digits
    /// (dashes ignored): version, options, seats, the expiry as days after 1 January 2000 (two
    /// bytes, 0 for none), then the first 11 bytes of an HMAC-SHA256 of those five bytes, keyed
    /// with the product number, the product's secret code and the seed (account key + store key).
    /// Only the licence server makes keys; nothing here builds one.
    /// </summary>
    internal static class LicenseKeys
    {
        private const int FailReasonExpired = 2;
        private const int FailReasonInvalidVersion = 3;
        private const int FailReasonInvalidLicense = 4;
        private static readonly DateTime ExpiryBase = new DateTime(2000, 1, 1);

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

        public static bool TryValidateLicense(string key, DatProduct product, string seed, out byte version, out byte options, out byte sites, out DateTime? expireDate, ref int failReason)
        {
            version = 0;
            options = 0;
            sites = 0;
            expireDate = null;

            var bytes = ParseHex(key);
            if (bytes == null || bytes.Length != 16)
            {
                failReason = FailReasonInvalidLicense;
                return false;
            }

            byte[] mac;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(product.Number + "|" + product.SecretCode + "|" + seed)))
                mac = hmac.ComputeHash(bytes, 0, 5);
            int diff = 0;
            for (int i = 0; i < 11; i++)
                diff |= mac[i] ^ bytes[5 + i];
            if (diff != 0)
            {
                failReason = FailReasonInvalidLicense;
                return false;
            }

            int days = bytes[3] << 8 | bytes[4];
            DateTime? expiry = days == 0 ? (DateTime?)null : ExpiryBase.AddDays(days);
            if (expiry.HasValue && expiry.Value < DateTime.Today)
            {
                failReason = FailReasonExpired;
                return false;
            }
            if (bytes[0] < product.Version)
            {
                failReason = FailReasonInvalidVersion;
                return false;
            }

            version = bytes[0];
            options = bytes[1];
            sites = bytes[2];
            expireDate = expiry;
            failReason = 0;
            return true;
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

        private static byte[] ParseHex(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;
            var hex = key.Replace("-", string.Empty).Trim();
            if (hex.Length % 2 != 0 || !hex.All(Uri.IsHexDigit))
                return null;
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }
    }
}
