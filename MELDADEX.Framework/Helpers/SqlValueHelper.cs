using System;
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
        public static string ToSQLString(this decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A double in invariant culture, round-trippable ("0.1", never "0,1").
        /// </summary>
        public static string ToSQLString(this double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date and time as ISO 8601 ("2024-05-01T13:30:00.000"), which SQL Server reads the same
        /// way whatever its language.
        /// </summary>
        public static string ToSQLString(this DateTime value)
        {
            return value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Text to put between single quotes in a statement: each quote doubled.
        /// </summary>
        public static string QualifyStringValueForQuery(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
