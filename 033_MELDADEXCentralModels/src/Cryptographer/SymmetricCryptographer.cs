/*
 * Wraps RijndaelManaged for one encryption or decryption of a byte array with a key given as a
 * string. Encrypt returns the IV followed by the ciphertext; Decrypt first splits that IV off and
 * sets it on the algorithm before creating the decryptor, so the IV travels with the data.
 * Cryptographer creates one instance per call inside a using block. CryptographyUtility holds the
 * byte helpers used both here and by Cryptographer's hashing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MELDADEX.Central.Models.Cryptographer
{
    #region SymmetricCryptographer
    class SymmetricCryptographer : IDisposable
    {

        private RijndaelManaged algorithm;
        /// <summary>
        /// UTF-16 bytes of the key string, two per character; Rijndael accepts 16, 24 or 32 bytes,
        /// so only 8, 12 or 16 characters work when assigned to Key.
        /// </summary>
        private byte[] key;

        public SymmetricCryptographer(string key)
        {

            if (key == null)
                throw new ArgumentNullException("key");

           this.key=  Encoding.Unicode.GetBytes(key);
            algorithm = new RijndaelManaged();
        }

        ~SymmetricCryptographer()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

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
            byte[] iv = null;
            byte[] ciphertext = null;


            this.algorithm.Key = key;
            // CreateEncryptor uses the algorithm's current IV, which is the same IV copied in
            // front of the ciphertext below.
            using (ICryptoTransform transform = algorithm.CreateEncryptor())
            {
                ciphertext = Transform(transform, plaintext);
            }


            // This array holds IV plus ciphertext; e.g. 10 characters are 20 bytes, padded to 32,
            // so the result is 16 + 32 = 48 bytes.
            iv = new byte[this.IVLength + ciphertext.Length];
            Buffer.BlockCopy(this.algorithm.IV, 0, iv, 0, this.IVLength);
            Buffer.BlockCopy(ciphertext, 0, iv, this.IVLength, ciphertext.Length);


            CryptographyUtility.ZeroOutBytes(this.algorithm.Key);

            return iv;
        }


        public byte[] Decrypt(byte[] encryptedText)
        {
            byte[] plaintext = null;

            // ExtractIV sets algorithm.IV as a side effect, so it must run before CreateDecryptor.
            byte[] cipher = ExtractIV(encryptedText);

            this.algorithm.Key = key;
            using (ICryptoTransform transform = algorithm.CreateDecryptor())
                plaintext = Transform(transform, cipher);

            CryptographyUtility.ZeroOutBytes(this.algorithm.Key);

            return plaintext;
        }


        private static byte[] Transform(ICryptoTransform transform, byte[] buffer)
        {
            return CryptographyUtility.Transform(transform, buffer);
        }


        private int IVLength
        {
            get
            {
                if (this.algorithm.IV == null)
                    this.algorithm.GenerateIV();
                return this.algorithm.IV.Length;
            }
        }

        private byte[] ExtractIV(byte[] encryptedText)
        {
            byte[] ivBytes = new byte[IVLength];
            // At least one byte must follow the IV; a 16-byte input with the default 16-byte IV
            // throws here.
            if (encryptedText.Length < IVLength + 1)
                throw new CryptographicUnexpectedOperationException();

            byte[] cipherBytes = new byte[encryptedText.Length - IVLength];

            Buffer.BlockCopy(encryptedText, 0, ivBytes, 0, IVLength);

            Buffer.BlockCopy(encryptedText, IVLength, cipherBytes, 0, cipherBytes.Length);

            this.algorithm.IV = ivBytes;

            return cipherBytes;
        }

    }
    #endregion

    static class CryptographyUtility
    {
        /// <summary>
        /// Returns false when either array is null or the lengths differ, and stops at the first
        /// differing byte.
        /// </summary>
        public static bool CompareBytes(byte[] byte1, byte[] byte2)
        {
            if ((byte1 == null) || (byte2 == null))
            {
                return false;
            }
            if (byte1.Length != byte2.Length)
            {
                return false;
            }
            bool flag = true;
            for (int i = 0; i < byte1.Length; i++)
            {
                if (byte1[i] != byte2[i])
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// The result is buffer1 followed by buffer2; a null argument throws NullReferenceException
        /// when its Length is read.
        /// </summary>
        public static byte[] CombineBytes(byte[] buffer1, byte[] buffer2)
        {
            byte[] dst = new byte[buffer1.Length + buffer2.Length];
            Buffer.BlockCopy(buffer1, 0, dst, 0, buffer1.Length);
            Buffer.BlockCopy(buffer2, 0, dst, buffer1.Length, buffer2.Length);
            return dst;
        }

        public static byte[] GetRandomBytes(int size)
        {
            byte[] bytes = new byte[size];
            CryptographyUtility.GetRandomBytes(bytes);
            return bytes;
        }

        public static void GetRandomBytes(byte[] bytes)
        {
            // Fills the array from the platform's cryptographic random number generator.
            RandomNumberGenerator.Create().GetBytes(bytes);
        }

        public static void ZeroOutBytes(byte[] bytes)
        {
            if (bytes != null)
            {
                Array.Clear(bytes, 0, bytes.Length);
            }
        }

        internal static byte[] Transform(ICryptoTransform transform, byte[] buffer)
        {
            byte[] buffer2 = null;
            using (MemoryStream stream = new MemoryStream())
            {
                CryptoStream stream2 = null;
                try
                {
                    stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Write);
                    stream2.Write(buffer, 0, buffer.Length);
                    // FlushFinalBlock adds padding when encrypting and checks and strips it when
                    // decrypting, so a wrong key or damaged data usually throws
                    // CryptographicException here; the memory stream is read only afterwards so
                    // the last block is included.
                    stream2.FlushFinalBlock();
                    buffer2 = stream.ToArray();
                }
                finally
                {
                    if (stream2 != null)
                    {
                        stream2.Close();
                        stream2.Dispose();
                    }
                }
            }
            return buffer2;
        }
    }
}
