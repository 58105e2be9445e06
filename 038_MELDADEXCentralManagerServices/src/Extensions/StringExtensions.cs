/*
 * Small string helpers: Args is string.Format with the string as template, ToTitleCase uses the
 * current thread's culture, and ToSentenceCase splits camel-cased words.
 */
using System.Text.RegularExpressions;
using System.Threading;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class StringExtensions
    {
        public static string Args(this string template, params object[] args)
        {
            return string.Format(template, args);
        }
        public static string ToTitleCase(this string str)
        {
            return System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(str);
        }

        public static string ToSentenceCase(this string str)
        {
            // A space goes before each capital that follows a lower-case letter, and that capital
            // is lowered: "AccountGroupCode" becomes "Account group code".
            return Regex.Replace(str, "[a-z][A-Z]", m => $"{m.Value[0]} {char.ToLower(m.Value[1])}");
        }
    }
}
