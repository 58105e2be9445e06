namespace MELDADEX.RMSPOP.Common
{
    /// <summary>
    /// Helpers for number masks such as "ITM-####", whose trailing placeholders take the number,
    /// and for e-mail addresses.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// How many placeholder characters end the format: 4 for ("#", "ITM-####").
        /// </summary>
        public static int GetNumberSubStringFromRight(string placeholder, string format)
        {
            int count = 0;
            if (string.IsNullOrEmpty(placeholder) || string.IsNullOrEmpty(format))
                return count;
            while (format.Length - (count + 1) * placeholder.Length >= 0
                && format.Substring(format.Length - (count + 1) * placeholder.Length, placeholder.Length) == placeholder)
                count++;
            return count;
        }

        /// <summary>
        /// Whether the text has the form of an e-mail address (name@domain.tld or name@[ip]);
        /// null throws.
        /// </summary>
        public static bool ValidateEmailAddress(string inputEmail)
        {
            var regex = new System.Text.RegularExpressions.Regex(@"^([a-zA-Z0-9_\-\.\+\']+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            return regex.IsMatch(inputEmail);
        }
    }
}
