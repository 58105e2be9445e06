// Stand-in for Telerik UI for WPF: the compressing streams of Telerik.Windows.Zip, on System.IO.Compression's Deflate.
using System.IO;
using System.IO.Compression;

namespace Telerik.Windows.Zip
{
    public enum ZipCompression
    {
        Stored,
        Deflated,
    }

    /// <summary>Compresses what is written into the stream it wraps.</summary>
    public class ZipOutputStream : DeflateStream
    {
        public ZipOutputStream(Stream baseStream, ZipCompression compression)
            : base(baseStream, compression == ZipCompression.Stored ? CompressionLevel.NoCompression : CompressionLevel.Optimal, true)
        {
        }
    }

    /// <summary>Decompresses what is read from the stream it wraps.</summary>
    public class ZipInputStream : DeflateStream
    {
        public ZipInputStream(Stream baseStream)
            : base(baseStream, CompressionMode.Decompress, true)
        {
        }
    }
}
