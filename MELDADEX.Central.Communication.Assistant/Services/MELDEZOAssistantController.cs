using System;
using System.Collections.Generic;
using System.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.ServiceProcess;
using MELDADEX.Central.Communication.Assistant.ViewModels;
using MELDADEX.Central.Communication.Assistant.Views;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Data.Managers;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.Logger;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Services
{
    /// <summary>
    /// The assistant beside a hub service: its context, the assistant extensions of the service's
    /// extension folder, and the main panel (dashboard and settings).
    /// </summary>
    public abstract class MELDEZOAssistantController : MELDADEXApplicationController
    {
        public abstract MELDEZOAssistantContext AssistantContext { get; }

        /// <summary>
        /// The folder the assistant extensions are loaded from, where their settings are kept as
        /// {Name}.json: the service's extension folder.
        /// </summary>
        public abstract string ExtensionConfigFolder { get; }

        public List<IRMHFlashAssistantExtension> AssistantExtensions { get; private set; } = new List<IRMHFlashAssistantExtension>();

        protected override void RegisterComponents()
        {
            base.RegisterComponents();
            RegisterComponent<MELDEZOAssistantController>(this);
            RegisterComponent<IRMHLogger>(MELDEZOLogger.Instance);
            RegisterComponent<IRMHCAssistantMainPanelView, MELDEZOAssistantMainPanelView>();
            RegisterComponent<IRMHCAssistantMainPanelViewModel, MELDEZOAssistantMainPanelViewModel>();
        }

        /// <summary>
        /// Loads the assistant extensions of the extension folder (and its sub-folders) with MEF,
        /// as the service loads its own, and initializes each with the hub's database and the
        /// context.
        /// </summary>
        protected void LoadExtensions()
        {
            var folder = ExtensionConfigFolder.Replace('\\', Path.DirectorySeparatorChar);
            if (!Directory.Exists(folder))
            {
                MELDEZOLogger.Instance.Info($"No extension folder {folder}: no assistant extension loaded.");
                return;
            }
            var files = Directory.GetFiles(folder, "*.dll", SearchOption.AllDirectories);
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                var file = files.FirstOrDefault(o => string.Equals(Path.GetFileNameWithoutExtension(o), name.Name, StringComparison.OrdinalIgnoreCase));
                return file == null ? null : context.LoadFromAssemblyPath(file);
            };
            // Assemblies whose types cannot all be loaded here are not searched for exports.
            var assemblies = files.Select(LoadAssembly).Where(o => o != null && HasLoadableTypes(o)).ToList();
            var container = new ContainerConfiguration().WithAssemblies(assemblies).CreateContainer();
            foreach (var extension in container.GetExports<IRMHFlashAssistantExtension>())
            {
                try
                {
                    extension.Initialize(new MELDADEXFlashExtensionInitArgument
                    {
                        ConnectionString = AssistantContext.Config.MainDatabaseConnectionString,
                        Logger = MELDEZOLogger.Instance,
                        FlashContext = AssistantContext,
                        ExtensionConfig = new MELDADEXFlashExtensionConfiguration(Path.Combine(folder, $"{extension.Name}.json"))
                    });
                    AssistantExtensions.Add(extension);
                }
                catch (Exception ex)
                {
                    MELDEZOLogger.Instance.Error($"Assistant extension {extension.Name} could not start: {ex}");
                }
            }
        }

        /// <summary>
        /// Whether the service the config names is installed on this machine.
        /// </summary>
        protected bool CheckServiceInstalled()
        {
            return ServiceController.GetServices().Any(o => string.Equals(o.ServiceName, AssistantContext.Config.ServiceName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The hub address the service wrote into the central database when it was set up.
        /// </summary>
        protected string GetHubURLFromDataBase()
        {
            MELDEZODataManager.Instance.ConnectionString = AssistantContext.Config.MainDatabaseConnectionString;
            return AsyncHelper.RunSync(() => MELDEZODataManager.Instance.GetMELDADEXCentralModel(true)).HubURL;
        }

        private static bool HasLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.DefinedTypes.Any();
            }
            catch (ReflectionTypeLoadException)
            {
                return false;
            }
        }

        private static Assembly LoadAssembly(string file)
        {
            try
            {
                return AssemblyLoadContext.Default.LoadFromAssemblyName(AssemblyName.GetAssemblyName(file));
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }
    }
}
