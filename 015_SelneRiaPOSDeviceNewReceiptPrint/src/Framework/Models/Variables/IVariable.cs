/*
 * A named value with a culture; the template builder formats decimals in that culture and converts
 * RealValue on lookup.
 */
using System.Globalization;

namespace SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables
{
    public interface IVariable
    {
        CultureInfo Culture { get; set; }

        string Name { get; }


        object RealValue { get; }

    }

    public interface IVariable<T>: IVariable
    {
        T Value { get; }
    }
}
