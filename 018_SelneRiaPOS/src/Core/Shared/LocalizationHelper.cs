/*
 * Converts loosely typed values to numbers and dates by parsing their ToString() text with the
 * current culture, then with a shared en-US culture, and throws an Exception with a formatted
 * message when both fail. Also reports the currency code and symbol of the current cultures. A
 * null value throws NullReferenceException from ToString().
 */
namespace SelneRia.POS.Core.Shared
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Globalization;
    using Newtonsoft.Json;

    public static class LocalizationHelper
    {
        public static decimal DecimalConverter(object value)
        {
            decimal convertedValue;
            // The en-US fallback uses NumberStyles.Any. Example: "$1,234.50", which the default
            // number style rejects, parses there as 1234.50 because the currency symbol and group
            // separators are allowed.
            if (decimal.TryParse(value.ToString(), out convertedValue))
                return convertedValue;
            else if (decimal.TryParse(value.ToString(), NumberStyles.Any, infoUS, out convertedValue))
                return convertedValue;
            else
                throw new Exception(string.Format(SharedConstants.LOCALIZATIONHELPER_ACTION_UNABLECONVERTVALUE_MESSAGE, value.ToString()));
        }

        public static long LongConverter(object value)
        {
            long convertedValue;
            // The en-US fallback accepts group separators, so "1,234" gives 1234 when the current
            // culture's integer style rejects it.
            if (long.TryParse(value.ToString(), out convertedValue))
                return convertedValue;
            else if (long.TryParse(value.ToString(), NumberStyles.Any, infoUS, out convertedValue))
                return convertedValue;
            else
                throw new Exception(string.Format(SharedConstants.LOCALIZATIONHELPER_ACTION_UNABLECONVERTVALUE_MESSAGE, value.ToString()));
        }

        public static double DoubleConverter(object value)
        {
            double convertedValue;
            // The first attempt allows only a decimal point and a leading sign, with no group
            // separators. Example: under a culture whose decimal separator is a comma, "1.5" fails
            // there and the en-US fallback returns 1.5.
            if (double.TryParse(value.ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.CurrentCulture, out convertedValue))
                return convertedValue;
            else if (double.TryParse(value.ToString(), NumberStyles.Any, infoUS, out convertedValue))
                return convertedValue;
            else
                throw new Exception(string.Format(SharedConstants.LOCALIZATIONHELPER_ACTION_UNABLECONVERTVALUE_MESSAGE, value.ToString()));
        }

        public static float FloatConverter(object value)
        {
            float convertedValue;
            if (float.TryParse(value.ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.CurrentCulture, out convertedValue))
                return convertedValue;
            else if (float.TryParse(value.ToString(), NumberStyles.Any, infoUS, out convertedValue))
                return convertedValue;
            else
                throw new Exception(string.Format(SharedConstants.LOCALIZATIONHELPER_ACTION_UNABLECONVERTVALUE_MESSAGE, value.ToString()));
        }

        public static DateTime DateTimeConverter(object value)
        {
            DateTime convertedValue;
            if (DateTime.TryParse(value.ToString(), out convertedValue))
                return convertedValue;
            else if (DateTime.TryParse(value.ToString(), infoUS, DateTimeStyles.None, out convertedValue))
                return convertedValue;
            else
                throw new Exception(string.Format(SharedConstants.LOCALIZATIONHELPER_ACTION_UNABLECONVERTVALUE_MESSAGE, value.ToString()));
        }

        /// <summary>
        /// Uses CurrentUICulture while CurrencySymbol uses CurrentCulture, so the two can describe
        /// different cultures; a neutral UI culture has no region, and RegionInfo throws.
        /// </summary>
        public static string CurrencyCode()
        {
            RegionInfo r = new RegionInfo(Thread.CurrentThread.CurrentUICulture.LCID);
            string currencyCode = r.ISOCurrencySymbol;
            return currencyCode;
        }

        public static string CurrencySymbol()
        {
            return CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        }

        #region Local Variables
        private static CultureInfo infoUS = new CultureInfo("en-US");
        #endregion
    }
}
