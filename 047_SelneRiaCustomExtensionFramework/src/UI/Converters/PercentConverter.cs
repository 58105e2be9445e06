/*
 * Binding converter that multiplies by 100 for display and divides by 100 when converting back.
 * Values whose text does not parse as a double pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SelneRia.CustomExtension.Framework.UI.Converters
{
    public class PercentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double indVal = 0;
            // Parsing uses the current culture, and a null value throws on ToString. For example,
            // 0.25 becomes 25.
            if (Double.TryParse(value.ToString(), out indVal))
            {
                return (indVal * 100.0);
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double indVal = 0;
            if (Double.TryParse(value.ToString(), out indVal))
            {
                // For example, an input of "25" gives 0.25.
                return (indVal / 100.0);
            }
            else
            {
                return value;
            }
        }
    }
}
