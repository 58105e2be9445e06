/*
 * Declares a Unity-backed service resolver that resolves by generic type or by Type, and has an
 * Initialize method.
 */
using System;
using Unity;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IServiceFactory : IUnityContainerHolder
    {
        T Resolve<T>();

        object Resolve(Type type);

        void Initialize();
    }
}
