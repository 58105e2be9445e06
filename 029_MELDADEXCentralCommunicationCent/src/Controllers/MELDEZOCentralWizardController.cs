/*
 * Supplies the central-specific parts of a generic wizard controller as a lazily created
 * singleton. These parts are the main config file, the flash controller, the config manager, the
 * view and view-model pairs, the data manager and a connection-string validation rule.
 * OnInitialize sets up the logger first, then the shared flash controller against the temporary
 * config file. OpenShell creates the window and either shows it or activates the main view and
 * starts the silent run. Helper overrides resolve the server executable path and the server host
 * name that the base wizard asks for.
 */
using MELDADEX.Central.Communication.Assistant.Controllers;
using MELDADEX.Central.Communication.Assistant.ViewModels.Wizards;
using MELDADEX.Central.Communication.Assistant.Validation;
using MELDADEX.Central.Communication.Assistant.Views.Wizards;
using MELDADEX.Central.Communication.Central.Controllers;
using MELDADEX.Central.Communication.Central.Wizard.Validation;
using MELDADEX.Central.Communication.Central.Wizard.ViewModels;
using MELDADEX.Central.Communication.Central.Managers;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Controllers;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Data.Managers;
using MELDADEX.Framework.Arguments;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.MVVM.Managers;
using MELDADEX.Framework.Structural.Data;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Constants = MELDADEX.Central.Communication.Assistant.Constants;

