/*
 * Offers three separate string tools: machine-bound protection through ProtectedData, symmetric
 * encryption through SymmetricCryptographer with the key forced to 16 characters, and salted
 * SHA-256 hashing. Text always becomes bytes with Encoding.Unicode (UTF-16) and results are
 * Base64, so a value must be read back by the matching method here. Encrypt without a key uses
 * DataKey, read from this class's Guid attribute, and hash output is the random salt followed by
 * the digest, which CompareHash splits apart again.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace MELDADEX.Central.Models.Cryptographer
{
    /// <summary>
    /// DataKey is derived from this GUID, so changing it changes the default key and leaves data
    /// already encrypted with it unreadable by Decrypt.
    /// </summary>
    [Guid("B1B2AA2E-DDEF-4dd1-87AA-3A3660C76EC9")]

    public static class Cryptographer
    {
        #region Data Key

        /// <summary>
        /// Salt size in bytes; CreateHash puts it in front of the 32-byte SHA-256 digest, 48 bytes
        /// or 64 Base64 characters in all.
        /// </summary>
        private const int SALT_LENGTH = 16;
        /// <summary>
        /// Key size in characters; as UTF-16 that is 32 bytes, a 256-bit Rijndael key.
        /// </summary>
        private const int SKEY_LENGTH = 16;

        /// <summary>
        /// Encrypts the given plaintext. Uses the <see cref="ProtectedData"/> class. Local machine scope. OS-level encryption.
        /// </summary>
        /// <exception cref="CryptographicException"/>
        public static string Protect(string plaintext)
        {
            //Generate a static, fixed entropy
            byte[] plainBytes = Encoding.Unicode.GetBytes(plaintext);
            // Unprotect must pass the same entropy bytes, or ProtectedData cannot unprotect what
            // was protected here.
            byte[] entropy = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00 };
            return Convert.ToBase64String(ProtectedData.Protect(plainBytes, entropy, DataProtectionScope.LocalMachine));
        }

        /// <summary>
        /// Unencrypts the given ciphertext. Uses the <see cref="ProtectedData"/> class. Local machine scope. OS-level encryption.
        /// </summary>
        /// <exception cref="CryptographicException"/>
        public static string Unprotect(string ciphertext)
        {
            byte[] cipherBytes = Convert.FromBase64String(ciphertext);
            byte[] entropy = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00 };
            byte[] plainBytes = ProtectedData.Unprotect(cipherBytes, entropy, DataProtectionScope.LocalMachine);
            return Encoding.Unicode.GetString(plainBytes);
        }
        #endregion

        #region "RIJINDAEL Implementation"

        private static string DataKey
        {
            // The "N" format gives 32 hex digits with no hyphens; dropping the first 7 leaves 25,
            // which Encrypt then cuts to the first 16.
            get { return typeof(Cryptographer).GUID.ToString("N").Substring(7); }
        }

        public static string Encrypt(string plainText)
        {
            return Encrypt(plainText, DataKey);
        }

        /// <summary>
        /// Declared as an extension on string; any exception, such as bad Base64 or a wrong key,
        /// returns the input unchanged, so a value that was never encrypted passes through as is.
        /// </summary>
        public static string Decrypt(this string ciphertext)
        {
            try
            {
                return Decrypt(ciphertext, DataKey);
            }
            catch
            {
                return ciphertext;
            }
            
        }


        /// <param name="secretkey">Secret key for encryption. Must be same used for decryption. Maximum of 16 characters.</param>
        public static string Encrypt(String plaintext, string secretkey)
        {
            // Null is returned as null; an empty string still encrypts to one padded 16-byte block
            // plus the 16-byte IV, 44 Base64 characters.
            if (plaintext == null)
                return null;

            if (secretkey == null)
                throw new ArgumentNullException("secretkey");

            //Lets tern secret key to bytes array. and make its length to 16
            if (secretkey.Length < SKEY_LENGTH)
                secretkey = secretkey.PadRight(SKEY_LENGTH, '0');
            // For example a key "abcde" becomes "abcde00000000000", and the 25-character DataKey
            // keeps its first 16 characters.
            if (secretkey.Length > SKEY_LENGTH)
              secretkey = secretkey.Substring(0, SKEY_LENGTH);


            byte[] plainBytes = Encoding.Unicode.GetBytes(plaintext);
            byte[] ciphertextBytes;

            using (SymmetricCryptographer cryptographer = new SymmetricCryptographer(secretkey))
                ciphertextBytes = cryptographer.Encrypt(plainBytes);

            return Convert.ToBase64String(ciphertextBytes);
        }


        /// <param name="secretkey">Secret key for decryption. Must be same used for encryption. Maximum of 16 characters.</param>
        public static string Decrypt(string ciphertext, string secretkey)
        {
            if (String.IsNullOrEmpty(ciphertext))
                return null;

            if (secretkey == null)
                throw new ArgumentNullException("secretkey");

            //Lets tern secret key to bytes array. and make its length to 16
            if (secretkey.Length < SKEY_LENGTH)
                secretkey = secretkey.PadRight(SKEY_LENGTH, '0');
            if (secretkey.Length > SKEY_LENGTH)
                secretkey = secretkey.Substring(0, SKEY_LENGTH);

            // The bytes must be the IV followed by the ciphertext, the layout
            // SymmetricCryptographer.Encrypt returns.
            byte[] ciphertextBytes = Convert.FromBase64String(ciphertext);
            byte[] plainBytes;

            using (SymmetricCryptographer cryptographer = new SymmetricCryptographer(secretkey))
                plainBytes = cryptographer.Decrypt(ciphertextBytes);

            return Encoding.Unicode.GetString(plainBytes);
        }
        #endregion

        #region Hash Methods


        /// <summary>
        /// A fresh random salt is drawn on every call, so hashing the same text twice gives
        /// different strings; check a value with CompareHash, not by string equality.
        /// </summary>
        public static string CreateHash(string plaintext)
        {
           
            // Null check
            if (plaintext == null)
                throw new ArgumentNullException("plainText");

            return Convert.ToBase64String(CreateHashWithSalt(Encoding.Unicode.GetBytes(plaintext), null));
        }


        public static bool CompareHash(String plaintext, String hashedtext)
        {
            // Null check
            if (plaintext == null)
                throw new ArgumentNullException("plainText");

            if (hashedtext == null)
                throw new ArgumentNullException("hashedText");

            byte[] hashedtextBytes = Convert.FromBase64String(hashedtext);
            // If the decoded value is 16 bytes or fewer no salt is found, a random one is drawn
            // instead, and the length check in CompareBytes then returns false.
            byte[] saltBytes = ExtractSalt(hashedtextBytes);
           
            byte[] hashedPlainText = CreateHashWithSalt(Encoding.Unicode.GetBytes(plaintext), saltBytes);

            CryptographyUtility.ZeroOutBytes(saltBytes);

            return CryptographyUtility.CompareBytes(hashedPlainText, hashedtextBytes);
        }

        private static byte[] CreateHashWithSalt(byte[] plaintext, byte[] salt)
        {
            AddSaltToPlainText(ref salt, ref plaintext);

            byte[] hashBytes = null;
            using (SHA256Managed algorithm = new SHA256Managed())
              hashBytes = algorithm.ComputeHash(plaintext);
            AddSaltToHash(salt, ref hashBytes);

            return hashBytes;
        }

        #endregion

        #region Private Methods

        private static byte[] ExtractSalt(byte[] hashedtext)
        {
            byte[] bytes = null;
            if (hashedtext.Length > SALT_LENGTH)
            {
                bytes = new byte[SALT_LENGTH];
                Buffer.BlockCopy(hashedtext, 0, bytes, 0, SALT_LENGTH);
            }
            return bytes;
        }

        private static void AddSaltToHash(byte[] salt, ref byte[] hash)
        {
            hash = CryptographyUtility.CombineBytes(salt, hash);
        }

        /// <summary>
        /// The salt is passed by ref so a salt generated here reaches AddSaltToHash, putting the
        /// same bytes in front of the digest.
        /// </summary>
        private static void AddSaltToPlainText(ref byte[] salt, ref byte[] plaintext)
        {
    
            if (salt == null)
            {
                salt = CryptographyUtility.GetRandomBytes(SALT_LENGTH);
            }
            plaintext = CryptographyUtility.CombineBytes(salt, plaintext);
        }
        #endregion
    }
}
