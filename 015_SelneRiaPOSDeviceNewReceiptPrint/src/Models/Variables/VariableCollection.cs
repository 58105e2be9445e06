/*
 * Dictionary of variables keyed by lowercased name; AddOrUpdate replaces an existing entry, so
 * "Total" and "TOTAL" share one slot.
 */
using System.Collections.Generic;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.Variables
{
    public class VariableCollection : Dictionary<string, IVariable>, IVariables
    {
        public void AddOrUpdate(IVariable variable)
        {
            AddOrUpdate(variable.Name, variable);
        }

        public void AddOrUpdate(string key, IVariable variable)
        {
            this[key.ToLower()] = variable;
        }
    }
}
