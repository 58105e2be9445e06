/*
 * Derives license keys from a secret and a product name, and checks a key by deriving it again and
 * comparing. It also reads or deletes the license rows stored in the application database through
 * DbHelper and the configured connection string. Any failure ends in an empty string, false, or
 * nothing, and no exception is thrown.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public class LicenseHelper
    {
        public static string GenerateLicenseKey(string hashKey, string productName)
        {
            try
            {
                if (hashKey != null && productName != null)
                {
                    // The HMAC-SHA1 over the UTF-8 product name, keyed with hashKey, gives 20
                    // bytes. BitConverter prints these as 40 uppercase hex digits, which makes the
                    // key deterministic for the same inputs.
                    HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(hashKey));
                    string licenseKey = BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(productName))).Replace("-", "");
                    // Hex characters 1 to 20 are cut into four groups of five. For example, hex
                    // "0123456789ABCDEF01234..." becomes "12345-6789A-BCDEF-01234".
                    return string.Format("{0}-{1}-{2}-{3}", licenseKey.Substring(1, 5), licenseKey.Substring(6, 5), licenseKey.Substring(11, 5), licenseKey.Substring(16, 5));

                }
                // A null hashKey or productName yields an empty string instead of an exception.
                return "";
            }
            catch
            {

                return "";
            }
        }

        public static bool ValidateLicenseKey(string hashKey, string licenseKey, string productName)
        {
            try
            {
                // The comparison is exact and case-sensitive, so a key typed in lowercase or
                // without hyphens does not match.
                return GenerateLicenseKey(hashKey, productName).Equals(licenseKey);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///  Get local license key from database
        /// </summary>
        /// <returns></returns>
        public static string GetLocalLicenseKey()
        {
            // Each SELECT runs only if its table exists as a user table, so a database that has
            // only one of the two tables does not raise an error for the other.
            string sql = @"IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_APPKEY]')
                                    and OBJECTPROPERTY(id, N'IsUserTable') = 1)
SELECT CODE FROM RR_AppKey WHERE id=30426
IF EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SUBSCRIPTION]')
                                    and OBJECTPROPERTY(id, N'IsUserTable') = 1)
SELECT CODE FROM MELDADEX_SUBSCRIPTION WHERE id=30426";
            try
            {
                return DbHelper.ExecuteScalar(RHSettingsBase.ConnectionString, sql);
            }
            catch (Exception)
            {
                // Any database error is reported as an empty key.
                return string.Empty;
            }
        }

        /// <summary>
        /// When switch to LS , DSService will be removed, DSService table on ISVs DB will be removed too.
        /// Hereby we have to remove license on LS DB
        /// </summary>
        public static void DeactivateLicenseWhenSwitchToLS()
        {
            int productId = 30426;
            // Three guarded deletes remove the product's rows from each license table that exists.
            // productId is a fixed integer, so the interpolated SQL text is always the same.
            string sql = $@"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RR_AppKey]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) 
                                                                        Delete from RR_AppKey where ID = {productId};if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SubscriptionTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MELDADEX_SubscriptionTerminal where AppId = {productId};if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SUBSCRIPTION]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) Delete from MELDADEX_SUBSCRIPTION where Product_ID = {productId};";
            try
            {
                // Errors are swallowed, so callers cannot tell whether the deletion happened.
                DbHelper.ExecuteNonQuery(RHSettingsBase.ConnectionString, sql);
            }
            catch (Exception)
            {

            }
        }
    }
}
