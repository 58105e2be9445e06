/*
 * Configures and starts the central assistant. OnInitialize sets up the logger, the central
 * controller and the assistant context in a fixed order, because each later step takes objects
 * from an earlier one; it then loads extensions. OpenShell shows the main window, and if either
 * the service check or the hub URL lookup fails, it asks the user to re-run the wizard and shuts
 * down. RegisterComponents binds interfaces to the shared singletons and binds the dashboard and
 * settings view model interfaces to this project's types.
 */
using MELDADEX.Central.Communication.Assistant.ViewModels;
using MELDADEX.Central.Communication.Assistant.Views;
using MELDADEX.Central.Communication.Central.Assistant.Components;
using MELDADEX.Central.Communication.Central.Assistant.ViewModels;
using MELDADEX.Central.Communication.Central.Components;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Central.Communication.Services;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Controllers;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Framework;
using MELDADEX.Framework.Arguments;
using MELDADEX.Framework.MVVM.Managers;
using MELDADEX.Framework.UI.MVVM;
using System;
using System.Windows;
using System.Windows.Threading;
using MELDADEX.Central.Communication.Central.Controllers;
using MELDADEX.Central.Communication.Central.Assistant.Views;
using MELDADEX.Central.Communication.Central.Managers;

namespace MELDADEX.Central.Communication.Central.Assistant.Controllers
{
    public class MELDEZOCentralAssistantController : MELDEZOAssistantController
    {
        #region Constants
        /// <summary>
        /// The first access creates the controller; App.OnStartup reaches it through this property
        /// to call Initialize.
        /// </summary>
        public static MELDEZOCentralAssistantController Instance => instance ?? (instance = new MELDEZOCentralAssistantController());
        private static MELDEZOCentralAssistantController instance = null;
        #endregion        


        #region Properties
        /// <summary>
        /// Returns the same context singleton that RegisterComponents registers, so the base class
        /// and the resolved services work on one object.
        /// </summary>
        public override MELDEZOCentralAssistantContext AssistantContext => MELDEZOCentralAssistantContext.Instance;

        public override string ExtensionConfigFolder => Constants.ExtensionConfigFolder;
        #endregion

        #region Methods
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The logger is initialized first because the central controller and the context both
            // receive MELDEZOLogger.Instance as their logger.
            var arg = new MELDADEXLoggerInitArgument
            {
                SourceName = "MELDEZO Central Assistant",
                Folder = Constants.LogFolder,
                FileName = "MELDEZOCentralAssistant",
                IsRollingTraceListener = true
            };

            MELDEZOLogger.Instance.Initialize(arg);

            // IsServerSide is false here. This call must come before the context initialization
            // below, which reads ConfigManager.HubConfig and VaultManager from this controller.
            MELDEZOCentralController.Instance.Initialize(new MELDADEXFlashControllerInitArgument
            {
                Logger = MELDEZOLogger.Instance,
                LogFolder = Constants.LogFolder,
                VaultFolder = Constants.VaultFolder,
                SslCertFolder = Constants.SslCertFolder,
                IsServerSide = false
            });

            MELDEZOCentralAssistantContext.Instance.Initialize(new MELDADEXFlashContextInitArgument
            {
                Logger = MELDEZOLogger.Instance,
                HubConfig = MELDEZOCentralController.Instance.ConfigManager.HubConfig,
                VaultManager = MELDEZOCentralController.Instance.VaultManager
            });
            
            // Extensions are loaded last, after the logger, controller and context are ready.
            LoadExtensions();
        }

        protected override DependencyObject OpenShell()
        {
            var shell = new Shell();
            // The shell is shown before the checks, so on failure the window is already open when
            // shutdown is requested, and it is still returned to the caller.
            shell.Show();

            // Fails when CheckServiceInstalled returns false or GetHubURLFromDataBase returns null
            // or empty; either case alone triggers the wizard message and the shutdown.
            if (!CheckServiceInstalled() || String.IsNullOrEmpty(GetHubURLFromDataBase()))
            {
                MessageBox.Show(Resources.Strings.Message_ReRunWizard, Resources.Strings.App_Title_CentralServer, MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
                return shell;

            }

            // This line is reached only when both checks pass; it activates the main panel view
            // resolved from ServiceProvider.
            ViewManager.ActiveView(ServiceProvider.GetService<IRMHCAssistantMainPanelView>());

            return shell;
        }

        protected override void RegisterComponents()
        {
            base.RegisterComponents();
            // These register existing singleton instances. The same context object goes under two
            // types, so resolving either type yields one shared state.
            RegisterComponent<IRMHFlashController>(MELDEZOCentralController.Instance);
            RegisterComponent<MELDADEX.Communication.Flash.Components.IRMHFlashContext>(MELDEZOCentralAssistantContext.Instance);
            RegisterComponent<MELDEZOAssistantContext>(MELDEZOCentralAssistantContext.Instance);
            RegisterComponent<IRMHFlashConfigManager>(MELDEZOCentralConfigManager.Instance);
            // Unlike the registrations above, these bind interfaces to concrete types rather than
            // to instances; the dashboard interface maps to this project's DashboardViewModel.
            RegisterLazyComponent<IRMHCAssistantDashboardViewModel, Central.Assistant.ViewModels.DashboardViewModel>();
            RegisterLazyComponent<IRMHCAssistantSettingsViewModel, MELDEZOCentralAssistantSettingsViewModel>();
        }

        #endregion
    }
}
