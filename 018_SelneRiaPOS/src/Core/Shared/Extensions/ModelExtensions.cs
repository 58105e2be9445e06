/*
 * Gives models and arbitrary objects a few helpers built on reflection and type conversion.
 * ModelExtension reads and writes the state and sync-GUID fields only on models that also
 * implement IModelExt, and returns neutral defaults for any other model. CacheableExtension finds
 * the public property marked with [Key] on a type, caches it in a static map, and reads that
 * property's value from an instance. ChangeTypeExtension wraps Convert.ChangeType so that a
 * Nullable<> target is converted to its underlying type and a null input yields null.
 */
using System;
using System.Security.Cryptography;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;


using System.Linq;

namespace SelneRia.POS.Core.Shared.Extensions
{
    public static class ModelExtension
    {
        public static ModelState GetModelState(this IModel model)
        {
            if (model is IModelExt)
                return ((IModelExt)model).ModelState;
            // Models outside IModelExt always report Unchange, and the matching setter below does
            // nothing for them.
            return ModelState.Unchange;
        }

        public static void SetModelState(this IModel model, ModelState state)
        {
            if (model is IModelExt)
                ((IModelExt)model).ModelState = state;
        }

        public static Guid GetSyncGuid(this IModel model)
        {
            if (model is IModelExt)
                return ((IModelExt)model).SyncGuid;
            return Guid.Empty;
        }

        public static void SetSyncGuid(this IModel model, Guid syncGuid)
        {
            if (model is IModelExt)
                ((IModelExt)model).SyncGuid = syncGuid;
        }
    }

    public static class CacheableExtension
    {
        /// <summary>
        /// Maps each type to its key property. A type is stored only when a [Key] property was
        /// found, so a type without one is scanned by reflection again on every call.
        /// </summary>
        private static Dictionary<Type, PropertyInfo> keyProperties = new Dictionary<Type, PropertyInfo>();

        public static string GetKeyPropertyName(this Type type)
        {
            PropertyInfo keyProperty = GetKeyProperty(type);
            if (keyProperty != null)
                return keyProperty.Name;
            return string.Empty;
        }

        public static PropertyInfo GetKeyProperty(this Type type)
        {
            if (keyProperties.ContainsKey(type))
            {
                return keyProperties[type];
            }
            else
            {
                // Takes the first public property that carries KeyAttribute directly (inherit:
                // false). If several properties are marked, which one wins depends on the order
                // GetProperties returns them in.
                var keyProperty = type.GetProperties().FirstOrDefault(o => o.GetCustomAttributes(typeof(KeyAttribute), false).Any());
                if (keyProperty != null)
                {
                    keyProperties[type] = keyProperty;
                    return keyProperty;
                }
            }
            return null;
        }

        public static object GetKey<T>(this T sourceModel)
        {                  
            // Uses the runtime type rather than T, so a model passed as object still resolves its
            // key. A null model throws here.
            PropertyInfo keyProperty = GetKeyProperty(sourceModel.GetType());
            if (keyProperty == null)
                return null;            
            return keyProperty.GetValue(sourceModel);
        }
    }

    public static class ChangeTypeExtension
    {
        public static T ChangeType<T>(object value)
        {
            var conversion = typeof(T);
            // Example: ChangeType<int?>("5") unwraps int? to int and returns 5, and
            // ChangeType<int?>(null) returns null. ChangeType<int>(null) reaches
            // Convert.ChangeType and throws.
            if (conversion.IsGenericType && conversion.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {               
                if (value == null)
                    return default(T);                
                conversion = Nullable.GetUnderlyingType(conversion);
            }
            return (T)Convert.ChangeType(value, conversion);
        }

        /// <summary>
        /// Object-returning counterpart of ChangeType&lt;T&gt;: a Nullable target with null input
        /// returns null, and every other target goes straight to Convert.ChangeType.
        /// </summary>
        public static object ChangeType(this object value, Type conversion)
        {
            var conversion1 = conversion;
            if (conversion1.IsGenericType && conversion1.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                    return null;
                conversion1 = Nullable.GetUnderlyingType(conversion1);
            }
            return Convert.ChangeType(value, conversion1);
        }

    }   
}
