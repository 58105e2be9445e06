using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace SelneRia.POS.Views.TaskPad.Helpers
{
    /// <summary>
    /// Turns a stored integer colour into a semi-transparent brush; anything else falls back to a
    /// default brush or Transparent.
    /// </summary>
    public class RMSColorConverter : IMultiValueConverter, IValueConverter
    {
        /// <summary>
        /// Convert single value into a solied color brush.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertColor(value, null);
        }

        /// <summary>
        /// Convert multiple values into a solid color brush.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length == 0)
            {
                return new SolidColorBrush(Colors.Transparent);
            }
            // values[0] is the colour; values[1], when it is a Brush, is the fallback. No values
            // gives Transparent.
            Brush defaultBrush = values.Length > 1 ? values[1] as Brush : null;
            object buttonColor = values[0];

            return ConvertColor(buttonColor, defaultBrush);
        }
        /// <summary>
        /// Convert back is not implemented.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Convert back is not implemented.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

        private Brush ConvertColor(object value, Brush defaultBrush)
        {
            var color = Colors.Transparent;

            #region RMS Color
            int rgb = 0;
            if (value != null && int.TryParse(value.ToString(), out rgb))
            {
                // Negative or non-integer values fall back.
                if (rgb >= 0)
                {
                    color.A = 180;//180 OF 255
                    // Byte order is red lowest, then green, then blue: 255 is red, 65280 green,
                    // 16711680 blue.
                    color.R = (byte)(rgb & 0xff);
                    color.G = (byte)((rgb >> 8) & 255);
                    color.B = (byte)((rgb >> 16) & 255);
                }
            }
            #endregion
            // Colors.Transparent has alpha 0, so any parsed non-negative value, 0 included, yields
            // a brush; 0 gives black at alpha 180.
            if (color != Colors.Transparent)
            {
                return new SolidColorBrush(color);
            }
            else
            {
                if (defaultBrush != null)
                {
                    return defaultBrush;
                }
                else
                {
                    return new SolidColorBrush(Colors.Transparent);
                }
            }
        }
    }
}
