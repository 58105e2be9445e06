/*
 * Variable carrying an arbitrary object, exposed as both typed Value and untyped RealValue.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.Variables
{
    public class ObjectVariable : VariableBase<object>
    {
        public ObjectVariable(string name, object value)
            : base(name, value)
        {
        }
    }
}
