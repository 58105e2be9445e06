/*
 * Base types for template variables; the generic constructor sets Name and stores one argument as
 * both the typed Value and the untyped RealValue.
 */
using System.Globalization;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.Variables
{
    public abstract class VariableBase : IVariable
    {
        public string Name { get; protected set; }

        public object RealValue { get; protected set; }

        /// <summary>
        /// Left null by every constructor shown; callers assign it.
        /// </summary>
        public CultureInfo Culture { get; set; }
    }

    public abstract class VariableBase<T> : VariableBase, IVariable<T>
    {
        protected VariableBase(string name, T value)
        {
            Name = name;
            Value = value;
            RealValue = value;
        }

        public T Value { get; protected set; }
    }
}
