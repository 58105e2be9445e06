using System;
using System.Web;

namespace SelneRia.POS.Receipt.Helpers
{
    public static class StringVariableHelper
    {
        /// <summary>
        /// "(a|b)" becomes "&amp;#40;a&amp;amp;#124;b&amp;#41;", and "A&amp;B" comes back as
        /// "A&amp;B".
        /// </summary>
        public static string FormatString(this string value)
        {
            string str = HttpUtility.HtmlDecode(value);
            // Ampersands are doubled first so the later "&amp;" to "&" step turns them back into
            // "&amp;".
            str = str.Replace("&", "&amp;");
            str = str.Replace("(", "&#40;");
            str = str.Replace(")", "&#41;");
            str = str.Replace("*", "&#42;");
            str = str.Replace("+", "&#43;");
            str = str.Replace("-", "&#45;");
            str = str.Replace("/", "&#47;");
            str = str.Replace("|", "&#124;");
            // This turns each "&#40;" and similar reference into "&amp;#40;", which the next line
            // turns back.
            str = HttpUtility.HtmlEncode(str);
            str = str.Replace("&amp;", "&");
            // The pipe stays escaped once more, so a single HTML decode still gives "&#124;"
            // rather than a "|" that would split cells.
            str = str.Replace("&#124;", "&amp;#124;");
            return str;
        }
    }
}
