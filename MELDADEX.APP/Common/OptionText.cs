namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Option lists kept as one text, the entries separated by '|' ("Mr.|Mrs.|Ms.").
    /// </summary>
    public static class OptionText
    {
        public const char SEPARATOR = '|';

        /// <summary>
        /// Null for a null or empty text.
        /// </summary>
        public static string[] GetList(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            return text.Split(SEPARATOR);
        }
    }
}
