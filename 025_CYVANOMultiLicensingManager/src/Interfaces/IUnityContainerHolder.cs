/*
 * Gives access to the Unity dependency-injection container that an implementation holds.
 */
using Unity;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IUnityContainerHolder
	{
		IUnityContainer Container { get; }
	}
}
