/*
 * Binding converter that maps a bool to Visible or Collapsed, reversed when the parameter's text
 * is "Inverted". It works one way only, because ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SelneRia.CustomExtension.Framework.UI.Converters
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value throws on this unboxing cast.
            var boolValue = (bool)value;
            if (null != parameter && parameter.ToString() == "Inverted")
                return (boolValue) ? Visibility.Collapsed : Visibility.Visible;
            else
                return (boolValue) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
