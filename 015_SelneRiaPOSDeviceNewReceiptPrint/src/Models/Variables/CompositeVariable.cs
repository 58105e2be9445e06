/*
 * Variable grouping several variables; as a ForNode loop item, each member becomes its own
 * temporary parameter.
 */
using System.Collections.Generic;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.Variables
{
    public class CompositeVariable : VariableBase<IList<IVariable>>
    {
        public CompositeVariable(string name, IList<IVariable> value)
            : base(name, value)
        {
        }
    }
}
