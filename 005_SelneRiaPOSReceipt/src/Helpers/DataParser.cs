/*
 * Converts between strings and typed values with a fixed en-US culture, so stored values read and
 * write the same on any machine culture. ConvertTo handles string, enum, Nullable<> and
 * IConvertible targets, and falls back to the type's default when conversion throws. The To*
 * helpers return null instead of throwing when parsing fails. ToBarCodeSymbology maps
 * BarCodeStyles values onto OPOS BarCodeSymbology values.
 */
using Microsoft.PointOfService;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System;
using System.Globalization;
using System.Linq;

namespace SelneRia.POS.Receipt.Helpers
{
    public static class DataParser
    {

        static IFormatProvider dataSavingCulture;
        public static IFormatProvider DataSavingCulture
        {
            get
            {
                if(dataSavingCulture == null)
                {
                    dataSavingCulture = new CultureInfo("en-US");
                }
                return dataSavingCulture;
            }
        }
        public static object ConvertTo(Type type, string value)
        {
            // A null type passes the string through unchanged, as string does.
            if(type == null || type == typeof(string))
            {
                return value;
            }
            // Enum types are recognised by their base type. This path is outside the try, so an
            // unknown name gives null from ToEnum rather than the enum's default.
            if(type.BaseType == typeof(Enum))
            {
                return ToEnum(type, value);
            }

            try
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // For a Nullable<> target, null or empty input means "no value" and gives null
                    // before any parsing.
                    if (string.IsNullOrEmpty(value))
                    {
                        return null;
                    }
                    if (type.GetGenericArguments()[0].BaseType == typeof(Enum))
                    {
                        return ToEnum(type.GetGenericArguments()[0], value);
                    }
                    // Converts to the underlying type. The boxed result, for example a boxed int
                    // for int?, can be assigned to the Nullable property.
                    return Convert.ChangeType(value, type.GetGenericArguments()[0], DataSavingCulture);
                }
                // "3.5" to double gives 3.5 on any machine, because the culture is fixed. "abc" to
                // int throws a FormatException, which the catch turns into 0.
                return Convert.ChangeType(value, type, DataSavingCulture);
            }
            catch(Exception)
            {
                // On failure the target's default is returned: 0 for int, null for reference and
                // Nullable types.
                return GetDefault(type);
            }
        }
        public static object GetDefault(Type t)
        {
            // The generic method is found by its name as a string, so renaming GetDefaultGeneric
            // breaks this lookup at run time.
            return typeof(DataParser).GetMethod("GetDefaultGeneric").MakeGenericMethod(t).Invoke(null, null);
        }
        public static T GetDefaultGeneric<T>()
        {
            return default(T);
        }

        public static string ToString(object value)
        {
            if(value is Enum)
            {
                // Enums are written as their number, for example "2", which Enum.Parse in ToEnum
                // reads back. The (int) unboxing cast works only for enums whose underlying type
                // is int, and throws InvalidCastException for others.
                return string.Format(DataSavingCulture, "{0}", (int)value);
            }
            return string.Format(DataSavingCulture, "{0}", value);
        }
        public static decimal? ToDecimal(string value)
        {
            decimal dec = 0;
            // NumberStyles.Any accepts currency symbols, thousands separators and parentheses, so
            // "$1,234.50" gives 1234.50 and "(5)" gives -5. Anything that fails to parse gives
            // null.
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Any, DataSavingCulture, out dec))
            {
                return dec;
            }
            return null;
        }
        public static double? ToDouble(this string value)
        {
            double dbl = 0;
            if (double.TryParse(value, System.Globalization.NumberStyles.Any, DataSavingCulture, out dbl))
            {
                return dbl;
            }
            return null;
        }
        public static int? ToInt(this string value)
        {
            int integer = 0;
            // Decimal points are allowed only with zero fractions: "1.0" gives 1, while "1.5"
            // fails and gives null.
            if (int.TryParse(value, System.Globalization.NumberStyles.Any, DataSavingCulture, out integer))
            {
                return integer;
            }
            return null;
        }
        public static bool? ToBool(string value)
        {
            bool boolean = false;
            // Only "true" or "false" are accepted, in any case, so "1" gives null. No culture is
            // involved.
            if (bool.TryParse(value, out boolean))
            {
                return boolean;
            }
            return null;
        }
        public static Guid? ToGuid(string value)
        {
            Guid guid = Guid.Empty;
            if (Guid.TryParse(value, out guid))
            {
                return guid;
            }
            return null;
        }
        public static DateTime? ToDateTime(string value)
        {
            DateTime datetime = DateTime.MinValue;
            // The en-US culture reads numeric dates month before day.
            if (DateTime.TryParse(value, DataSavingCulture, DateTimeStyles.None, out datetime))
            {
                return datetime;
            }
            return null;
        }
        public static object ToEnum(Type enumType, string value)
        {
            try
            {
                // Parsing ignores case and also accepts numeric strings. Any exception, including
                // one for null input, gives null.
                return Enum.Parse(enumType, value, true);
            }
            catch { }
            return null;
        }
        public static BarCodeSymbology ToBarCodeSymbology(this BarCodeStyles barCodeStyles)
        {
            switch (barCodeStyles)
            {
                // Styles with no OPOS counterpart map to Unknown. Unlisted styles fall to the
                // default, Code39.
                case BarCodeStyles.MSSNONE:
                    return BarCodeSymbology.Unknown;
                case BarCodeStyles.MSS2OF5:
                    return BarCodeSymbology.Unknown;
                case BarCodeStyles.MSSINTERLEAVED2OF5:
                    return BarCodeSymbology.Unknown;
                case BarCodeStyles.MSS3OF9:
                    return BarCodeSymbology.Code39;
                case BarCodeStyles.MSSCODABAR:
                    return BarCodeSymbology.Codabar;
                case BarCodeStyles.MSS3OF9X:
                    return (BarCodeSymbology)137;
                case BarCodeStyles.MSSCODE128A:
                case BarCodeStyles.MSSCODE128B:
                case BarCodeStyles.MSSCODE128C:
                    return BarCodeSymbology.Code128;
                case BarCodeStyles.MSSUPCA:
                    return BarCodeSymbology.Upca;
                case BarCodeStyles.MSSMSI:
                    return (BarCodeSymbology)143;
                case BarCodeStyles.MSSCODE93:
                case BarCodeStyles.MSSEXTENDEDCODE93:
                    return BarCodeSymbology.Code93; 
                case BarCodeStyles.MSSEAN13:
                    return BarCodeSymbology.Ean13S;
                case BarCodeStyles.MSSEAN8:
                    return BarCodeSymbology.Ean8S;
                case BarCodeStyles.MSSPOSTNET:
                    return (BarCodeSymbology)312;
                // The ANSI 3-of-9 variants share Code39 with the plain 3-of-9 style.
                case BarCodeStyles.MSSANSI3OF9:
                case BarCodeStyles.MSSANSI3OF9X:
                    return BarCodeSymbology.Code39;
                case BarCodeStyles.MSSCODE128AUTO:
                    return BarCodeSymbology.Code128;
                case BarCodeStyles.MSSUCCEAN128:
                    return BarCodeSymbology.Ean128;
                case BarCodeStyles.MSSUPCE:
                    return BarCodeSymbology.Upce;
                default:
                    return BarCodeSymbology.Code39;
            }
        }
    }
}
