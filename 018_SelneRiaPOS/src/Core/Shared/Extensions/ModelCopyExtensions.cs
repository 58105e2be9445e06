using System;
using System.Linq;
using System.Reflection;

namespace SelneRia.POS.Core.Shared.Extensions
{
    /// <summary>
    /// Copies and reads models through their public properties.
    /// </summary>
    public static class ModelCopyExtensions
    {
        /// <summary>
        /// Sets each writable public property of target from the source's readable property of the
        /// same name and a compatible type.
        /// </summary>
        public static void CopyFrom(this object target, object source)
        {
            if (target == null || source == null)
            {
                return;
            }

            var sourceProperties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetSetMethod() == null || property.GetIndexParameters().Length != 0)
                {
                    continue;
                }

                if (sourceProperties.TryGetValue(property.Name, out PropertyInfo sourceProperty)
                    && property.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    property.SetValue(target, sourceProperty.GetValue(source, null), null);
                }
            }
        }

        /// <summary>
        /// A shallow copy: a new instance of the same type with the same field values.
        /// </summary>
        public static T Clone<T>(this T source) where T : class
        {
            if (source == null)
            {
                return null;
            }

            var memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);
            return (T)memberwiseClone.Invoke(source, null);
        }

        public static T GetPropertyValue<T>(this object source, string propertyName)
        {
            var value = source.GetPropertyValue(propertyName);
            return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
