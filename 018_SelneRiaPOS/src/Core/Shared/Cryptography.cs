/*
 * Provides three separate protections for strings: machine-bound Windows DPAPI protection,
 * reversible symmetric encryption, and salted one-way hashing. Encrypt and Decrypt derive a
 * 16-character key from the type's fixed GUID and pass it to SymmetricCryptographer.
 * SymmetricCryptographer runs Rijndael through CryptographyUtility.Transform and stores the random
 * IV in front of the cipher bytes, and the result is then Base64-encoded. CreateHash and
 * CompareHash put a random 16-byte salt in front of the UTF-16 text, hash it with SHA-256 and keep
 * the salt in front of the digest, so CompareHash can read the salt back and recompute. All text
 * is converted with Encoding.Unicode, so each character becomes two bytes.
 */
namespace SelneRia.POS.Core.Shared
{
    using System;
    using System.Text;
    using System.Security.Cryptography;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID fixed by this attribute is the only input to DataKey, so changing it makes every
    /// string produced earlier by Encrypt impossible to decrypt.
    /// </summary>
    [Guid("B1B2AA2E-DDEF-4dd1-87AA-3A3660C76EC9")]
    public static class Cryptographer
    {
        /// <summary>
        /// For key derivation, a salt is used.
        /// Explained at http://en.wikipedia.org/wiki/Key_derivation
        /// Explained at http://en.wikipedia.org/wiki/Salt_(cryptography)
        /// </summary>
        private const int SALT_LENGTH = 16;

        /// <summary>
        /// The length of the secret key used to initialize the <see cref="SymmetricAlgorithm"/>.
        /// </summary>
        private const int SKEY_LENGTH = 16;

        /// <summary>
        /// Formats the type's GUID as 32 hex digits without hyphens and drops the first 7, leaving
        /// 25 characters; Encrypt and Decrypt then keep the first 16.
        /// </summary>
        private static string DataKey
        {
            get
            {
                return typeof(Cryptographer).GUID.ToString("N").Substring(7);
            }
        }

        /// <summary>
        /// Uses DPAPI with LocalMachine scope, so the Base64 result can be unprotected only on the
        /// same machine, by any user account on it, and only with the same entropy bytes that
        /// Unprotect passes. A null plaintext throws from Encoding.GetBytes.
        /// </summary>
        internal static string Protect(string plaintext)
        {
            var inputBytes = Encoding.Unicode.GetBytes(plaintext);
            // Must stay identical to the entropy in Unprotect; different bytes make
            // ProtectedData.Unprotect throw a CryptographicException.
            byte[] entropy = new byte[] { 1, 2, 3, 4, 5 };
            return Convert.ToBase64String(
                ProtectedData.Protect(inputBytes, entropy, DataProtectionScope.LocalMachine));
        }

        /// <summary>
        /// Reverses Protect: Base64-decodes, unprotects with the same entropy and scope, and reads
        /// the bytes back as UTF-16; invalid Base64 throws FormatException.
        /// </summary>
        internal static string Unprotect(string ciphertext)
        {
            byte[] inputBytes = Convert.FromBase64String(ciphertext);
            byte[] entropy = new byte[] { 1, 2, 3, 4, 5 };
            byte[] protectedBytes =
                ProtectedData.Unprotect(inputBytes, entropy, DataProtectionScope.LocalMachine);
            return Encoding.Unicode.GetString(protectedBytes);
        }

