/*
 * Declares access to a Unity dependency injection container.
 */
using Unity;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IUnityContainerHolder
    {
        IUnityContainer Container { get; }
    }
}
