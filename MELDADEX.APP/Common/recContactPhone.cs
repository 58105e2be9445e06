/*
 * Splits a phone text into country, area, number and extension with one regular expression, and
 * joins the parts back together while skipping any that are missing.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A phone number in its parts, read from and written as the usual text form
    /// "+country (area) number x extension", e.g. "+44 (20) 7946 0018 x12". Each part may be
    /// missing.
    /// </summary>
    public class recContactPhone
    {
        /// <summary>
        /// For example, "+1 (555) 123-4567 x89" gives c "1", a "555", n "123-4567" and x "89". The
        /// group n is lazy, so a trailing extension and spaces are left to the groups after it.
        /// </summary>
        private static readonly Regex Format = new Regex(
            @"^\s*(?:\+(?<c>\d+)\s*)?(?:\((?<a>[^)]*)\)\s*)?(?<n>.*?)(?:\s*x\s*(?<x>\S+))?\s*$",
            RegexOptions.IgnoreCase);

        public string Country { get; set; }

        public string Area { get; set; }

        public string Number { get; set; }

        public string Extension { get; set; }

        public string Text
        {
            get
            {
                var sb = new StringBuilder();
                // For example, Country "44" and Number "555" with no Area or Extension give "+44
                // 555". Trim removes the space left after the country or area when nothing follows
                // it.
                if (!string.IsNullOrEmpty(Country)) sb.Append('+').Append(Country).Append(' ');
                if (!string.IsNullOrEmpty(Area)) sb.Append('(').Append(Area).Append(") ");
                if (!string.IsNullOrEmpty(Number)) sb.Append(Number);
                if (!string.IsNullOrEmpty(Extension)) sb.Append(" x").Append(Extension);
                return sb.ToString().Trim();
            }
            set
            {
                // A null value is read as empty text. A failed match leaves every group
                // unsuccessful, so nothing throws: Country, Area and Extension become null and
                // Number becomes empty.
                Match m = Format.Match(value ?? string.Empty);
                Country = m.Groups["c"].Success ? m.Groups["c"].Value : null;
                Area = m.Groups["a"].Success ? m.Groups["a"].Value.Trim() : null;
                Number = m.Groups["n"].Value.Trim();
                Extension = m.Groups["x"].Success ? m.Groups["x"].Value : null;
            }
        }
    }
}
