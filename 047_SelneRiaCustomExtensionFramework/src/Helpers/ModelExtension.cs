/*
 * Finds the name of the first public property marked with KeyAttribute on a model's runtime type
 * and caches it per type in a static dictionary. The method returns an empty string when no
 * property has the attribute.
 */
using SelneRia.CustomExtension.Framework.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace SelneRia.CustomExtension.Framework.Helpers
{
    public static class ModelExtension
    {
        /// <summary>
        /// Only types that have a key property are stored here, so a type without one is searched
        /// again on every call.
        /// </summary>
        static Dictionary<Type, string> keyProperties = new Dictionary<Type,string>();
        public static string GetKeyPropertyName(this IModel model)
        {
            var modelType = model.GetType();
            if (keyProperties.ContainsKey(modelType))
            {
                return keyProperties[modelType];
            }

            // The attribute must be declared directly on the property, because inherited
            // attributes are not looked up (inherit is false).
            var propInfo = modelType.GetProperties().FirstOrDefault(o=>o.GetCustomAttributes(typeof(KeyAttribute),false).Any());
            if (propInfo != null)
            {
                keyProperties[modelType] = propInfo.Name;
                return propInfo.Name;
            }

            return String.Empty;
        }
    }
}
