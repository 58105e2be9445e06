/*
 * Resolves services by type from a Unity container and can initialize the factory.
 */
namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IServiceFactory: IUnityContainerHolder
	{
		T Resolve<T>();
		object Resolve(System.Type type);
		void Initialize();
	}
}
