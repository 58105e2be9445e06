using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace MELDADEX.MLMWinService
{
    /// <summary>
    /// Cryptography by user interface class.
    /// </summary>
    internal static class Cryptographer
    {
        /// <summary>
        /// Both lengths are 16. The salt is written with SALT_LENGTH but read back in ExtractSalt
        /// with SKEY_LENGTH, so the two must stay equal or stored hashes stop matching.
        /// </summary>
        private const int SALT_LENGTH = 16;
        /// <summary>
        /// Keys are forced to exactly this many characters. As UTF-16 that is 32 key bytes, a
        /// 256-bit Rijndael key.
        /// </summary>
        private const int SKEY_LENGTH = 16;

        /// <summary>
        /// Protects the data by using DataProtectionAPI under LocalMachine scope.
        /// </summary>
        /// <param name="plaintext">The given text to be protected.</param>
        /// <returns>The hashed value.</returns>
        public static string Protect(string plaintext)
        {
            // LocalMachine scope ties the result to this computer, not to an account. Any process
            // on the same machine can unprotect it, and output copied to another machine cannot be
            // unprotected. Text is taken as UTF-16, which Unprotect must mirror.
            var data = System.Text.Encoding.Unicode.GetBytes(plaintext);
            // The entropy must be byte-for-byte the same as in Unprotect; changing either side
            // makes existing protected values unreadable.
            var entropy = new byte[] {
                (byte)'P',
                (byte)'L',
                (byte)'A',
                (byte)'C',
                (byte)'E'
            };

            var encodedData = System.Security.Cryptography.ProtectedData.Protect(
                                data, entropy, System.Security.Cryptography.DataProtectionScope.LocalMachine);
            return System.Convert.ToBase64String(encodedData);
        }

        /// <summary>
        /// Unprotects a string which was hashed by DataProtectionAPI under LocalMachine scope.
        /// </summary>
        /// <param name="ciphertext">The hashed string.</param>
        /// <returns>The plain text.</returns>
        public static string Unprotect(string ciphertext)
        {
            // Throws FormatException on input that is not base64, and CryptographicException when
            // the data was protected on another machine or with other entropy.
            var data = System.Convert.FromBase64String(ciphertext);
            var entropy = new byte[] {
                (byte)'P',
                (byte)'L',
                (byte)'A',
                (byte)'C',
                (byte)'E'
            };

            var decodedData = System.Security.Cryptography.ProtectedData.Unprotect(
                                    data, entropy, System.Security.Cryptography.DataProtectionScope.LocalMachine);
            return System.Text.Encoding.Unicode.GetString(decodedData);
        }

        /// <summary>
        /// Encrypts the plain text with a secret key.
        /// </summary>
        /// <param name="plaintext">The plain text to be encrypted.</param>
        /// <param name="secretkey">The secret key.</param>
        /// <returns>The encrypted base64encoded text.</returns>
        public static string Encrypt(string plaintext, string secretkey)
        {
            // Null passes through as null, but an empty string is still encrypted: a 16-byte IV
            // plus one padding block gives 32 bytes, 44 base64 characters.
            if (plaintext == null)
            {
                return null;
            }

            return EncryptBinary(System.Text.Encoding.Unicode.GetBytes(plaintext), secretkey);
        }

        /// <summary>
        /// Encrypts the plain binary with a secret key.
        /// </summary>
        /// <param name="plainbytes">The plain binary to be encrypted.</param>
        /// <param name="secretkey">The secret key.</param>
        /// <returns>The encrypted base64encoded text.</returns>
        public static string EncryptBinary(byte[] plainbytes, string secretkey)
        {
            if (plainbytes == null)
            {
                return null;
            }

            if (secretkey == null)
                throw new System.ArgumentNullException("secretkey");

            // Normalise to 16 characters. "abc" gains thirteen '0' characters, and a 20-character
            // key keeps only its first 16, so keys sharing those 16 characters encrypt alike. This
            // must match DecryptBinary exactly.
            if (secretkey.Length < SKEY_LENGTH)
                secretkey = secretkey.PadRight(SKEY_LENGTH, '0');

            if (secretkey.Length > SKEY_LENGTH)
                secretkey = secretkey.Substring(0, SKEY_LENGTH);

            byte[] buffer = null;
            // Output layout is the IV followed by the ciphertext; DecryptBinary relies on that
            // order.
            using (SymmetricCryptographer symcra = new SymmetricCryptographer(secretkey))
            {
                buffer = symcra.Encrypt(plainbytes);
            }
            return System.Convert.ToBase64String(buffer);
        }

        /// <summary>
        /// Decrypts the encrypted text with a secret key.
        /// </summary>
        /// <param name="ciphertext">The encrypted text.</param>
        /// <param name="secretkey">The secret key.</param>
        /// <returns>The plain text.</returns>
        public static string Decrypt(string ciphertext, string secretkey)
        {
            // Null comes back only for null or empty input; bad base64 or a wrong key throws
            // instead.
            var buffer = DecryptBinary(ciphertext, secretkey);
            if (buffer == null)
            {
                return null;
            }

            return System.Text.Encoding.Unicode.GetString(buffer);
        }

        /// <summary>
        /// Decrypts the encrypted text with a secret key.
        /// </summary>
        /// <param name="ciphertext">The encrypted text.</param>
        /// <param name="secretkey">The secret key.</param>
        /// <returns>The plain data.</returns>
        public static byte[] DecryptBinary(string ciphertext, string secretkey)
        {
            if (string.IsNullOrEmpty(ciphertext))
            {
                return null;
            }

            if (secretkey == null)
                throw new System.ArgumentNullException("secretkey");

            // Same normalisation as EncryptBinary; any difference here means ciphertext produced
            // there no longer decrypts.
            if (secretkey.Length < SKEY_LENGTH)
                secretkey = secretkey.PadRight(SKEY_LENGTH, '0');

            if (secretkey.Length > SKEY_LENGTH)
                secretkey = secretkey.Substring(0, SKEY_LENGTH);

            var encryptedBinary = System.Convert.FromBase64String(ciphertext);

            byte[] buffer = null;
            using (SymmetricCryptographer symcra = new SymmetricCryptographer(secretkey))
            {
                buffer = symcra.Decrypt(encryptedBinary);
            }

            return buffer;
        }

        /// <summary>
        /// Creates a one-way hash with salted plain text using SHA256.
        /// </summary>
        /// <param name="plaintext">A plain text to be hashed.</param>
        /// <returns>A base64encoded text of a combined with salt hashed binary.</returns>
        public static string CreateHash(string plaintext)
        {
            // Each call draws a new random salt, so hashing the same text twice gives different
            // strings. Check with CompareHash, never by string equality.
            if (plaintext == null)
                throw new System.ArgumentNullException("plaintext");

            var plaintextBinary = System.Text.Encoding.Unicode.GetBytes(plaintext);
            // Result is 16 salt bytes followed by the 32-byte SHA-256 digest of salt plus text: 48
            // bytes, 64 base64 characters.
            var hashedbinary = CreateHashWithSalt(plaintextBinary, null);
            return System.Convert.ToBase64String(hashedbinary);
        }

        /// <summary>
        /// Compares the plaintext with the one-way hashed text.
        /// </summary>
        /// <param name="plaintext">The plain text.</param>
        /// <param name="hashedtext">The one-way hashed text.</param>
        /// <returns>True if the plaintext equals to hashedtext. Otherwise,
        /// returns false.</returns>
        public static bool CompareHash(string plaintext, string hashedtext)
        {
            if (plaintext == null)
                throw new System.ArgumentNullException("plaintext");

            if (hashedtext == null)
                throw new System.ArgumentNullException("hashedtext");

            var hashedbinary = System.Convert.FromBase64String(hashedtext);
            // If the stored value is 16 bytes or shorter, no salt is found, a fresh random one is
            // drawn, and the comparison comes out false rather than throwing.
            var salt = ExtractSalt(hashedbinary);

            var plaintextBinary = System.Text.Encoding.Unicode.GetBytes(plaintext);
            var newhashedbinary = CreateHashWithSalt(plaintextBinary, salt);

            // Cleared only after rehashing, because the new hash is built with this salt.
            CryptographyUtility.ZeroOutBytes(salt);

            // The recomputed value carries the same salt prefix, so the whole arrays are compared,
            // salt included.
            return CryptographyUtility.CompareBytes(newhashedbinary, hashedbinary);
        }

        /// <summary>
        /// A null salt means draw one; a given salt is reused so CompareHash reproduces the stored
        /// value. Salt is passed by ref so a newly drawn one reaches AddSaltToHash.
        /// </summary>
        private static byte[] CreateHashWithSalt(byte[] plaintext, byte[] salt)
        {
            // add a salt byte[] before plaintext byte[].
            AddSaltToPlainText(ref salt, ref plaintext);

            byte[] hashedtext = null;

            // hash the plain text.
            using (SHA256 algorithm = new SHA256Managed())
            {
                hashedtext = algorithm.ComputeHash(plaintext);
            }

            // add a salt byte[] before hashed byte[].
            AddSaltToHash(salt, ref hashedtext);
            return hashedtext;
        }

        /// <summary>
        /// Returns null when the input is no longer than the salt, which the caller treats as no
        /// salt.
        /// </summary>
        private static byte[] ExtractSalt(byte[] hashedtext)
        {
            byte[] bytes = null;

            if (hashedtext.Length > SKEY_LENGTH)
            {
                bytes = new byte[SKEY_LENGTH];
                System.Buffer.BlockCopy(hashedtext, 0, bytes, 0, SKEY_LENGTH);
            }

            return bytes;
        }

        private static void AddSaltToHash(byte[] salt, ref byte[] hash)
        {
            hash = CryptographyUtility.CombineBytes(salt, hash);
        }

        private static void AddSaltToPlainText(ref byte[] salt, ref byte[] plaintext)
        {
            if (salt == null)
            {
                salt = CryptographyUtility.GetRandomBytes(SALT_LENGTH);
            }

            plaintext = CryptographyUtility.CombineBytes(salt, plaintext);
        }
    }

    /// <summary>
    /// This class contains a cryptography functionality.
    /// </summary>
    internal class SymmetricCryptographer : System.IDisposable
    {
        /// <summary>
        /// RijndaelManaged with its default 128-bit block, so the IV is 16 bytes. After Dispose the
        /// algorithm is null and Encrypt or Decrypt would fail.
        /// </summary>
        private SymmetricAlgorithm algorithm;
        private byte[] key;

        /// <summary>
        /// Initializes a new instance of the SymmetricCryptographer class.
        /// </summary>
        /// <param name="key">The cipher key.</param>
        public SymmetricCryptographer(string key)
        {
            if (key == null)
                throw new System.ArgumentNullException("key");

            // 16 characters encode to 32 bytes. A key that is not 16, 24 or 32 bytes is rejected
            // by the Key setter.
            this.key = System.Text.Encoding.Unicode.GetBytes(key);
            this.algorithm = new System.Security.Cryptography.RijndaelManaged();
        }

        /// <summary>
        /// Releases all managed and unmanaged resources.
        /// </summary>
        ~SymmetricCryptographer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by the SymmetricCryptographer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by an instance of the SymmetricCryptographer.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.algorithm != null)
            {
                this.algorithm.Clear();
                this.algorithm = null;
            }
        }

        /// <summary>
        /// Encrypts the text using SymmetricAlgorithm.
        /// The result is included the plaintext and salt.
        /// </summary>
        /// <param name="plaintext">The plaintext.</param>
        /// <returns>Returns the encyrpted text.</returns>
        public byte[] Encrypt(byte[] plaintext)
        {
            byte[] ciphertext = null;
            byte[] encryptedBytes = null;
            this.algorithm.Key = this.key;

            using (System.Security.Cryptography.ICryptoTransform te = this.algorithm.CreateEncryptor())
            {
                encryptedBytes = Transform(te, plaintext);
            }

            // The IV goes in front of the ciphertext so Decrypt can recover it. Example: 20
            // plaintext bytes pad to 32, plus 16 IV bytes gives 48.
            ciphertext = new byte[this.IVLength + encryptedBytes.Length];
            System.Buffer.BlockCopy(this.algorithm.IV, 0, ciphertext, 0, this.IVLength);
            System.Buffer.BlockCopy(encryptedBytes, 0, ciphertext, this.IVLength, encryptedBytes.Length);

            CryptographyUtility.ZeroOutBytes(this.algorithm.Key);
            return ciphertext;
        }

        /// <summary>
        /// Decrypts the text using SymmetricAlgorithm.
        /// </summary>
        /// <param name="encryptedText">The text to be decrypted.</param>
        /// <returns>An array of the decrypted bytes.</returns>
        public byte[] Decrypt(byte[] encryptedText)
        {
            byte[] plainbytes = null;
            // ExtractIV sets the IV on the algorithm, which has to happen before CreateDecryptor.
            byte[] bytes = ExtractIV(encryptedText);

            this.algorithm.Key = this.key;

            using (System.Security.Cryptography.ICryptoTransform transform = this.algorithm.CreateDecryptor())
            {
                plainbytes = Transform(transform, bytes);
            }

            CryptographyUtility.ZeroOutBytes(algorithm.Key);
            return plainbytes;
        }

        private static byte[] Transform(System.Security.Cryptography.ICryptoTransform transform, byte[] buffer)
        {
            return CryptographyUtility.Transform(transform, buffer);
        }

        private int IVLength
        {
            get
            {
                if (this.algorithm.IV == null)
                {
                    this.algorithm.GenerateIV();
                }

                return this.algorithm.IV.Length;
            }
        }

        private byte[] ExtractIV(byte[] encryptedText)
        {
            byte[] ivbytes = new byte[this.IVLength];

            // Shortest accepted input is the IV plus one byte. A wrong key or damaged bytes
            // usually fail later, at padding removal, with a CryptographicException.
            if (encryptedText.Length < this.IVLength + 1)
            {
                throw new System.Security.Cryptography.CryptographicUnexpectedOperationException();
            }

            byte[] encrypedbytes = new byte[encryptedText.Length - this.IVLength];

            System.Buffer.BlockCopy(encryptedText, 0, ivbytes, 0, this.IVLength);
            System.Buffer.BlockCopy(encryptedText, this.IVLength, encrypedbytes, 0,
                                                                encrypedbytes.Length);

            this.algorithm.IV = ivbytes;
            return encrypedbytes;
        }
    }

    /// <summary>
    /// This is a utility class for cryptology.
    /// </summary>
    internal static class CryptographyUtility
    {
        /// <summary>
        /// Comparies two given byte arraies.
        /// </summary>
        /// <param name="byte1">The target byte array.</param>
        /// <param name="byte2">The base byte array.</param>
        /// <returns>True if target byte array is equals to the base one.
        /// Otherwise, returns false.</returns>
        public static bool CompareBytes(byte[] byte1, byte[] byte2)
        {
            // Null on either side counts as not equal, even when both are null.
            if ((byte1 == null) || (byte2 == null))
            {
                return false;
            }

            if (byte1.Length != byte2.Length)
            {
                return false;
            }

            bool issame = true;
            for (int i = 0; i < byte1.Length; ++i)
            {
                if (byte1[i] != byte2[i])
                {
                    issame = false;
                    break;
                }
            }

            return issame;
        }

        /// <summary>
        /// Combines two byte arrays by joining.
        /// </summary>
        /// <param name="buffer1">A byte array.</param>
        /// <param name="buffer2">Another byte array.</param>
        /// <returns>A combined byte array.</returns>
        public static byte[] CombineBytes(byte[] buffer1, byte[] buffer2)
        {
            // Neither argument may be null.
            byte[] buffer = new byte[buffer1.Length + buffer2.Length];

            System.Buffer.BlockCopy(buffer1, 0, buffer, 0, buffer1.Length);
            System.Buffer.BlockCopy(buffer2, 0, buffer, buffer1.Length, buffer2.Length);

            return buffer;
        }

        /// <summary>
        /// Creates a random-number sequence of a specified size.
        /// </summary>
        /// <param name="size">A size of the random-number sequence.</param>
        /// <returns>A random-number sequence of a specified size.</returns>
        public static byte[] GetRandomBytes(int size)
        {
            byte[] salt = new byte[size];

            GetRandomBytes(salt);

            return salt;
        }

        /// <summary>
        /// Fills the array bytes with cryptography-quality random values.
        /// </summary>
        /// <param name="bytes">An array of a random-number sequence.</param>
        public static void GetRandomBytes(byte[] bytes)
        {
            // Cryptographic generator rather than System.Random, since these bytes serve as salts.
            System.Security.Cryptography.RandomNumberGenerator.Create().GetBytes(bytes);
        }

        /// <summary>
        /// Clears the bytes.
        /// </summary>
        /// <param name="bytes">The byte array to be zero-out.</param>
        public static void ZeroOutBytes(byte[] bytes)
        {
            if (bytes == null)
            {
                return ;
            }

            System.Array.Clear(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Executes the transformation for a target byte array.
        /// </summary>
        /// <param name="transform">The method of transformation.</param>
        /// <param name="buffer">The byte array to be transformed.</param>
        /// <returns>The transformed byte array.</returns>
        internal static byte[] Transform(System.Security.Cryptography.ICryptoTransform transform, byte[] buffer)
        {
            byte[] encyrptedbytes = null;

            using (MemoryStream ms = new MemoryStream())
            using (CryptoStream stream = new CryptoStream(ms, transform, CryptoStreamMode.Write))
            {
                stream.Write(buffer, 0, buffer.Length);
                // FlushFinalBlock writes the last padded block; reading the stream before it would
                // drop the tail.
                stream.FlushFinalBlock();
                encyrptedbytes = ms.ToArray();
            }

            return encyrptedbytes;
        }
    }
}
