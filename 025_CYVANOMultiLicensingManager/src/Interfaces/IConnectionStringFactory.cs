/*
 * Supplies a database connection string on demand to whatever needs one.
 */
namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IConnectionStringFactory
	{
		string GetConnectionString();
	}
}
