/*
 * Declares database setup and upgrade operations. Most take an explicit connection string rather
 * than a transaction context.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDatabaseManagerCommands
    {
        /// <summary>
        /// forceInstallAll defaults to false here.
        /// </summary>
        Task ExecuteUpgradeDatabaseAsync(bool forceInstallAll = false);
        /// <summary>
        /// Here both flags default to true, which differs from ExecuteUpgradeDatabaseAsync; the
        /// result is an int.
        /// </summary>
        Task<int> RunUpgradeDatabaseAsync(string connectionString, bool forceInstallAll = true, bool isSilentInstall = true);
        Task ExecuteForceInstallTables(string connectionString, bool isSilentInstall);
        Task ExecuteUpgradeCentralTable();
        Task<int> ValidateRoleMember(string connectionString);
        Task<string> selectCurrentUser(string connectionString);
        /// <summary>
        /// Takes scripts as a sequence of streams.
        /// </summary>
        Task ExecuteScriptsOnDatababse(string connectionString, IEnumerable<Stream> scripts);
    }
}