        /// <summary>
        /// Returns null for null input; any other string, including an empty one, yields IV plus
        /// cipher bytes in Base64. Example: "AB" is 4 UTF-16 bytes, padded to one 16-byte block,
        /// and with the 16-byte IV that makes 32 bytes, or 44 Base64 characters. The empty string
        /// also gives 44 characters, because padding always adds a block.
        /// </summary>
        public static string Encrypt(string plaintext)
        {
            string key = DataKey;

            if (plaintext == null)
            {
                return null;
            }

            if (key == null)
            {
                throw new ArgumentNullException("secretkey");
            }

            if (key.Length < SKEY_LENGTH)
            {
                key = key.PadRight(SKEY_LENGTH, '0');
            }

            // Trimming to 16 characters gives 32 UTF-16 bytes in SymmetricCryptographer, which
            // Rijndael takes as a 256-bit key; Decrypt must trim the same way or it will use a
            // different key.
            if (key.Length > SKEY_LENGTH)
            {
                key = key.Substring(0, SKEY_LENGTH);
            }

            byte[] plaintextbytes = Encoding.Unicode.GetBytes(plaintext);
            byte[] ciphertextbytes = null;
            // A new SymmetricCryptographer per call means a fresh random IV for every encryption,
            // so encrypting the same text twice gives different output.
            using (SymmetricCryptographer symcrypt = new SymmetricCryptographer(key))
            {
                ciphertextbytes = symcrypt.Encrypt(plaintextbytes);
            }
            return Convert.ToBase64String(ciphertextbytes);
        }

        /// <summary>
        /// Null and empty input both return null, so Decrypt(Encrypt("")) returns "" but
        /// Decrypt("") returns null. A wrong key or damaged data usually fails in the final padding
        /// check with a CryptographicException.
        /// </summary>
        public static string Decrypt(string ciphertext)
        {
            string key = DataKey;

            if (string.IsNullOrEmpty(ciphertext))
            {
                return null;
            }

            if (key == null)
            {
                throw new ArgumentNullException("secretkey");
            }

            if (key.Length < SKEY_LENGTH)
            {
                key = key.PadRight(SKEY_LENGTH, '0');
            }

            if (key.Length > SKEY_LENGTH)
            {
                key = key.Substring(0, SKEY_LENGTH);
            }

            byte[] plaintextbytes = null;
            byte[] ciphertextbytes = Convert.FromBase64String(ciphertext);
            using (SymmetricCryptographer symcrypt = new SymmetricCryptographer(key))
            {
                plaintextbytes = symcrypt.Decrypt(ciphertextbytes);
            }
            return Encoding.Unicode.GetString(plaintextbytes);
        }

        /// <summary>
        /// Create a Hash from string
        /// </summary>
        internal static string CreateHash(string plaintext)
        {
            if (plaintext == null)
            {
                throw new ArgumentNullException("plainText");
            }

            // Passing null as the salt makes CreateHashWithSalt draw a random 16-byte salt, so
            // hashing the same text twice gives different strings. The result is 16 salt bytes
            // plus 32 SHA-256 bytes: 48 bytes, or 64 Base64 characters.
            return Convert.ToBase64String(CreateHashWithSalt(Encoding.Unicode.GetBytes(plaintext), null));
        }

        /// <summary>
        /// Recomputes the hash of plaintext using the salt stored in the first 16 bytes of
        /// hashedtext, then compares the whole 48-byte result, salt included, with the stored
        /// bytes. A stored value of 16 bytes or fewer gives a null salt, so a random salt is drawn
        /// and the length mismatch makes the result false.
        /// </summary>
        internal static bool CompareHash(string plaintext, string hashedtext)
        {
            if (plaintext == null)
            {
                throw new ArgumentNullException("plainText");
            }
            if (hashedtext == null)
            {
                throw new ArgumentNullException("hashedText");
            }

            byte[] hashedbytes = Convert.FromBase64String(hashedtext);
            byte[] salt = ExtractSalt(hashedbytes);
            byte[] rehashedbytes = CreateHashWithSalt(Encoding.Unicode.GetBytes(plaintext), salt);
            // The salt is cleared only after rehashing; CombineBytes already copied it into the
            // front of rehashedbytes, so the comparison still covers it.
            CryptographyUtility.ZeroOutBytes(salt);

            return CryptographyUtility.CompareBytes(rehashedbytes, hashedbytes);
        }

        /// <summary>
        /// Hashes salt followed by plaintext and returns salt followed by the 32-byte digest.
        /// AddSaltToPlainText must run first: it supplies the salt when the caller passed null, and
        /// AddSaltToHash needs that non-null salt.
        /// </summary>
        internal static byte[] CreateHashWithSalt(byte[] plaintext, byte[] salt)
        {
            AddSaltToPlainText(ref salt, ref plaintext);

            byte[] hashedtext = null;
            using (SHA256Managed hashalg = new SHA256Managed())
            {
                hashedtext = hashalg.ComputeHash(plaintext);
            }
            AddSaltToHash(salt, ref hashedtext);
            return hashedtext;
        }

