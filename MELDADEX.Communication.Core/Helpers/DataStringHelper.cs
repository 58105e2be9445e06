using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace MELDADEX.Communication.Core.Helpers
{
    /// <summary>
    /// Packs the text that central and the stores send each other: UTF-8, gzip, then Base64.
    /// </summary>
    public static class DataStringHelper
    {
        public static string Compress(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// An object (a business object) packed as its JSON.
        /// </summary>
        public static string Compress(object value)
        {
            return Compress(Newtonsoft.Json.JsonConvert.SerializeObject(value));
        }

        public static string Decompress(string compressedText)
        {
            using (var input = new MemoryStream(Convert.FromBase64String(compressedText)))
            using (var gzip = new GZipStream(input, CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// True when the text is Base64 whose bytes start with the gzip header (1F 8B).
        /// </summary>
        public static bool IsCompressed(string text)
        {
            if (string.IsNullOrWhiteSpace(text) || text.Length % 4 != 0)
            {
                return false;
            }
            try
            {
                var bytes = Convert.FromBase64String(text);
                return bytes.Length > 2 && bytes[0] == 0x1F && bytes[1] == 0x8B;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
