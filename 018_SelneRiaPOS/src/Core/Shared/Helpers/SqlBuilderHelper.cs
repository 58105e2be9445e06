/*
 * Formats decimals, doubles and dates as culture-independent text for building SQL statements, so
 * the output does not change with the machine's regional settings.
 */
using System;
using System.Globalization;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class SqlBuilderHelper
    {
        private static NumberFormatInfo SQLDecimalFormatInfo = new NumberFormatInfo()
        {
            NumberDecimalSeparator = ".",
            NumberGroupSeparator = ","
        };

        private static string SQLDateTimeFormatInfo = "yyyy-MM-dd HH:mm:ss";

        public static string ToSQLString(this Decimal source)
        {
            // The pattern keeps at most ten decimal places, drops trailing zeros and adds no
            // grouping, so 1234.50m becomes "1234.5".
            return string.Format(SQLDecimalFormatInfo, "{0:0.##########}", source);
        }

        public static string ToSQLString(this double source)
        {
            return string.Format(SQLDecimalFormatInfo, "{0:0.##########}", source);
        }

        public static string ToSQLString(this DateTime source)
        {
            return source.ToString(SQLDateTimeFormatInfo, CultureInfo.InvariantCulture);
        }
    }
}
