using System.Globalization;

namespace MELDADEX.Framework.SQL
{
    /// <summary>
    /// Decimals as SQL literals: invariant, with a dot, whatever the user's culture.
    /// </summary>
    public static class DecimalHelper
    {
        public static string ToSQLString(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
