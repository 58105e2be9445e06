/*
 * Copies values onto an IParameter from any source object: each parameter property marked with
 * ParameterValueAttribute takes the value of the source property with the same name, matched
 * case-insensitively, but only when both property types are identical.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.Linq;
using System.Reflection;

using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Repository;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Receipt.Helpers
{
    public static class ParameterExtension
    {
        public static void Map(this IParameter obj, object source)
        {
            if (source == null) 
                return;
            var sourceList = obj.GetType().GetPropertiesByAttribute<ParameterValueAttribute>();
            // Only non-indexed source properties are keyed, by lowercased name, so two source
            // properties differing only in case make ToDictionary throw.
            var targetList = source.GetType().GetProperties()
                .Where(p => p.GetIndexParameters().Length == 0)
                .ToDictionary(o => o.Name.ToLower(), o => o);

            foreach (var sourceProperty in sourceList)
            {
                if (targetList.ContainsKey(sourceProperty.Name.ToLower()))
                {
                    PropertyInfo targetProperty = targetList[sourceProperty.Name.ToLower()];
                    if (targetProperty != null && 
                        targetProperty.PropertyType == sourceProperty.PropertyType)
                    {
                        sourceProperty.SetValue(obj, targetProperty.GetValue(source));
                    }
                }
            }
        }        
    }
}
