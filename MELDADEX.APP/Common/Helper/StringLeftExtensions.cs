namespace MELDADEX.APP.Common.Helper
{
    /// <summary>
    /// Shortens text to a column's size.
    /// </summary>
    public static class StringLeftExtensions
    {
        /// <summary>
        /// The text as it is when it fits in length characters; else its start with the
        /// continuation appended, length characters in all ("Main Street Store", 10, "..." gives
        /// "Main St..."). Null stays null.
        /// </summary>
        public static string SafeLeft(this string text, int length, string continuation)
        {
            if (text == null || text.Length <= length) return text;
            continuation = continuation ?? string.Empty;
            if (continuation.Length >= length) return text.Substring(0, length);
            return text.Substring(0, length - continuation.Length) + continuation;
        }
    }
}
