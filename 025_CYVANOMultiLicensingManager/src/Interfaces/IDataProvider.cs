/*
 * Tests a connection string asynchronously and opens a transaction context for database work.
 */
using CYVANO.MultiLicensingManager.Models;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IDataProvider
	{
		Task<MeldadexConnectionStatus> TestDbConnectionAsync(string connectionString);
		Task<IMeldadexTransactionContext> StartTransactionContextAsync();
	}
}
