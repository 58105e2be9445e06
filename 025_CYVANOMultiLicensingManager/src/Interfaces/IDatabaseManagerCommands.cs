/*
 * Runs async database maintenance: schema upgrades on the default or a given connection string,
 * with a flag to force all installs, plus table-specific installs.
 */
using CYVANO.MultiLicensingManager.Helper;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IDatabaseManagerCommands
	{
		Task ExecuteUpgradeDatabaseAsync(bool forceInstallAll = false);
		Task ExecuteUpgradeDatabaseAsync(string connectionString, bool forceInstallAll = false);
		Task ExecuteForceInstallTables(string connectionString);
		Task ExecuteUpgradeStockTakeTable();
	}
}