        /// <summary>
        /// Returns the first 16 bytes as a new array, or null when the input is not longer than 16
        /// bytes; a null input throws NullReferenceException.
        /// </summary>
        internal static byte[] ExtractSalt(byte[] hashedtext)
        {
            byte[] salt = null;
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

        /// <summary>
        /// Both arguments are ref so that a generated salt reaches CreateHashWithSalt for the later
        /// AddSaltToHash. The caller's arrays stay unchanged, because new combined arrays replace
        /// the references.
        /// </summary>
        internal static void AddSaltToPlainText(ref byte[] salt, ref byte[] plaintext)
        {
            if (salt == null)
            {
                salt =
                    CryptographyUtility.GetRandomBytes(SALT_LENGTH);
            }
            plaintext = CryptographyUtility.CombineBytes(salt, plaintext);
        }
    }

    /// <summary>
    /// Wraps one RijndaelManaged instance with a fixed key; Encrypt produces IV followed by
    /// ciphertext, and Decrypt expects that same layout. After Dispose the algorithm field is null,
    /// so both methods throw NullReferenceException.
    /// </summary>
    internal class SymmetricCryptographer : IDisposable
    {
        #region Fields

        /// <summary>
        /// Symmetric algorithm to use.
        /// </summary>
        private RijndaelManaged algorithm;

        private byte[] key = null;
        #endregion

        #region Constuction / Finalization

        public SymmetricCryptographer(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // The key string is stored as UTF-16 bytes, so 16 characters become a 32-byte key;
            // Rijndael accepts 16, 24 or 32 bytes, and other lengths throw when Encrypt or Decrypt
            // assigns Key.
            this.key = Encoding.Unicode.GetBytes(key);
            algorithm = new RijndaelManaged();
        }

        /// <summary>
        /// Destructor which ensures Dispose is called
        /// if the consumer forgot.
        /// </summary>
        ~SymmetricCryptographer()
        {
            Dispose(false);
        }
        #endregion

        #region Dispose Pattern Implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The null check lets Dispose run more than once, including from the finalizer, without
        /// error.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (algorithm != null)
            {
                algorithm.Clear();
                algorithm = null;
            }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// CreateEncryptor uses the algorithm's current IV, which is generated randomly on first
        /// access; that same IV is then copied to the front of the output so Decrypt can restore
        /// it.
        /// </summary>
        public byte[] Encrypt(byte[] plaintext)
        {
            byte[] ciphertext = null;
            byte[] encryptedbytes = null;

            algorithm.Key = key;

            // generate encrypted data
            using (ICryptoTransform transform = algorithm.CreateEncryptor())
            {
                encryptedbytes = Transform(transform, plaintext);
            }

            // Example: a 16-byte IV plus 32 encrypted bytes gives a 48-byte output.
            ciphertext = new byte[IVLength + encryptedbytes.Length];

            // copy IV to the output buffer
            Buffer.BlockCopy(algorithm.IV, 0, ciphertext, 0, IVLength);

            // copy encrypted data to the output buffer
            Buffer.BlockCopy(encryptedbytes, 0, ciphertext, IVLength, encryptedbytes.Length);

            CryptographyUtility.ZeroOutBytes(algorithm.Key);
            return ciphertext;
        }

        /// <summary>
        /// ExtractIV must run before CreateDecryptor because it sets algorithm.IV from the first
        /// bytes, and the decryptor takes the IV when it is created.
        /// </summary>
        public byte[] Decrypt(byte[] encryptedText)
        {
            byte[] plaintext = null;

            // copy IV and cipher text to the separate buffers
            byte[] ciphertext = ExtractIV(encryptedText);
            algorithm.Key = key;
            using (ICryptoTransform transform = algorithm.CreateDecryptor())
            {
                plaintext = Transform(transform, ciphertext);
            }

            CryptographyUtility.ZeroOutBytes(algorithm.Key);
            return plaintext;
        }
        #endregion

        #region Utilities

        private static byte[] Transform(ICryptoTransform transform, byte[] buffer)
        {
            return CryptographyUtility.Transform(transform, buffer);
        }

