/*
 * Encodes and decodes the classic compressed string: a 4-byte length of the UTF-8 text, followed
 * by the GZip bytes, all Base64-encoded. Null, empty or whitespace input is returned unchanged by
 * both methods.
 */
namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Helpers;

using System;
using System.IO;
using System.IO.Compression;
using System.Text;

public static class ClassicCompressHelper
{
    public static string CompressString(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return text;
        }

        byte[] buffer = Encoding.UTF8.GetBytes(text);
        var ms = new MemoryStream();
        // leaveOpen is true so the stream can still be read after disposing the GZip stream, which
        // writes the remaining compressed data.
        using (var zip = new GZipStream(ms, CompressionMode.Compress, true))
        {
            zip.Write(buffer, 0, buffer.Length);
        }

        ms.Position = 0;

        var compressed = new byte[ms.Length];
        ms.Read(compressed, 0, compressed.Length);

        var gzBuffer = new byte[compressed.Length + 4];
        System.Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
        // The prefix is the uncompressed byte count in the machine's byte order, placed before the
        // compressed bytes that were copied in at offset 4.
        System.Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
        return Convert.ToBase64String(gzBuffer);
    }

    public static string DecompressString(string compressedText)
    {
        if (string.IsNullOrWhiteSpace(compressedText))
        {
            return compressedText;
        }

        byte[] gzBuffer = Convert.FromBase64String(compressedText);
        using (var ms = new MemoryStream())
        {
            // The prefix sizes the output buffer; the loop keeps reading because Read may return
            // fewer bytes than requested, and it stops at the buffer size or at end of stream.
            int msgLength = BitConverter.ToInt32(gzBuffer, 0);
            ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

            var buffer = new byte[msgLength];

            ms.Position = 0;
            using (var zip = new GZipStream(ms, CompressionMode.Decompress))
            {
                int offset = 0;
                int read;
                while (offset < buffer.Length && (read = zip.Read(buffer, offset, buffer.Length - offset)) > 0)
                {
                    offset += read;
                }
            }

            return Encoding.UTF8.GetString(buffer);
        }
    }
}
