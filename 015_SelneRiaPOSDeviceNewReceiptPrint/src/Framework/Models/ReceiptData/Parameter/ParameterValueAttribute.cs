/*
 * Marks properties of a receipt parameter model that ParameterExtension.Map may fill. It also
 * carries flags for currency, change, an enum prefix and real price values.
 */
#region

using System;

#endregion

namespace SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter
{
  // Custom attribute
  [AttributeUsage(AttributeTargets.Property)]
  public class ParameterValueAttribute : Attribute
  {
    public ParameterValueAttribute()
    {
      IsCurrency = false;
    }

    public bool IsCurrency { get; set; }
    public bool IsChangeCurrency { get; set; }
    public string EnumPrefix { get; set; }
    public bool IsPriceRealValue { get; set; }
  }
}
