/*
 * Declares comparison of two instances of one type, which gives either the changed field names or
 * getters of the changed fields keyed by name.
 */
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IPartialUpdateManager
    {
        HashSet<string> GetChangedFields<T>(T before, T after);

        IDictionary<string, Func<object, object>> GetGettersOfTheChangedFields<T>(T before, T after);
    }
}
