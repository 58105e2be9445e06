/*
 * Multi-binding converter that formats all bound values into one string, using the parameter as a
 * composite format or, if there is none, joining the values with spaces.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SelneRia.CustomExtension.Framework.UI.Converters
{
    public class StringJoinConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string format = parameter != null ? parameter.ToString() : null;
            if (String.IsNullOrWhiteSpace(format))
            {
                // For example, three values build "{0} {1} {2}".
                format = "{0}";
                for (int i = 1; i < values.Length; i++)
                {
                    format += $" {{{i}}}";
                }
            }
            // A supplied format may reference fewer values than are bound, and the extra values
            // are ignored.
            return string.Format(format, values);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The whole value goes back as a single element.
            return new object[] { value };
        }
    }
}
