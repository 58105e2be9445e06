/*
 * Stores receipt variables by lower-cased name, letting a later add replace an earlier one.
 */
using System.Collections.Generic;

using SelneRia.POS.Receipt.Framework.Models.Variables;

namespace SelneRia.POS.Receipt.Models.Variables
{
    internal class VariableCollection : Dictionary<string, IVariable>, IVariables
    {
        public void AddOrUpdate(IVariable variable)
        {
            AddOrUpdate(variable.Name, variable);
        }

        public void AddOrUpdate(string key, IVariable variable)
        {
            // ToLower uses the current culture. "Total" and "TOTAL" both land under "total", with
            // the second replacing the first. Reads through the inherited indexer are
            // case-sensitive, so lookups must use lower-case keys. A null key throws.
            this[key.ToLower()] = variable;
        }
    }
}
