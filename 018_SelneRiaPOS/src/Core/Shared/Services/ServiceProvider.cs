/*
 * Process-wide registry that maps a type to one service object, kept in the dictionary of a lazily
 * created singleton. Services are added and removed by type. Lookup by generic parameter throws
 * when nothing is registered, while lookup by Type returns null; UserPreferences finds the current
 * ISecurity the second way.
 */
#region Sys
using System;
using System.Collections.Generic;

#endregion

namespace SelneRia.POS.Core.Shared.Services
{
    /// <summary>
    /// The Service Provider...
    /// </summary>
    public sealed class ServiceProvider : IServiceProvider
    {
        /// <summary>
        /// The collection of registered services
        /// </summary>
        private Dictionary<Type, Object> _services;
        private static ServiceProvider _instance;

        /// <summary>
        /// Base constructor
        /// </summary>
        private ServiceProvider()
        {
            _services = new Dictionary<Type, Object>();
        }

        /// <summary>
        /// The Singleton
        /// </summary>
        public static ServiceProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ServiceProvider();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Registers a new Service
        /// </summary>
        /// <param name="type"></param>
        /// <param name="service"></param>
        public void RegisterService(Type type, Object service)
        {
            // The first registration for a type wins and later ones are ignored silently, so
            // replacing a service needs UnRegisterService first.
            if (!_services.ContainsKey(type))
            {
                _services.Add(type, service);
            }
        }

        public void UnRegisterService(Type type)
        {
            if (_services.ContainsKey(type))
            {
                _services.Remove(type);
            }
        }

        /// <summary>
        /// Retrieves a Service
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetService<T>() where T : IService
        {
            Type serviceType = typeof(T);
            // Indexing throws KeyNotFoundException when T was never registered, and the cast
            // throws InvalidCastException if the stored object is not a T; check IsRegistered<T>
            // first when absence is possible.
            return (T)_services[serviceType];
        }

        /// <summary>
        /// Checks if a Service has been registered
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public bool IsRegistered<T>() where T : IService
        {
            Type serviceType = typeof(T);
            return _services.ContainsKey(serviceType);
        }

        public bool IsRegistered(Type serviceType)
        {
            return _services.ContainsKey(serviceType);

        }

        public object GetService(Type serviceType)
        {
            // Unlike GetService<T>, an unregistered type yields null here rather than an
            // exception.
            if (!_services.ContainsKey(serviceType))
            {
                return null;
            }

            return _services[serviceType];
        }
    }
}
