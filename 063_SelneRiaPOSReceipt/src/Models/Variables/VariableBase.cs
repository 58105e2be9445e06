/*
 * Base types for receipt variables: a name, a culture, and a value kept both typed and as a plain
 * object.
 */
using SelneRia.POS.Receipt.Framework.Models.Variables;

namespace SelneRia.POS.Receipt.Models.Variables
{
    public abstract class VariableBase : IVariable
    {        
        public string Name { get; protected set; }

        public object RealValue { get; protected set; }

        public System.Globalization.CultureInfo Culture { get; set; }
    }

    public abstract class VariableBase<T> : VariableBase, IVariable<T>
    {
        protected VariableBase(string name, T value)
        {
            Name = name;
            Value = value;
            // RealValue gets the same value boxed as object, so code that knows only the
            // non-generic IVariable can still read it.
            RealValue = value;
        }

        public T Value { get; protected set; }      
    }
}