        /// <summary>
        /// Encrypt reads this only after the encryptor exists, so the length matches the IV already
        /// used; for Rijndael's default 128-bit block it is 16.
        /// </summary>
        private int IVLength
        {
            get
            {
                if (algorithm.IV == null)
                {
                    algorithm.GenerateIV();
                }
                return algorithm.IV.Length;
            }
        }

        private byte[] ExtractIV(byte[] encryptedText)
        {
            byte[] iv = new byte[IVLength];
            // The input must hold the IV and at least one cipher byte; 16 or fewer bytes throw
            // CryptographicUnexpectedOperationException before any copying.
            if (encryptedText.Length < IVLength + 1)
            {
                throw new CryptographicUnexpectedOperationException();
            }

            byte[] cipherText = new byte[encryptedText.Length - IVLength];
            Buffer.BlockCopy(encryptedText, 0, iv, 0, IVLength);
            Buffer.BlockCopy(encryptedText, IVLength, cipherText, 0, cipherText.Length);
            algorithm.IV = iv;

            return cipherText;
        }
        #endregion
    }

    /// <summary>
    /// Byte-array helpers shared by the hashing and the symmetric encryption.
    /// </summary>
    internal static class CryptographyUtility
    {
        /// <summary>
        /// Returns true only when both arrays are non-null, of equal length and equal at every
        /// index, so two nulls give false; the loop stops at the first differing byte.
        /// </summary>
        public static bool CompareBytes(byte[] byte1, byte[] byte2)
        {
            if (byte1 == null || byte2 == null)
            {
                return false;
            }

            if (byte1.Length != byte2.Length)
            {
                return false;
            }

            bool equal = true;
            for (int index = 0; index < byte1.Length;
            index++)
            {
                if (byte1[index] != byte2[index])
                {
                    equal = false;
                    break;
                }
            }

            return equal;
        }
        /// <summary>
        /// Returns a new array holding buffer1 followed by buffer2, leaving both inputs unchanged;
        /// neither input may be null.
        /// </summary>
        public static byte[] CombineBytes(
           byte[] buffer1,
           byte[] buffer2
           )
        {
            byte[] combinedBytes = new byte[buffer1.Length
            + buffer2.Length];

            Buffer.BlockCopy(buffer1,
                             0,
                             combinedBytes,
                             0,
                             buffer1.Length);

            Buffer.BlockCopy(buffer2,
                             0,
                             combinedBytes,
                             buffer1.Length,
                             buffer2.Length);
            return combinedBytes;
        }

        /// <summary>
        /// Generate cryptographically-strong random bytes of
        /// specified size.
        /// </summary>
        public static byte[] GetRandomBytes(int size)
        {
            byte[] bytes = new byte[size];
            GetRandomBytes(bytes);
            return bytes;
        }

        /// <summary>
        /// Fill the specified buffer with cryptographically-strong
        /// random bytes.
        /// </summary>
        public static void GetRandomBytes(byte[] bytes)
        {
            // A new generator is created on each call; a zero-length array is left empty.
            RandomNumberGenerator random =
                RandomNumberGenerator.Create();
            random.GetBytes(bytes);
        }

        /// <summary>
        /// Clears the bytes in the specified array.
        /// </summary>
        public static void ZeroOutBytes(byte[] bytes)
        {
            if (bytes == null) return;
            Array.Clear(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Pushes the whole buffer through the transform into memory. FlushFinalBlock is required:
        /// when encrypting it writes the last padded block, and when decrypting it checks and
        /// strips the padding. Without it the output would lack its final block, which is why the
        /// array is read only after the flush.
        /// </summary>
        internal static byte[] Transform(ICryptoTransform transform, byte[] buffer)
        {
            byte[] returnBuffer = null;

            using (MemoryStream stream = new MemoryStream())
            {
                using (CryptoStream crypto = new CryptoStream(
                    stream, transform, CryptoStreamMode.Write))
                {
                    crypto.Write(buffer, 0, buffer.Length);
                    crypto.FlushFinalBlock();
                    returnBuffer = stream.ToArray();
                }
            }

            return returnBuffer;
        }
    }
}
