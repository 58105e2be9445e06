/*
 * Copies values from any source object into the properties of a receipt parameter that carry
 * ParameterValueAttribute. Properties are matched by name, ignoring case.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Receipt.Helpers;

#endregion

namespace SelneRia.POS.Device.NewReceiptPrinter.Helpers
{
  public static class ParameterExtension
  {
    public static void Map(this IParameter obj, object source)
    {
      // A null source leaves every property of obj as it was.
      if (source == null)
        return;

      List<PropertyInfo> objProperties = obj.GetType().GetPropertiesByAttribute<ParameterValueAttribute>();
      // Indexers are excluded because GetValue without index arguments cannot read them.
      // ToDictionary throws if two source properties have names that differ only in case.
      Dictionary<string, PropertyInfo> sourceProperties = source.GetType().GetProperties()
        .Where(p => p.GetIndexParameters().Length == 0)
        .ToDictionary(o => o.Name.ToLower(), o => o);

      foreach (PropertyInfo propertyInfo in objProperties)
      {
        if (sourceProperties.ContainsKey(propertyInfo.Name.ToLower()))
        {
          PropertyInfo propertyInfoFormSource = sourceProperties[propertyInfo.Name.ToLower()];
          // Only an exact type match is copied, so an int source is not copied into a decimal
          // target, and an int source is not copied into an int? target either.
          if (propertyInfoFormSource != null && propertyInfoFormSource.PropertyType == propertyInfo.PropertyType)
            propertyInfo.SetValue(obj, propertyInfoFormSource.GetValue(source));
        }
      }
    }
  }
}
