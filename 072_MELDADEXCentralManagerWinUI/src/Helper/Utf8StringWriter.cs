using System.IO;
using System.Text;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    /// <summary>
    /// A string writer that declares UTF-8, so that serialized XML names utf-8 in its header.
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
