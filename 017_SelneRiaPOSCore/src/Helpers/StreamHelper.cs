using System.IO;
using System.Text;

namespace SelneRia.POS.Core.Helpers
{
    /// <summary>
    /// Turns markup kept as text (the [Layout] and [Panel] rows) into a stream for XamlReader.
    /// </summary>
    public static class StreamHelper
    {
        public static Stream GenerateStreamFromString(string value)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(value ?? string.Empty));
        }
    }
}
