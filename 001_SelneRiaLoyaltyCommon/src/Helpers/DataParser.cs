/*
 * Converts strings into nullable decimal, double, int, bool, Guid and DateTime values. Any input
 * that fails to parse returns null instead of throwing, so callers can tell a parsed zero or false
 * apart from bad input. Culture-sensitive parsers read DataSavingCulture, which is resolved once
 * and then cached. The decimal and double parsers can switch to the invariant culture instead. The
 * value models in this document format their saved text with the same culture, so text they write
 * reads back with matching separators.
 */
using System;
using System.Globalization;

namespace SelneRia.Loyalty.Common.Helpers
{
	public static class DataParser
	{
		private static IFormatProvider dataSavingCulture;
		public static IFormatProvider DataSavingCulture { 
			get 
			{
                // Resolved on first read and kept for the process, so a later change to the
                // thread's current culture is not picked up.
                if (dataSavingCulture == null)
                {
                    try
                    {
                        dataSavingCulture = CultureInfo.CurrentCulture;
                    }
                    catch
                    {
                        // Used only when reading the current culture throws.
                        dataSavingCulture = new CultureInfo("en-US");
                    }
                }
				return dataSavingCulture; 
			} 
		}

		/// <summary>
		/// NumberStyles.Any accepts signs, currency symbols, group separators, parentheses and
		/// exponents; under the invariant culture "(1,234.50)" gives -1234.50.
		/// </summary>
		public static decimal? ToDecimal(this string value, bool isInvariantInfo = false)
		{
			var result = new decimal();
			if (isInvariantInfo)
			{
				if (decimal.TryParse(value, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out result))
				{
					return result;
				}
			}
			else
			{
				if (decimal.TryParse(value, NumberStyles.Any, DataSavingCulture, out result))
				{
					return result;
				}
			}
			
			return null;
		}

		public static double? ToDouble(this string value, bool isInvariantInfo = false)
		{
            var result = 0d;
            if (isInvariantInfo)
            {
                if (double.TryParse(value, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out result))
                {
                    return result;
                }
            }
            else
            {
                if (double.TryParse(value, NumberStyles.Any, DataSavingCulture, out result))
                {
                    return result;
                }
            }

			return null;
		}

		/// <summary>
		/// NumberStyles.Any lets "1,000" parse to 1000 under a culture that groups with commas,
		/// while a value outside int's range gives null.
		/// </summary>
		public static int? ToInt(this string value)
		{
			var result = 0;
			if (int.TryParse(value, NumberStyles.Any, DataSavingCulture, out result))
			{
				return result;
			}
			return null;
		}

		public static bool? ToBool(this string value)
		{
			var result = false;
			if (bool.TryParse(value, out result))
			{
				return result;
			}
			return null;
		}

        public static Guid? ToGuid(string value)
        {
            var result = Guid.Empty;
            if (Guid.TryParse(value, out result))
            {
                return result;
            }
            return null;
        }

        public static DateTime? ToDateTime(this string value)
        {
            var result = DateTime.MinValue;
            if (DateTime.TryParse(value, DataSavingCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

	}
}
