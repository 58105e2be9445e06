/*
 * Exposes a read-write flag marking whether the tracked object is new.
 */
namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IChangeTrackingManager
	{
		bool IsNew { get; set; }
	}
}
