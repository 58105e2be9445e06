/*
 * Starts the wizard application. It parses the command-line arguments and validates the
 * configuration file. When the nowait option is given and validation returns no error, the wizard
 * is marked to run silently. It then hooks global UI exception handling and initializes the wizard
 * controller. The silent flag is set before Initialize is called.
 */
using CommandLine;
using MELDADEX.Central.Communication.Assistant.Models;
using MELDADEX.Central.Communication.Central.Managers;
using MELDADEX.Central.Communication.Central.Wizard.Controllers;
using System;
using System.Windows;

namespace MELDADEX.Central.Communication.Central.Wizard
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			// If argument parsing fails, the WithParsed callback is skipped, so no validation runs
			// and the wizard stays in interactive mode.
			Parser.Default.ParseArguments<ConsoleArguments>(e.Args).WithParsed(opts =>
			{
				var error = MELDEZOCentralConfigManager.Instance.ValidateConfigFile(Constants.ConfigFile, opts.Nowait);

				// if nowait is given and the configuration is valid, the wizard runs silently
				if (opts.Nowait && string.IsNullOrEmpty(error))
				{
					MELDEZOCentralWizardController.Instance.IsRunSilent = true;
				}
			});

			// Global exception handling
			DispatcherUnhandledException += App_DispatcherUnhandledException;
			MELDEZOCentralWizardController.Instance.Initialize();
		}

		private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			// Marking the exception handled keeps the dispatcher from tearing down the
			// application. The user sees the full exception text and the error is also logged.
			e.Handled = true;
			MessageBox.Show($"Error occurs:{e.Exception.ToString()}", "MELDADEX.Central.Communication.Central.Assistant", MessageBoxButton.OK);
			MELDADEX.Central.Communication.Components.MELDEZOLogger.Instance.Error(e.Exception);
		}
	}
}
