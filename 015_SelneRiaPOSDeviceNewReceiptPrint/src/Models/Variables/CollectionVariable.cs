/*
 * Variable holding a list of variables; ForNode emits its child elements once for each element of
 * this list.
 */
using System.Collections.Generic;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.Variables
{
    public class CollectionVariable : VariableBase<IList<IVariable>>
    {
        public CollectionVariable(string name, IList<IVariable> value)
            : base(name, value)
        {
        }
    }
}
