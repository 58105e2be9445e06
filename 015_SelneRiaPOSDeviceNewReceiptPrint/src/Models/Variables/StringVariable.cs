/*
 * String variable whose value passes through StringVariableHelper.FormatString before storage, so
 * Value and RealValue both hold the formatted text.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;
using SelneRia.POS.Receipt.Helpers;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.Variables
{
    public class StringVariable : VariableBase<string>
    {
        public StringVariable(string name, string value)
            : base(name, StringVariableHelper.FormatString(value))
        {
        }
    }
}
