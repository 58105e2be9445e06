using System.Globalization;

namespace SelneRia.POS.Receipt.Framework.Models.Variables
{
    /// <summary>
    /// The template builder copies Culture for money formatting of this variable's values.
    /// RealValue is the untyped value.
    /// </summary>
    public interface IVariable
    {
        CultureInfo Culture { get; set; }

        string Name
        {
            get;
        }

        object RealValue
        {
            get;
        }
    }

    public interface IVariable<T> : IVariable
    {
        T Value
        {
            get;
        }
    }
}
