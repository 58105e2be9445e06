/*
 * Compares two instances of one type property by property, using getters from
 * IDynamicPropertyProvider and Object.Equals. Boxed values therefore compare by value, but
 * reference types compare by their own Equals, so two separate lists with the same items count as
 * changed. GetChangedFields returns the names that differ. GetGettersOfTheChangedFields returns
 * their getters and silently leaves out any property whose getter throws.
 */
using System;
using MELDADEX.Central.Manager.Interfaces;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.Services
{
    public sealed class PartialUpdateManager : IPartialUpdateManager
    {
        private readonly IDynamicPropertyProvider _getters;

        public PartialUpdateManager(IDynamicPropertyProvider getters)
        {
            _getters = getters;
        }

        HashSet<string> IPartialUpdateManager.GetChangedFields<T>(T before, T after)
        {
            var getters = _getters.GetPropertyGetters<T>(false);
            var changedFields = new HashSet<string>();
            foreach (var kvp in getters)
            {
                // Unlike the getter variant, nothing is caught here, so one throwing getter fails
                // the whole call.
                if (!Object.Equals(kvp.Value(before), kvp.Value(after)))
                {
                    changedFields.Add(kvp.Key);
                }
            }
            return changedFields;
        }

        IDictionary<string, Func<object, object>> IPartialUpdateManager.GetGettersOfTheChangedFields<T>(T before, T after)
        {
            var getters = _getters.GetPropertyGetters<T>(false);
            var changedGetters = new Dictionary<string, Func<object, object>>();
            foreach (var kvp in getters)
            {
                try
                {
                    if (!Object.Equals(kvp.Value(before), kvp.Value(after)))
                    {
                        changedGetters[kvp.Key] = kvp.Value;
                    }
                }
                catch
                {
                }
            }
            return changedGetters;
        }
    }
}
