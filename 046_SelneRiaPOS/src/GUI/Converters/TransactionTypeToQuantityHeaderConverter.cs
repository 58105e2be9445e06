/*
 * Turns a TransactionType into the quantity column header suffix, each with a leading space: " On
 * Order" for PLACEDORDER, " On Layaway" for Layaway and " Back Ordered" for BACKORDERED.
 */
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.Globalization;
using System.Windows.Data;

namespace SelneRia.POS.GUI.Converters
{
    public class TransactionTypeToQuantityHeaderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is TransactionType)
            {
                TransactionType transactionType = (TransactionType)value;

                switch (transactionType)
                {
                    case TransactionType.PLACEDORDER:
                        return " On Order";
                    case TransactionType.Layaway:
                        return " On Layaway";
                    case TransactionType.BACKORDERED:
                        return " Back Ordered";
                }
            }

            // Null, a non-TransactionType value or any other enum member all give an empty suffix,
            // so the header shows no extra text; ConvertBack is not supported.
            return string.Empty;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
