/*
 * Gives the main form two calls: it reads the UI configuration from the injected config manager
 * and runs the stock-take table upgrade through the database manager commands.
 */
using MELDADEX.Central.Manager.ViewModels.Config;
using System;
using System.Threading.Tasks;

using RM = CYVANO.MultiLicensingManager;
using System.Security.Cryptography;
using System.Data.SqlClient;

namespace CYVANO.MultiLicensingManager.UiControllers
{
    public sealed class MainFormUiController
    {
        private readonly RM.Interfaces.IUiConfigManager _configManager;
        private readonly RM.Interfaces.IDatabaseManagerCommands _databaseManager;

        public MainFormUiController(
            RM.Interfaces.IUiConfigManager configManager,
            RM.Interfaces.IDatabaseManagerCommands databaseManager)
        {
            _configManager = configManager;
            _databaseManager = databaseManager;
        }

        public UiConfig GetUiConfig()
        {
            return _configManager.GetConfig();
        }

        /// <summary>
        /// Completes when the stock-take table upgrade completes, and any exception from that
        /// upgrade reaches the caller.
        /// </summary>
        public async Task ExecuteUpgradeDatabaseAsync()
        {
            await _databaseManager.ExecuteUpgradeStockTakeTable();
        }
    }
}
