/*
 * A named variable holding any object.
 */
namespace SelneRia.POS.Receipt.Models.Variables
{
    internal class ObjectVariable : VariableBase<object>
    {
        public ObjectVariable(string name, object value)
            : base(name, value)
        {
       }
    }

    
}
