/*
 * Converts text to and from a Base64 string that holds a Deflate-compressed Telerik zip stream,
 * and checks whether a string looks like such output. Compress and Decompress invert each other
 * for any text. Decompress and IsCompressed turn failures into an empty string or false instead of
 * throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Telerik.Windows.Zip;

namespace SelneRia.POS.Core.Shared.ZipArchive
{
    public static class ZipArchive
    {
        /// <summary>
        /// Компрессия текста в Base64
        /// </summary>
        /// <param name="text">Исходный текст</param>
        /// <returns>Сжатый текст(Base64)</returns>
        public static string Compress(string text)
        {
            using (var mSCompressed = new MemoryStream())
            using (var zipArchive = new ZipOutputStream(mSCompressed, ZipCompression.Deflated))
            {
                // Disposing the writer first pushes all text through the zip stream into the
                // memory stream; reading the bytes before that would miss what is still buffered.
                using (var sw = new StreamWriter(zipArchive))
                {
                    sw.Write(text);
                }
                // MemoryStream.ToArray still works after the disposal above has closed the stream.
                return Convert.ToBase64String(mSCompressed.ToArray());
            }
        }
        
        /// <summary>
        /// Декомпрессия(Base64)
        /// </summary>
        /// <param name="text">Сжатый текст(Base64)</param>
        /// <returns>Расжатый текст</returns>
        public static string Decompress(string text)
        {
            try
            {
                using (var mSCompressed = new MemoryStream(Convert.FromBase64String(text)))

                using (var zipArchive = new ZipInputStream(mSCompressed))
                using (var sr = new StreamReader(zipArchive, new UTF8Encoding()))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception) // что ничего не сломалося.
            {
                // Bad Base64 and bad compressed data both give an empty string, the same result as
                // decompressing the output of Compress(""), so callers cannot tell them apart.
                return string.Empty;
            }
        }
        /// <summary>
        /// Формат строки Base64
        /// </summary>
        /// <param name="text">Строка которую нужно проверить</param>
        /// <returns>Сжата или нет</returns>
        public static bool IsCompressed(string text)
        {
            if (IsBase64String(text))
            {
                using (var mSCompressed = new MemoryStream(Convert.FromBase64String(text)))
                {
                    try
                    {
                        using (var zipArchive = new ZipInputStream(mSCompressed))
                        {
                            // A Base64 string that the zip reader opens counts as compressed.
                            return zipArchive.CanRead;
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Это Base 64 строка?
        /// </summary>
        /// <param name="s">Строка для проверки</param>
        /// <returns>True - Это Base64</returns>
        public static bool IsBase64String(string s)
        {
            // Null input throws here. e.g. "QUJD" has length 4 and only Base64 characters, so it
            // passes; "abc" fails the length test; the empty string passes both tests and returns
            // true.
            s = s.Trim();
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }
    }
}
