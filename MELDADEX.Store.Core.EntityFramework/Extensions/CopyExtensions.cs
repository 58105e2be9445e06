using System;
using System.Linq;
using System.Reflection;

namespace MELDADEX.Store.Core.EntityFramework.Extensions
{
    /// <summary>
    /// Fills a model from another object.
    /// </summary>
    public static class CopyExtensions
    {
        /// <summary>
        /// Sets each writable property of the target from the source's readable property of the same
        /// name (in any case) whose value the target's property can hold; gives the target.
        /// </summary>
        public static T CopyFrom<T>(this T target, object source)
        {
            if (source == null)
            {
                return target;
            }
            var sourceProperties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            foreach (var property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.GetSetMethod() != null))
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
