/*
 * Provides three separate ways to protect strings: machine-bound Windows DPAPI protection with
 * fixed entropy, reversible Rijndael encryption keyed from the class's own Guid attribute, and
 * salted SHA-256 hashing with comparison. Encrypt and Decrypt pass a 16-character key to
 * SymmetricCryptographer, which puts the IV in front of each ciphertext and reads it back when
 * decrypting. Hashes are stored as the salt followed by the digest, so CompareHash can take the
 * salt from the stored value and rehash the candidate with it. CryptographyUtility holds the
 * byte-joining, random, clearing and stream-transform helpers these share.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using MELDADEX.Central.Manager.Interfaces;

namespace MELDADEX.Central.Manager.Services
{
    /// <summary>
    /// This Guid is the source of DataKey, so changing it leaves every value made by Encrypt
    /// unreadable, and Decrypt then returns String.Empty.
    /// </summary>
    [Guid("B1B2AA2E-DDEF-4dd1-87AA-3A3660C76EC9")]
    public sealed class CryptographyManager : ICryptographyManager
    {
        private const int SALT_LENGTH = 16;
        private const int SKEY_LENGTH = 16;
        /// <summary>
        /// Formats the type's Guid as 32 hex digits without hyphens and drops the first 7, leaving
        /// a 25-character string that Encrypt and Decrypt cut down to 16.
        /// </summary>
        private static string DataKey =>
            typeof(CryptographyManager).GUID.ToString("N").Substring(7);

        internal static string Protect(string plaintext)
        {
            // LocalMachine scope binds the ciphertext to this machine rather than to this user,
            // and Unprotect must be given the same entropy bytes. The plaintext is encoded as
            // UTF-16 and the result is returned as Base64 text.
            byte[] entropy = Encoding.ASCII.GetBytes("ENTROPY_PLACEHOLDER");
            var cipher = ProtectedData.Protect(
                Encoding.Unicode.GetBytes(plaintext), entropy, DataProtectionScope.LocalMachine
            );
            return Convert.ToBase64String(cipher);
        }
        internal static string Unprotect(string ciphertext)
        {
            byte[] entropy = Encoding.ASCII.GetBytes("ENTROPY_PLACEHOLDER");
            // Invalid Base64 throws FormatException, and data protected on another machine or with
            // other entropy makes Unprotect throw; neither is caught here.
            var buffer =  Convert.FromBase64String(ciphertext);
            var output = ProtectedData.Unprotect(buffer, entropy, DataProtectionScope.LocalMachine);
            return Encoding.Unicode.GetString(output);
        }

        public string Encrypt(string plaintext)
        {
            // Null plaintext returns null. The key is brought to exactly SKEY_LENGTH characters,
            // and for the 25-character DataKey only the truncation applies. Sixteen UTF-16
            // characters become a 32-byte, 256-bit Rijndael key.
            string key = DataKey;
            if (plaintext == null) return null;
            if (key == null) throw new ArgumentNullException("secretkey");
            if (key.Length < SKEY_LENGTH) key = key.PadRight(SKEY_LENGTH, '0');
            if (key.Length > SKEY_LENGTH) key = key.Substring(0, SKEY_LENGTH);
            byte[] buffer = Encoding.Unicode.GetBytes(plaintext);
            byte[] encrypted = null;
            using (var crypto = new SymmetricCryptographer(key))
            {
                encrypted = crypto.Encrypt(buffer);
            }
            // The Base64 covers the IV prefix and the ciphertext. For example, a 10-character
            // input is 20 UTF-16 bytes, padded to 32, plus 16 IV bytes gives 48 bytes, or 64
            // characters.
            return Convert.ToBase64String(encrypted);
        }

        public string Decrypt(string ciphertext)
        {
            // Null or empty input gives null, while any failure (bad Base64, data no longer than
            // the IV, or a decryption error) is swallowed and gives String.Empty.
            try
            {
                string key = DataKey;
                if (string.IsNullOrEmpty(ciphertext)) return null;
                if (key == null) throw new ArgumentNullException("secretkey");
                if (key.Length < SKEY_LENGTH) key = key.PadRight(SKEY_LENGTH, '0');
                if (key.Length > SKEY_LENGTH) key = key.Substring(0, SKEY_LENGTH);
                byte[] buffer = Convert.FromBase64String(ciphertext);
                byte[] decrypted = null;
                using (var crypto = new SymmetricCryptographer(key))
                {
                    decrypted = crypto.Decrypt(buffer);
                }
                return Encoding.Unicode.GetString(decrypted);
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        #region hashing
        /// <summary>
        /// A new random salt is used each time, so hashing the same text twice gives different
        /// strings. The result is Base64 of 16 salt bytes followed by the 32-byte SHA-256 digest:
        /// 48 bytes, or 64 characters.
        /// </summary>
        internal static string CreateHash(string plaintext)
        {
            if (plaintext == null) throw new ArgumentNullException("plainText");
            byte[] hash = Encoding.Unicode.GetBytes(plaintext);
            return Convert.ToBase64String(CreateHashWithSalt(hash, null));
        }

        internal static bool CompareHash(string plaintext, string hashedtext)
        {
            if (plaintext == null) throw new ArgumentNullException("plainText");
            if (hashedtext == null) throw new ArgumentNullException("hashedText");

            // Invalid Base64 throws FormatException. If the stored value is 16 bytes or shorter,
            // ExtractSalt returns null and a random salt is used instead, so the hashes will not
            // match except by chance.
            byte[] hash = Convert.FromBase64String(hashedtext);
            byte[] salt = ExtractSalt(hash);

            byte[] comparedHash = CreateHashWithSalt(Encoding.Unicode.GetBytes(plaintext), salt);

            // Only the extracted salt copy is cleared; comparedHash already holds its own copy of
            // the salt.
            CryptographyUtility.ZeroOutBytes(salt);

            // Both arrays start with the salt, so salt and digest are compared together.
            return CryptographyUtility.CompareBytes(comparedHash, hash);
        }

        internal static byte[] CreateHashWithSalt(byte[] plaintext, byte[] salt)
        {
            // When salt is null, it is replaced through ref with random bytes, and that same salt
            // is hashed in front of the plaintext and then prepended to the digest.
            AddSaltToPlainText(ref salt, ref plaintext);
            byte[] hash = null;
            using (var provider = new SHA256Managed())
            {
                hash = provider.ComputeHash(plaintext);
            }
            AddSaltToHash(salt, ref hash);
            return hash;
        }

        internal static byte[] ExtractSalt(byte[] hashedtext)
        {
            byte[] salt = null;
            // Strictly more than SALT_LENGTH bytes are required, so that digest bytes follow the
            // salt.
            if (hashedtext.Length > SALT_LENGTH)
            {
                salt = new byte[SALT_LENGTH];
                Buffer.BlockCopy(hashedtext, 0, salt, 0, SALT_LENGTH);
            }
            return salt;
        }

        internal static void AddSaltToHash(byte[] salt, ref byte[] hash)
        {
            hash = CryptographyUtility.CombineBytes(salt, hash);
        }

        internal static void AddSaltToPlainText(ref byte[] salt, ref byte[] plaintext)
        {
            if (salt == null) salt = CryptographyUtility.GetRandomBytes(SALT_LENGTH);
            plaintext = CryptographyUtility.CombineBytes(salt, plaintext);
        }
        #endregion
    }

    internal class SymmetricCryptographer : IDisposable
    {
        private RijndaelManaged algorithm;
        private byte[] key;

        public SymmetricCryptographer(string key)
        {
            if (key == null) throw new ArgumentNullException("key");
            // The key string is UTF-16 encoded, so its byte length is twice its character count.
            // That length must be a valid Rijndael key size (16, 24 or 32 bytes) by the time
            // Encrypt or Decrypt assigns it.
            this.key = Encoding.Unicode.GetBytes(key);
            algorithm = new RijndaelManaged();
        }

        ~SymmetricCryptographer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The null check makes a second call, whether from Dispose or the finalizer, do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (algorithm != null)
            {
                algorithm.Clear();
                algorithm = null;
            }
        }

        public byte[] Encrypt(byte[] plaintext)
        {
            byte[] buffer = null;
            byte[] encrypted = null;
            // The key is set on each call, and the IV is whatever the algorithm already holds or
            // generates. The output is the IV bytes followed by the ciphertext, and Decrypt
            // depends on that layout.
            algorithm.Key = key;
            using (var encryptor = algorithm.CreateEncryptor())
            {
                encrypted = Transform(encryptor, plaintext);
            }
            buffer = new byte[IVLength + encrypted.Length];
            Buffer.BlockCopy(algorithm.IV, 0, buffer, 0, IVLength);
            Buffer.BlockCopy(encrypted, 0, buffer, IVLength, encrypted.Length);
            CryptographyUtility.ZeroOutBytes(algorithm.Key);
            return buffer;
        }

        public byte[] Decrypt(byte[] encryptedText)
        {
            byte[] decrypted = null;
            // ExtractIV sets algorithm.IV from the leading bytes before the decryptor is created,
            // so decryption uses the IV stored with the data.
            byte[] encrypted = ExtractIV(encryptedText);
            algorithm.Key = key;
            using (var decryptor = algorithm.CreateDecryptor())
            {
                decrypted = Transform(decryptor, encrypted);
            }
            CryptographyUtility.ZeroOutBytes(algorithm.Key);
            return decrypted;
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] buffer)
        {
            return CryptographyUtility.Transform(transform, buffer);
        }

        private int IVLength
        {
            get
            {
                // An IV is generated if none exists, so its length is always known; with the
                // default 128-bit block it is 16 bytes.
                if (algorithm.IV == null) algorithm.GenerateIV();
                return algorithm.IV.Length;
            }
        }

        private byte[] ExtractIV(byte[] encryptedText)
        {
            byte[] iv = new byte[IVLength];
            // At least one ciphertext byte must follow the IV, so with a 16-byte IV the minimum
            // input is 17 bytes; anything shorter throws.
            if (encryptedText.Length < (IVLength + 1)) throw new CryptographicUnexpectedOperationException();
            byte[] buffer = new byte[encryptedText.Length - IVLength];
            Buffer.BlockCopy(encryptedText, 0, iv, 0, IVLength);
            Buffer.BlockCopy(encryptedText, IVLength, buffer, 0, buffer.Length);
            algorithm.IV = iv;
            return buffer;
        }
    }

    internal static class CryptographyUtility
    {   
        public static bool CompareBytes(byte[] byte1, byte[] byte2)
        {
            // Null on either side or a length mismatch gives false; otherwise the loop stops at
            // the first differing byte.
            if (byte1 == null || byte2 == null) return false;
            if (byte1.Length != byte2.Length) return false;
            bool matched = true;
            for (int i = 0; i < byte1.Length; i++)
            {
                if (byte1[i] != byte2[i])
                {
                    matched = false;
                    break;
                }
            }
            return matched;
        }

        public static byte[] CombineBytes(byte[] buffer1, byte[] buffer2)
        {
            // The result is buffer1 followed by buffer2; neither may be null.
            var buffer = new byte[buffer1.Length + buffer2.Length];
            Buffer.BlockCopy(buffer1, 0, buffer, 0, buffer1.Length);
            Buffer.BlockCopy(buffer2, 0, buffer, buffer1.Length, buffer2.Length);
            return buffer;
        }
        
        public static byte[] GetRandomBytes(int size)
        {
            byte[] bytes = new byte[size];
            GetRandomBytes(bytes);
            return bytes;
        }
        
        public static void GetRandomBytes(byte[] bytes)
        {
            // Fills the array from a cryptographic random number generator, which the salts depend
            // on.
            RandomNumberGenerator.Create().GetBytes(bytes);
        }

        public static void ZeroOutBytes(byte[] bytes)
        {
            if (bytes == null) return;
            Array.Clear(bytes, 0, bytes.Length);
        }

        internal static byte[] Transform(ICryptoTransform transform, byte[] buffer)
        {
            byte[] transformed = null;
            using (var stream = new System.IO.MemoryStream())
            {
                System.Security.Cryptography.CryptoStream cstream = null;
                try
                {
                    cstream = new System.Security.Cryptography.CryptoStream(stream, transform, System.Security.Cryptography.CryptoStreamMode.Write);
                    cstream.Write(buffer, 0, buffer.Length);
                    // FlushFinalBlock processes the last block, adding padding when encrypting and
                    // removing it when decrypting; without it the final block would be missing
                    // from the result.
                    cstream.FlushFinalBlock();
                    transformed = stream.ToArray();
                }
                finally
                {
                    if (cstream != null)
                    {
                        cstream.Close();
                        ((IDisposable)cstream).Dispose();
                    }
                }
            }
            return transformed;
        }
    }
}
