/*
 * Maps a rule enum value to a font weight: Bold when RuleEnumHelper reports it mandatory, and
 * Normal otherwise, including for null or values of another type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SelneRia.Loyalty.Common.Helpers;

namespace SelneRia.Loyalty.Common.UI
{
    public abstract class MandatoryConverter<T> : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is T val && RuleEnumHelper<T>.IsMandatory(val))
            {
                return FontWeights.Bold;
            }
            return FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the input unchanged rather than recovering the rule.
            return value;
        }
    }
}
