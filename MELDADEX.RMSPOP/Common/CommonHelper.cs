namespace MELDADEX.RMSPOP.Common
{
    /// <summary>
    /// Helpers for number masks such as "ITM-####", whose trailing placeholders take the number.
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
    }
}
