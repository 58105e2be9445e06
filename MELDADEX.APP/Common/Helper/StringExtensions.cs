namespace MELDADEX.APP.Common.Helper
{
    /// <summary>
    /// String helpers for text that goes into a SQL statement or filter expression.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Doubles each single quote, as a quoted literal needs ("O'Neil" becomes "O''Neil").
        /// </summary>
        public static string ToEscapedSigleQuoteString(this string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }
    }
}
