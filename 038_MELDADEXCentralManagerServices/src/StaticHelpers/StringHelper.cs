namespace MELDADEX.Central.Manager.Services.StaticHelpers
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Extension the String class
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Verify string contains special chars
        /// Special chars: *?<>"|
        /// </summary>
        public static bool IsExistSpecialChar(this string str)
        {
            // Null, empty or whitespace-only input counts as having no special characters.
            if (string.IsNullOrWhiteSpace(str))
                return false;

            // The class matches any one of * ? < > " |, and a single occurrence is enough.
            var regex = new Regex("[*?<>\"|]");
            var response = regex.Matches(str);

            if (response.Count > 0)
                return true;

            return false;
        }
    }
}
