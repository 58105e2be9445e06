/*
 * Gives the main form one place to read the UI configuration, run the database upgrades, check the
 * connected login's role and current user, and publish the logged-in user's security manager and
 * the central configuration holder into the shared ServiceFactory container. Every dependency
 * arrives through the constructor. The two publishing methods register the instances this
 * controller holds for ISecurityManager and ICentralConfigurationHolder, so code that resolves
 * those types later gets these same objects.
 */
using System;
using System.Threading.Tasks;
using Unity;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels.Config;
using MELDADEX.Central.Models.Security;

namespace MELDADEX.Central.Manager.UiControllers
{
	public sealed class MainFormUiController
	{
		private readonly IUiConfigManager _configManager;
		private readonly IDatabaseManagerCommands _databaseManager;
		private readonly ISecurityManager _security;
		private readonly IConnectionStringFactory _csf;
		private readonly ICentralConfigurationHolder _configurationHolder;

		public MainFormUiController(IUiConfigManager configManager,
			IDatabaseManagerCommands databaseManager,
			ISecurityManager security,
			ICentralConfigurationHolder configurationHolder,
			IConnectionStringFactory csf)
		{
			_configManager = configManager;
			_databaseManager = databaseManager;
			_security = security;
			_configurationHolder = configurationHolder;
			_csf = csf;
		}

		public UiConfig GetUiConfig()
		{
			return _configManager.GetConfig();
		}

		public async Task ExecuteUpgradeDatabaseAsync()
		{
			// The general upgrade finishes before the central table upgrade starts, because the
			// two awaits run in sequence.
			await _databaseManager.ExecuteUpgradeDatabaseAsync(false);
			await _databaseManager.ExecuteUpgradeCentralTable();
		}

		public async Task<Tuple<int, string>> ValidateRoleMember()
		{
			// Each query asks the factory for its own connection string, and the role check
			// completes before the current-user query starts. Item1 of the result is the role
			// check's integer and Item2 is the current user string.
			var _RoleMember = await _databaseManager.ValidateRoleMember(_csf.GetConnectionString());
			var _CurrentUser = await _databaseManager.selectCurrentUser(_csf.GetConnectionString());
			return Tuple.Create(_RoleMember, _CurrentUser);
		}

		public async Task<ISecurityManager> SetLoggedUserAsync(HQUserModel hQUserModel)
		{
			// The user is set on the instance before it is registered, so anything that resolves
			// ISecurityManager afterwards sees this logged user.
			_security.LoggedUser = hQUserModel;
			ServiceFactory.Default.Container.RegisterInstance(typeof(ISecurityManager), _security);
			// No real asynchronous work happens here, so the returned task is already complete.
			return await Task.FromResult( _security);
		}

		public async Task LoadCentralConfigurationAsync()
		{
			// The method only registers the holder it was given and reads no configuration itself.
			ServiceFactory.Default.Container.RegisterInstance(typeof(ICentralConfigurationHolder), _configurationHolder);
			await Task.FromResult(0);
		}
	}
}
