namespace MELDADEX.Central.Manager.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using MELDADEX.Central.Manager.Interfaces;

    /// <summary>
    /// Getters and setters of a type's public instance properties, keyed by property name (case
    /// ignored). Getters include read-only properties unless told otherwise.
    /// </summary>
    public sealed class DynamicPropertyProvider : IDynamicPropertyProvider
    {
        IDictionary<string, Func<object, object>> IDynamicPropertyProvider.GetPropertyGetters<T>(bool canBeReadOnly)
        {
            return ((IDynamicPropertyProvider)this).GetPropertyGetters(typeof(T), canBeReadOnly);
        }

        IDictionary<string, Func<object, object>> IDynamicPropertyProvider.GetPropertyGetters(Type type, bool canBeReadOnly)
        {
            return Properties(type)
                .Where(p => p.CanRead && (canBeReadOnly || p.CanWrite))
                .ToDictionary(p => p.Name, p => (Func<object, object>)p.GetValue, StringComparer.InvariantCultureIgnoreCase);
        }

        IDictionary<string, Action<object, object>> IDynamicPropertyProvider.GetPropertySetters<T>()
        {
            return ((IDynamicPropertyProvider)this).GetPropertySetters(typeof(T));
        }

        IDictionary<string, Action<object, object>> IDynamicPropertyProvider.GetPropertySetters(Type type)
        {
            return Properties(type)
                .Where(p => p.CanWrite)
                .ToDictionary(p => p.Name, p => (Action<object, object>)p.SetValue, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// One property for each name: a property redeclared in a derived type hides the base one.
        /// </summary>
        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            // A property marked [IgnoreField], or a delegate (the store list a model is handed), is
            // no column of the model's table.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && !typeof(Delegate).IsAssignableFrom(p.PropertyType)
                    && !p.IsDefined(typeof(MELDADEX.Framework.Attributes.IgnoreFieldAttribute), true))
                .GroupBy(p => p.Name, StringComparer.InvariantCultureIgnoreCase)
                .Select(g => g.OrderByDescending(p => Depth(p.DeclaringType)).First());
        }

        private static int Depth(Type type)
        {
            int depth = 0;
            for (; type != null; type = type.BaseType)
                depth++;
            return depth;
        }
    }
}
