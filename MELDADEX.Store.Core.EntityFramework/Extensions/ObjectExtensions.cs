using System;
using System.Linq;
using System.Reflection;

namespace MELDADEX.Store.Core.EntityFramework.Extensions
{
    /// <summary>
    /// Copies between models.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// A new T with each writable property set from the source's readable property of the same
        /// name (in any case) whose value T's property can hold; null for a null source.
        /// </summary>
        public static T MapTo<T>(this object source) where T : new()
        {
            if (source == null)
            {
                return default(T);
            }
            var target = new T();
            var sourceProperties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.GetSetMethod() != null))
            {
                var from = sourceProperties.FirstOrDefault(p => p.Name == property.Name)
                    ?? sourceProperties.FirstOrDefault(p => string.Equals(p.Name, property.Name, StringComparison.OrdinalIgnoreCase));
                if (from == null)
                {
                    continue;
                }
                var value = from.GetValue(source);
                if (value == null ? Nullable.GetUnderlyingType(property.PropertyType) != null || !property.PropertyType.IsValueType : property.PropertyType.IsInstanceOfType(value))
                {
                    property.SetValue(target, value);
                }
            }
            return target;
        }
    }
}
