using System;

namespace SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter
{
    /// <summary>
    /// Only properties may carry this attribute. IsCurrency is set false explicitly, while
    /// IsChangeCurrency and EnumPrefix start at false and null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    class ParameterValueAttribute : Attribute
    {
        public ParameterValueAttribute()
        {
            this.IsCurrency = false;
        }

        public bool IsCurrency
        {
            get;
            set;
        }

        public bool IsChangeCurrency
        {
            get;
            set;
        }

        public string EnumPrefix
        {
            get;
            set;
        }

    }
}
