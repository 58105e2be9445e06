/*
 * A named variable holding a list of variables, built exactly like CollectionVariable.
 */
using System.Collections.Generic;

namespace SelneRia.POS.Receipt.Models.Variables
{
    internal class CompositeVariable : VariableBase<IList<Framework.Models.Variables.IVariable>>
    {
        public CompositeVariable(string name, IList<Framework.Models.Variables.IVariable> value)
            : base(name, value)
        {
        }
    }
}
