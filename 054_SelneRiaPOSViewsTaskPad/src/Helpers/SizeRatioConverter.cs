using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SelneRia.POS.Views.TaskPad.Helpers
{
    /// <summary>
    /// Returns true when width divided by height exceeds the ratio given as parameter: 300 by 100
    /// with "2" gives 3 &gt; 2, true.
    /// </summary>
    public class SizeRatioConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert actual width/actual height to double and compare it to parameter.
        /// It returns the value of Actual Width/Actual Height value is greater than the given parameter.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Fewer than two values, zero or non-numeric sizes, or a missing or non-numeric
            // parameter all give false.
            if (values.Length < 2)
            {
                return false;
            }
            double actualWidth = 1;
            if (values[0] == null || !double.TryParse(values[0].ToString(), out actualWidth) || actualWidth == 0)
            {
                return false;
            }
            double actualHeigh = 1;
            if (values[1] == null || !double.TryParse(values[1].ToString(), out actualHeigh) || actualHeigh == 0)
            {
                return false;
            }
            double specifiedRatio = 1;
            if (parameter == null || !double.TryParse(parameter.ToString(), out specifiedRatio))
            {
                return false;
            }
            return (actualWidth / actualHeigh > specifiedRatio);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