namespace MELDADEX.Central.Communication.Central.Wizard.Controllers
{
	public class MELDEZOCentralWizardController : MELDEZOWizardController
	{
		/// <summary>
		/// Backing field for the singleton. It is created on first access of Instance, and each
		/// later access returns the same object.
		/// </summary>
		private static MELDEZOCentralWizardController instance;
		public static MELDEZOCentralWizardController Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new MELDEZOCentralWizardController();
				}
				return instance;
			}
		}

		public override string MainConfigFile => Constants.ConfigFile;

		/// <summary>
		/// Returns the shared controller singleton. GetFlashController builds a separate controller
		/// for each config file it is given.
		/// </summary>
		public override IRMHFlashController FlashController => MELDEZOCentralController.Instance;

		public override IRMHFlashConfigManager ConfigManager => MELDEZOCentralConfigManager.Instance;

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The logger is set up before the controller below, which is handed
			// MELDEZOLogger.Instance as its logger.
			MELDEZOLogger.Instance.Initialize(new MELDADEXLoggerInitArgument()
			{
				SourceName = $"MELDEZO Central Wizard",
				Folder = Constants.LogFolder,
				FileName = $"MELDEZOCentralWizard"
			});

			// The shared controller works on TempConfigFile rather than MainConfigFile, so wizard
			// edits go to the temporary copy. It is initialized as client side.
			MELDEZOCentralController.Instance.Initialize(new MELDADEXFlashControllerInitArgument()
			{
				ConfigFile = TempConfigFile,
				Logger = MELDEZOLogger.Instance,
				LogFolder = Constants.LogFolder,
				VaultFolder = Constants.VaultFolder,
				SslCertFolder = Constants.SslCertFolder,
				IsServerSide = false
			});
		}

		protected override DependencyObject OpenShell()
		{
			var windowWizard = new Shell();
			// In silent mode the window is created but never shown. The main view is still
			// activated before RunInSilent is called, and the window object is returned in both
			// cases.
			if (!IsRunSilent)
			{
				windowWizard.Show();
				ViewManager.ActiveView(ServiceProvider.GetService<IRMHCWizardMainView>());
			}
			else
			{
				ViewManager.ActiveView(ServiceProvider.GetService<IRMHCWizardMainView>());
				RunInSilent();
			}
			return windowWizard;
		}

		protected override void RegisterComponents()
		{
			base.RegisterComponents();

			// Wizard Controller 
			RegisterComponent<IRMHCWizardController>(this);

			// Screen components
			RegisterComponent<IRMHCWizardMainView, MELDEZOWizardMainView>();
			RegisterComponent<IRMHCWizardMainViewModel, MELDEZOCentralWizardMainViewModel>();
			RegisterComponent<IRMHCWizardWelcomeView, MELDEZOWizardWelcomeView>();
			RegisterComponent<IRMHCWizardWelcomeViewModel, MELDEZOWizardWelcomeViewModel>();
			RegisterComponent<IRMHCWizardConnectionStringView, MELDEZOWizardConnectionStringView>();
			RegisterComponent<IRMHCWizardConnectionStringViewModel, MELDEZOWizardConnectionStringViewModel>();
			RegisterComponent<IRMHCWizardStoresView, MELDEZOWizardStoresView>();
			RegisterComponent<IRMHCWizardStoresViewModel, MELDEZOWizardStoresViewModel>();
			RegisterComponent<IRMHCWizardHubConfigView, MELDEZOWizardHubConfigView>();
			RegisterComponent<IRMHCWizardHubConfigViewModel, MELDEZOWizardHubConfigViewModel>();
			RegisterComponent<IRMHCWizardServicesConfigView, MELDEZOWizardServicesConfigView>();
			RegisterComponent<IRMHCWizardServicesConfigViewModel, MELDEZOWizardServicesConfigViewModel>();
			RegisterComponent<IRMHCWizardOutputConfigView, MELDEZOWizardOutputConfigView>();
			RegisterComponent<IRMHCWizardOutputConfigViewModel, MELDEZOWizardOutputConfigViewModel>();
			RegisterComponent<IRMHCWizardFinalizeView, MELDEZOWizardFinalizeView>();
			RegisterComponent<IRMHCWizardFinalizeViewModel, MELDEZOWizardFinalizeViewModel>();

			// Flash Controller and Config Manager
			RegisterComponent<IRMHFlashController>(MELDEZOCentralController.Instance);
			// Registers the same singleton instances that the FlashController and ConfigManager
			// properties return.
			RegisterComponent<IRMHFlashConfigManager>(MELDEZOCentralConfigManager.Instance);

			// Database
			RegisterComponent<IRMHDataManager>(MELDEZODataManager.Instance);

			// Validation
			RegisterComponent<ConnectionStringValidationRule, CentralConnectionStringValidationRule>();
		}

		protected override IRMHFlashController GetFlashController(string configFile)
		{
			// Each call creates a new, independent controller bound to the given config file.
			// IsServerSide is not set here and keeps its default.
			var result = new MELDEZOCentralController();
			result.Initialize(new MELDADEXFlashControllerInitArgument()
			{
				ConfigFile = configFile,
				Logger = MELDEZOLogger.Instance,
				LogFolder = Constants.LogFolder,
				VaultFolder = Constants.VaultFolder,
				SslCertFolder = Constants.SslCertFolder
			});
			return result;
		}

		protected override string GetBinPathFromRegistry()
		{
			// Any exception while reading the registry is swallowed, and the default install path
			// is used instead.
			try
			{
				var path = RegistryHelper.GetMELDADEXValue(Constants.AppName, "Path");
				// The registry value is used only when it is present, not blank and points to an
				// existing file. A value naming a deleted executable falls through to the default.
				if (path != null && !string.IsNullOrWhiteSpace(path.ToString()) && File.Exists(path.ToString()))
				{
					return path.ToString();
				}
			}
			catch { }

			// The fallback is the server executable under the 32-bit Program Files folder.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Contoso Labs\MELDADEX Central Flash Server\MELDADEX.Central.Communication.Central.exe");
		}

		protected override string GetServerIP()
		{
			var server = string.Empty;
			// Only the first input gateway is considered. If there is none, or its URL does not
			// parse as a Uri, the result is an empty string. Otherwise it is just the host part,
			// without scheme, port or path.
			var input = ConfigManager.HubConfig.InputGateways.FirstOrDefault();
			if (input != null && Uri.TryCreate(input.FullUrl, new UriCreationOptions(), out Uri uri))
			{
				server = uri.Host;
			}

			return server;
		}
	}
}
