/*
 * Converts a DayOfWeek, or text naming one, into that culture's day name with its first letter
 * upper-cased, both for bindings and through a static helper.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SelneRia.CustomExtension.Framework.UI.Converters
{
    public class EnumDayOfWeekConverter : IValueConverter
    {
        //Provides a conversion from Enum.DayOfWeek to its string representation
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertDayOfWeek(value.ToString(), culture ?? CultureInfo.CurrentUICulture);
        }

        public static string Convert(DayOfWeek day, CultureInfo culture = null)
        {
            return ConvertDayOfWeek(day.ToString(), culture ?? CultureInfo.CurrentUICulture);
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported and always gives 0.
            return 0;
        }

        private static string ConvertDayOfWeek(string dayOfWeekText, CultureInfo targetCultureInfo)
        {
            // The text must be a DayOfWeek member name, otherwise Enum.Parse throws
            // ArgumentException.
            var day = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), dayOfWeekText);

            // DayNames is indexed by the enum's number, which starts at Sunday = 0.
            string dayName = targetCultureInfo.DateTimeFormat.DayNames[(int)day];
            // For example, the French name "lundi" becomes "Lundi". ToUpper uses the current
            // culture.
            dayName = dayName[0].ToString().ToUpper() + dayName.Substring(1);
            return dayName;
        }
    }
}
