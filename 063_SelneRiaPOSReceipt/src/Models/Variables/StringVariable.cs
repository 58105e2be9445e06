/*
 * A named string variable whose value is escaped once, when the variable is created, through
 * FormatString.
 */
using System.Web;

namespace SelneRia.POS.Receipt.Models.Variables
{
    internal class StringVariable : VariableBase<string>
    {
        public StringVariable(string name, string value)
            : base(name, FormatString(value))
        {
        }
        public static string FormatString(string value)
        {
            // A null value fails at this first Replace.
            value = value.Replace("(", "&#40;");
            value = value.Replace(")", "&#41;");
            value = value.Replace("*", "&#42;");
            value = value.Replace("+", "&#43;");
            value = value.Replace("-", "&#45;");
            value = value.Replace("/", "&#47;");
            value = value.Replace("|", "&#124;");
            // Characters such as < and > become HTML entities here. The & of each numeric entity
            // added above becomes &amp; as well.
            value = HttpUtility.HtmlEncode(value);
            // Undoes the &amp; produced by HtmlEncode. For example, "a-b" becomes "a&#45;b", then
            // "a&amp;#45;b", then "a&#45;b" again. An & that was in the input also ends up as a
            // bare &.
            value = value.Replace("&amp;", "&");
            return value;
        }
    }
}
