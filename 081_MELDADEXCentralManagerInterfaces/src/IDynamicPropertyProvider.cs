/*
 * Declares lookups of property getters and setters keyed by property name. Each lookup can be
 * given the type as a generic argument or as a Type, and the getter lookups also take a
 * canBeReadOnly flag that defaults to true.
 */
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IDynamicPropertyProvider
    {
        IDictionary<string, Func<object, object>> GetPropertyGetters<T>(bool canBeReadOnly = true);

        IDictionary<string, Func<object, object>> GetPropertyGetters(Type type, bool canBeReadOnly = true);

        IDictionary<string, Action<object, object>> GetPropertySetters<T>();

        IDictionary<string, Action<object, object>> GetPropertySetters(Type type);
    }
}
