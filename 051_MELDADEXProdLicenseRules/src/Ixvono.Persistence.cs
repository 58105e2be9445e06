/*
 * Turns strings and bytes into base64 text in three ways: machine-bound protection with Windows
 * DPAPI, password-based Rijndael encryption, and salted SHA-256 hashes. For the password path,
 * Cryptographer fixes the key at 16 characters and hands bytes to RijndaelCipher. RijndaelCipher
 * puts the IV in front of the cipher bytes, then splits it off again to decrypt. ByteHelpers
 * supplies the stream transform, concatenation, random bytes and byte comparison used by both
 * classes. All text is converted with UTF-16 (Encoding.Unicode), so the decrypting side must use
 * the same encoding.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace MELDADEX.ProdLicense.Rules
{
    public static class Cryptographer
    {

        private const int saltSize = 16;
        private const int hashSize = 16;

        /// <summary>
        /// Protects the specified plaintext.
        /// </summary>
        /// <param name="plaintext">The plaintext.</param>
        public static string Protect(string plaintext)
        {
            var data = Encoding.Unicode.GetBytes(plaintext);
            var entropy = new byte[] { 1, 2, 3, 4, 5 };
            // LocalMachine scope ties the result to this computer; any account on it can
            // unprotect, but another machine cannot. Unprotect must pass the same entropy bytes or
            // decryption fails.
            var encrypt = ProtectedData.Protect(data, entropy, DataProtectionScope.LocalMachine);
            var ciphertext = Convert.ToBase64String(encrypt);
            return ciphertext;
        }

        /// <summary>
        /// Unprotects the specified cipher text.
        /// </summary>
        /// <param name="ciphertext">The cipher text.</param>
        public static string Unprotect(string ciphertext)
        {
            var data = Convert.FromBase64String(ciphertext);
            var entropy = new byte[] { 1, 2, 3, 4, 5 };
            var decrypt = ProtectedData.Unprotect(data, entropy, DataProtectionScope.LocalMachine);
            var plaintext = Encoding.Unicode.GetString(decrypt);
            return plaintext;
        }

        /// <summary>
        /// Encrypts the specified plaintext.
        /// </summary>
        /// <param name="plaintext">The plaintext.</param>
        /// <param name="secretkey">The secretkey.</param>
        public static string Encrypt(string plaintext, string secretkey)
        {
            // A null plaintext passes straight through as null, matching Decrypt, which returns
            // null for null or empty input.
            return plaintext == null ? null : EncryptBinary(Encoding.Unicode.GetBytes(plaintext), secretkey);
        }

        /// <summary>
        /// Encrypts the binary.
        /// </summary>
        /// <param name="plainbytes">The plainbytes.</param>
        /// <param name="secretkey">The secretkey.</param>
        public static string EncryptBinary(byte[] plainbytes, string secretkey)
        {
            if (plainbytes == null) return null;
            if (secretkey == null) throw new ArgumentNullException("secretkey");
            // Normalises the key to exactly 16 characters, e.g. "abc" becomes "abc0000000000000".
            // Keys that agree in their first 16 characters give identical results.
            if (secretkey.Length < hashSize)
                secretkey = secretkey.PadRight(hashSize, '0');
            if (secretkey.Length > hashSize)
                secretkey = secretkey.Substring(0, hashSize);
            byte[] cipherbytes;
            // The 16 characters become 32 UTF-16 bytes in RijndaelCipher, so a 256-bit key.
            using (var ciphermachine = new RijndaelCipher(secretkey))
                cipherbytes = ciphermachine.EncryptBytes(plainbytes);
            // Output is IV followed by cipher bytes. A 10-character string is 20 bytes,
            // PKCS7-padded to 32, plus a 16-byte IV gives 48 bytes, or 64 base64 characters.
            var ciphertext = Convert.ToBase64String(cipherbytes);
            return ciphertext;
        }

        /// <summary>
        /// Decrypts the specified cipher text.
        /// </summary>
        /// <param name="ciphertext">The cipher text.</param>
        /// <param name="secretkey">The secretkey.</param>
        public static string Decrypt(string ciphertext, string secretkey)
        {
            var plainbytes = DecryptBinary(ciphertext, secretkey);
            return plainbytes == null ? null : Encoding.Unicode.GetString(plainbytes);
        }

        /// <summary>
        /// Decrypts the binary.
        /// </summary>
        /// <param name="ciphertext">The ciphertext.</param>
        /// <param name="secretkey">The secretkey.</param>
        public static byte[] DecryptBinary(string ciphertext, string secretkey)
        {
            if (string.IsNullOrEmpty(ciphertext)) return null;
            if (secretkey == null) throw new ArgumentNullException("secretkey");
            // The key must be normalised exactly as in EncryptBinary, or the derived key differs
            // and decryption fails.
            if (secretkey.Length < hashSize)
                secretkey = secretkey.PadRight(hashSize, '0');
            if (secretkey.Length > hashSize)
                secretkey = secretkey.Substring(0, hashSize);
            var plainbytes = Convert.FromBase64String(ciphertext);
            byte[] plaintext;
            using (var ciphermachine = new RijndaelCipher(secretkey))
                plaintext = ciphermachine.DecryptBytes(plainbytes);
            return plaintext;
        }

        /// <summary>
        /// Creates the hash.
        /// </summary>
        /// <param name="plaintext">The plaintext.</param>
        public static string CreateHash(string plaintext)
        {
            if (plaintext == null) throw new ArgumentNullException("plaintext");
            var plainbytes = Encoding.Unicode.GetBytes(plaintext);
            // A null salt makes Generate draw a fresh random 16-byte salt.
            var hashbytes = Generate(plainbytes, null);
            // The result holds salt (16 bytes) followed by SHA-256 (32 bytes), 48 bytes in all, so
            // each call on the same text gives different output.
            var hashedtext = Convert.ToBase64String(hashbytes);
            return hashedtext;
        }

        /// <summary>
        /// Compares the hash.
        /// </summary>
        /// <param name="plaintext">The plaintext.</param>
        /// <param name="hashedtext">The hashedtext.</param>
        public static bool CompareHash(string plaintext, string hashedtext)
        {
            if (plaintext == null) throw new ArgumentNullException("plaintext");
            if (hashedtext == null) throw new ArgumentNullException("hashedtext");
            var hashbytes = Convert.FromBase64String(hashedtext);
            // Reuses the stored leading 16-byte salt so the recomputed hash can match. If the
            // stored value has 16 bytes or fewer, the salt is null, Generate adds a random one,
            // and the 48-byte result cannot equal it.
            var salt = GetSalt(hashbytes);
            var plainbytes = Encoding.Unicode.GetBytes(plaintext);
            var newhashbytes = Generate(plainbytes, salt);
            ByteHelpers.ClearBytes(salt);
            return ByteHelpers.BytesEqual(newhashbytes, hashbytes);
        }

        /// <summary>
        /// Hashes salt+plainbytes and returns salt+hash. The first Rebind takes the salt by ref, so
        /// a generated salt is written back and the second call prefixes that same salt.
        /// </summary>
        private static byte[] Generate(byte[] plainbytes, byte[] saltbytes)
        {
            Rebind(ref saltbytes, ref plainbytes);
            byte[] hashbytes;
            using (var hasher = new SHA256Managed())
                hashbytes = hasher.ComputeHash(plainbytes);
            Rebind(saltbytes, ref hashbytes);
            return hashbytes;
        }

        private static byte[] GetSalt(byte[] hashbytes)
        {
            byte[] saltbytes = null;
            if (hashbytes.Length > hashSize)
            {
                saltbytes = new byte[hashSize];
                Buffer.BlockCopy(hashbytes, 0, saltbytes, 0, hashSize);
            }

            return saltbytes;
        }

        private static void Rebind(byte[] pad, ref byte[] src)
        {
            src = ByteHelpers.Concat(pad, src);
        }

        private static void Rebind(ref byte[] pad, ref byte[] src)
        {
            if (pad == null)
            {
                pad = ByteHelpers.GenerateRandomBytes(hashSize);
            }
            src = ByteHelpers.Concat(pad, src);
        }
    }
}

/// <summary>
/// Rijndael with default settings (128-bit block, 16-byte IV) whose output carries its own IV. Each
/// instance holds one key and releases its cipher object once, on Dispose or in the finalizer.
/// </summary>
internal class RijndaelCipher : IDisposable
{
    private RijndaelManaged cryptor;
    private byte[] keyBytes;

    public RijndaelCipher(string password)
    {
        if (password == null) throw new ArgumentNullException("key");

        keyBytes = Encoding.Unicode.GetBytes(password);
        cryptor = new RijndaelManaged();
    }

    ~RijndaelCipher()
    {
        ReleaseResources(false);
    }

    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void ReleaseResources(bool disposing)
    {
        // The null check lets Dispose and the finalizer both run without clearing twice.
        if (cryptor == null) return;
        cryptor.Clear();
        cryptor = null;
    }

    public byte[] EncryptBytes(byte[] cipherbytes)
    {
        byte[] plaintext = null;
        // The key must be set before CreateEncryptor, because the transform captures the current
        // key and IV.
        cryptor.Key = keyBytes;
        using (var hmac = cryptor.CreateEncryptor())
            plaintext = Transform(hmac, cipherbytes);
        var cip = new byte[AliasedIVSize + plaintext.Length];
        // The IV read here is the one the encryptor used, since it was generated on first access
        // and not changed since.
        Buffer.BlockCopy(cryptor.IV, 0, cip, 0, AliasedIVSize);
        Buffer.BlockCopy(plaintext, 0, cip, AliasedIVSize, plaintext.Length);
        ByteHelpers.ClearBytes(cryptor.Key);
        return cip;
    }

    public byte[] DecryptBytes(byte[] cipherbytes)
    {
        // Segregate must run before CreateDecryptor because it loads the stored IV into cryptor.
        var plaintext = Segregate(cipherbytes);
        byte[] plainbytes = null;
        cryptor.Key = keyBytes;
        using (var hmac = cryptor.CreateDecryptor())
            plainbytes = Transform(hmac, plaintext);
        ByteHelpers.ClearBytes(cryptor.Key);
        return plainbytes;
    }

    private static byte[] Transform(ICryptoTransform transform, byte[] data)
    {
        return ByteHelpers.TransformBytes(transform, data);
    }

    private int AliasedIVSize
    {
        get
        {
            // Makes sure an IV exists before its length is read. With the default block size this
            // is always 16.
            if (cryptor.IV == null) cryptor.GenerateIV();
            return cryptor.IV.Length;
        }
    }

    private byte[] Segregate(byte[] data)
    {
        // At least one byte must follow the IV. Anything shorter cannot have come from
        // EncryptBytes and raises a cryptographic exception.
        if (data.Length < AliasedIVSize + 1)
            throw new CryptographicUnexpectedOperationException();
        var cip = new byte[AliasedIVSize];
        var plaintext = new byte[data.Length - AliasedIVSize];
        Buffer.BlockCopy(data, 0, cip, 0, AliasedIVSize);
        Buffer.BlockCopy(data, AliasedIVSize, plaintext, 0, plaintext.Length);
        cryptor.IV = cip;
        return plaintext;
    }
}

internal static class ByteHelpers
{
    public static bool BytesEqual(byte[] src, byte[] dest)
    {
        if (src == null || dest == null)
            return false;
        if (src.Length != dest.Length)
            return false;

        // ORs the XOR of every byte pair, so all bytes are examined whatever the position of the
        // first mismatch.
        var diff = 0;
        for (var i = 0; i < src.Length; i++)
            diff |= src[i] ^ dest[i];
        return diff == 0;
    }

    /// <summary>
    /// Neither argument may be null. Generate ensures the salt is set before either call.
    /// </summary>
    public static byte[] Concat(byte[] src, byte[] dest)
    {
        var r = new byte[src.Length + dest.Length];
        Buffer.BlockCopy(src, 0, r, 0, src.Length);
        Buffer.BlockCopy(dest, 0, r, src.Length, dest.Length);
        return r;
    }

    public static byte[] GenerateRandomBytes(int length)
    {
        var salted = new byte[length];
        FillRandom(salted);
        return salted;
    }

    public static void FillRandom(byte[] salted)
    {
        var rngen = RandomNumberGenerator.Create();
        rngen.GetBytes(salted);
    }

    public static void ClearBytes(byte[] array)
    {
        if (array == null) return;
        Array.Clear(array, 0, array.Length);
    }

    internal static byte[] TransformBytes(ICryptoTransform hmac, byte[] plaintext)
    {
        byte[] cryptsum = null;

        using (var ciphermemory = new MemoryStream())
        {
            CryptoStream cryptstream = null;
            try
            {
                cryptstream = new CryptoStream(ciphermemory, hmac, CryptoStreamMode.Write);
                cryptstream.Write(plaintext, 0, plaintext.Length);
                // FlushFinalBlock writes the padded last block. The buffer is read before the
                // stream is closed, because the final block is only in ciphermemory after this
                // call.
                cryptstream.FlushFinalBlock();
                cryptsum = ciphermemory.ToArray();
            }
            finally
            {
                if (cryptstream != null)
                    cryptstream.Close();
            }
        }
        return cryptsum;
    }
}
