namespace SelneRia.POS.Core.Shared.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text cut to at most maxLength characters; null stays null.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            return value == null || value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
