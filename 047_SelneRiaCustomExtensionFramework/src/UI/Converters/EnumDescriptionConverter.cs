/*
 * Binding converter that shows an enum's localized description through GetLocalizedDescription. It
 * looks up the text in the current UI culture rather than the binding's culture, and ConvertBack
 * returns 0.
 */
using SelneRia.CustomExtension.Framework.Helpers;
using System;
using System.Windows.Data;

namespace SelneRia.CustomExtension.Framework.UI.Converters
{
    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((Enum)value).GetLocalizedDescription();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return 0;
        }
    }
}
