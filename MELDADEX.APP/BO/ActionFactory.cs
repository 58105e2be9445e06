using System;
using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// Makes the access object that a remote request names, for a context: the modules attached
    /// to the context (ContextBuilder.BuildModule) register their access objects here, found by
    /// their full or short type name.
    /// </summary>
    public static class ActionFactory
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public static void Register(params Type[] accessObjects)
        {
            lock (types)
            {
                foreach (var type in accessObjects)
                {
                    types[type.FullName] = type;
                    types[type.Name] = type;
                }
            }
        }

        /// <summary>
        /// The access object of the type, made for the context; null when no module registered it.
        /// </summary>
        public static aoBase GetObject(string type, IBusinessContext context)
        {
            Type found;
            lock (types)
            {
                if (type == null || !types.TryGetValue(type, out found)) return null;
            }
            return (aoBase)Activator.CreateInstance(found, context);
        }
    }
}
