/*
 * Validates the configuration file before anything else starts. If validation returns an error, it
 * shows that error with a resource message, requests shutdown and returns, so the exception
 * handler is never attached and the assistant controller is never initialized. Otherwise it routes
 * unhandled UI-thread exceptions to a message box, then initializes the controller singleton that
 * drives the rest of startup.
 */
using MELDADEX.Central.Communication.Central.Assistant.Controllers;
using MELDADEX.Central.Communication.Central.Managers;
using MELDADEX.Communication.Flash;
using MELDADEX.Communication.Flash.Enums;
using System;
using System.Windows;
using System.Windows.Threading;

namespace MELDADEX.Central.Communication.Central.Assistant
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {

            var cfgValidateErr = MELDEZOCentralConfigManager.Instance.ValidateConfigFile(Constants.ConfigFile);
            if (!string.IsNullOrWhiteSpace(cfgValidateErr))
            {
                MessageBox.Show($"{cfgValidateErr}. {MELDADEX.Central.Communication.Resources.Strings.Message_ReRunWizard}", MELDADEX.Central.Communication.Resources.Strings.App_Title_CentralServer, MessageBoxButton.OK, MessageBoxImage.Error);
                // Shutdown only requests the exit and does not end this method, so the return is
                // what keeps startup from continuing.
                Application.Current.Shutdown();

                return;

            }

            this.DispatcherUnhandledException += App_DispatcherUnhandledException;

            MELDEZOCentralAssistantController.Instance.Initialize();
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the application running after a UI-thread
            // exception instead of letting WPF terminate it.
            e.Handled = true;

            MessageBox.Show($"Error occurs:{e.Exception}", "MELDADEX.Central.Communication.Central.Assistant", MessageBoxButton.OK);
        }
    }
}
