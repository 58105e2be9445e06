using System;
using System.Collections.Generic;

namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// The application's registry of shared services (the access manager of the logged-in user,
    /// dialogs other parts open), looked up by type.
    /// </summary>
    public sealed class ServiceProvider
    {
        private static readonly ServiceProvider _instance = new ServiceProvider();
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        private ServiceProvider()
        {
        }

        public static ServiceProvider Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// A second registration of the same type replaces the first.
        /// </summary>
        public void RegisterService(Type type, object service)
        {
            _services[type] = service;
        }

        public void UnRegisterService(Type type)
        {
            _services.Remove(type);
        }

        public bool IsRegistered(Type type)
        {
            return _services.ContainsKey(type);
        }

        /// <summary>
        /// Null when nothing is registered under the type.
        /// </summary>
        public object GetObject(Type type)
        {
            object service;
            _services.TryGetValue(type, out service);
            return service;
        }
    }
}
