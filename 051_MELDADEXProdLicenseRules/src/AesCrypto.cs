using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// The licence server's reply envelope ({"Data": ..., "Date": ...}): Data is the reply, AES
    /// encrypted and Base64 encoded, its first 16 bytes the IV, under a key made from the reply's
    /// Date (SHA-256 of the date as yyyyMMddHHmmss). Only the decryption that the callers use.
    /// </summary>
    public static class AesCrypto
    {
        public static string Decrypt(string data, DateTime date)
        {
            byte[] bytes = Convert.FromBase64String(data);
            using (var sha = SHA256.Create())
            using (var aes = Aes.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)));
                var iv = new byte[16];
                Array.Copy(bytes, iv, 16);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 16, bytes.Length - 16));
            }
        }
    }
}
