using System;
using System.Globalization;

namespace MELDADEX.Framework.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// A value as the text a job carries: invariant, dates as ISO 8601, booleans as 1 or 0,
        /// enums as their number, bytes as Base64; null for null and DBNull.
        /// </summary>
        public static string GetStringValue(this object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return null;
                case DateTime date:
                    return date.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
                case bool flag:
                    return flag ? "1" : "0";
                case Enum enumValue:
                    return Convert.ToInt64(enumValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case byte[] bytes:
                    return Convert.ToBase64String(bytes);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
