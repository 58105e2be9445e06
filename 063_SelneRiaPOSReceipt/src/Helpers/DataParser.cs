using System;
using System.Globalization;
using System.Linq;

namespace SelneRia.POS.Receipt.Helpers
{
    /// <summary>
    /// Parses and formats against a fixed en-US culture, so stored values do not depend on the
    /// machine's culture.
    /// </summary>
    public static class DataParser
    {
        static IFormatProvider dataSavingCulture;
        /// <summary>
        /// Get the Culture used to save the data. 
        /// <para>All conversions, etc is against this Culture with the primary culture in case of foreign numbers, etc will be used</para>
        /// </summary>
        public static IFormatProvider DataSavingCulture
        {
            get
            {
                // Lazy setup without a lock. Concurrent first reads may each create an equal
                // culture.
                if(dataSavingCulture == null)
                {
                    dataSavingCulture = new CultureInfo("en-US"); 
                }
                return dataSavingCulture;
            }
        }

        /// <summary>
        /// Converts the given string into a type based on the Type passed. 
        /// In order for the conversion to work the given string needs to be in the Culture specified in the calling application
        /// </summary>
        /// <param name="type">Desired Type to convert the data to</param>
        /// <param name="value">the string value to convert</param>
        /// <returns>Collected data</returns>
        public static object ConvertTo(Type type, string value)
        {
            // A null type returns the input string unchanged.
            if (type == null || type == typeof(string))
            {
                return value;
            }

            // Only enum types take this path. A failed parse returns null, not the enum's default.
            if (type.BaseType== typeof(Enum))
            {
                return ToEnum(type, value);
            }

            try
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // Get a non-nullable version of the type
                    if (string.IsNullOrEmpty(value))
                    {
                        // Null or empty gives null for nullable types. Whitespace still goes to
                        // ChangeType.
                        return null;
                    }
                    if (type.GetGenericArguments()[0].IsEnum)
                    {
                        return ToEnum(type.GetGenericArguments()[0], value);
                    }
                    return Convert.ChangeType(value, type.GetGenericArguments()[0], DataSavingCulture);
                }
                else
                {
                    // Parsed in en-US, so "1,234.5" becomes 1234.5 as a double on any machine.
                    return Convert.ChangeType(value, type, DataSavingCulture);
                }
            }
            catch (Exception)
            {
                // Any conversion failure returns the type's default: "abc" as int gives 0, and
                // reference types give null.
                return GetDefault(type);
            }
        }

        /// <summary>
        /// Gets the Defult object with a specified type
        /// </summary>
        /// <param name="t">Type of object defult to get</param>
        /// <returns>object of the passed type</returns>
        public static object GetDefault(Type t)
        {
            // Found by name through reflection, so renaming GetDefaultGeneric breaks this only at
            // runtime.
            return typeof(DataParser)
                .GetMethod("GetDefaultGeneric")
                .MakeGenericMethod(t)
                .Invoke(null, null);
        }

        /// <summary>
        /// Gets the Defult object with a generic type
        /// </summary>
        /// <typeparam name="T">Type of object defult to get</typeparam>
        /// <returns>object of the passed type</returns>
        public static T GetDefaultGeneric<T>()
        {
            return default(T);
        }

        /// <summary>
        /// Converts the object to a string in the data saving culture
        /// </summary>
        /// <param name="value">Object to convert to a string</param>
        /// <returns>a foormatted string with the passed data</returns>
        public static string ToString(Object value)
        {
            if (value is Enum)
            {
                // Enums are written as their number. The unboxing cast requires an int-based enum.
                return string.Format(DataSavingCulture, "{0}", (int)value);
            }
            return string.Format(DataSavingCulture, "{0}", value);
        }

        /// <summary>
        /// Converts the string to a decimal value
        /// </summary>
        /// <param name="value">string value to convert to a decimal</param>
        /// <returns>decimal value or null if the string cannot be converted</returns>
        public static decimal? ToDecimal(string value)
        {
            decimal result;
            // NumberStyles.Any accepts currency, thousands and parentheses: "($1,234.50)" gives
            // -1234.50.
            if (decimal.TryParse(value,NumberStyles.Any, DataSavingCulture, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Converts the string to a double value
        /// </summary>
        /// <param name="value">string value to convert to a double</param>
        /// <returns>double value or null if the string cannot be converted</returns>
        public static double? ToDouble(string value)
        {
            double result = 0;
            if (double.TryParse(value, NumberStyles.Any, DataSavingCulture, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Converts the string to a integer value
        /// </summary>
        /// <param name="value">string value to convert to a integer</param>
        /// <returns>integer value or null if the string cannot be converted</returns>
        public static int? ToInt(string value)
        {
            int result = 0;
            // "1,000" gives 1000 and "1.0" gives 1, but "1.5" fails because of its fraction.
            if (int.TryParse(value, NumberStyles.Any, DataSavingCulture, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Converts the string to a boolean value
        /// </summary>
        /// <param name="value">string value to convert to a boolean</param>
        /// <returns>boolean value or null if the string cannot be converted</returns>
        public static bool? ToBool(string value)
        {
            bool result = false;
            // Accepts only "true" or "false" in any case. "1" and "yes" give null.
            if (bool.TryParse(value, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Converts the string to a Guid value
        /// </summary>
        /// <param name="value">string value to convert to a Guid</param>
        /// <returns>Guid value or null if the string cannot be converted</returns>
        public static Guid? ToGuid(string value)
        {
            Guid result = Guid.Empty;
            if (Guid.TryParse(value, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Converts the string to a DateTime value
        /// </summary>
        /// <param name="value">string value to convert to a DateTime</param>
        /// <returns>DateTime value or null if the string cannot be converted</returns>
        public static DateTime? ToDateTime(string value)
        {
            DateTime result = DateTime.MinValue;
            // en-US order puts the month before the day.
            if (DateTime.TryParse(value, DataSavingCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Converts the string to a specified Enum type value
        /// </summary>
        /// <param name="enumType">Enum type to convert the data to</param>
        /// <param name="value">string value to convert to an Enum</param>
        /// <returns>Enum value or null if the conversion fails</returns>
        public static object ToEnum(Type enumType, string value)
        {
            try
            {
                // Case-insensitive. Numeric strings are accepted even when no member has that
                // value. Null or unknown names give null.
                return Enum.Parse(enumType, value, true);
            }
            catch
            {
            }
            return null;
        }

    }
}
