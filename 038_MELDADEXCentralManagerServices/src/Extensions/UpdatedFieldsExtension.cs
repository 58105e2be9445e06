/*
 * Narrows a map of changed fields to those a user may update. It copies the map, then removes each
 * key that names a property of the model's runtime type carrying the ExcludedPropertyFromUpdated
 * attribute.
 */
using MELDADEX.Central.Models;
using MELDADEX.Framework.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class UpdatedFieldsExtension
    {
        public static IDictionary<string, Func<object, object>> GetUserUpdatedProperties<T>(this IDictionary<string, Func<object, object>> changedFields,T model)
        {
            var includedPopertyInfo = model.GetType().GetProperties().Where(p => changedFields.Keys.Contains(p.Name));

            // Keys that match no property are kept; for keys Code and Stamp where only Stamp's
            // property has the attribute, only Code is returned.
            Dictionary<string, Func<object, object>> userUpdated = new Dictionary<string, Func<object, object>>(changedFields);
            if (changedFields != null && changedFields.Any())
            {
                var excludedPopertyInfo = includedPopertyInfo.Where(p => p.GetCustomAttribute(typeof(ExcludedPropertyFromUpdated)) != null);
                if (excludedPopertyInfo.Any())
                {
                    foreach (var property in excludedPopertyInfo)
                    {
                        userUpdated.Remove(property.Name);
                    }
                }
            }
            return userUpdated;
        }
    }
}
