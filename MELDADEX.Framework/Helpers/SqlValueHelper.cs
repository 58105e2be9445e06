using System.Globalization;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Writes values as T-SQL literals.
    /// </summary>
    public static class SqlValueHelper
    {
        /// <summary>
        /// A decimal in invariant culture ("12.5", never "12,5"), whatever the machine's culture.
        /// </summary>
        public static string ToSQLString(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
