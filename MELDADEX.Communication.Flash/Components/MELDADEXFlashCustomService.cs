using System;
using System.Collections.Generic;
using System.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Communication.Flash.Models.Utilities;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// Loads the extension assemblies of ExtensionConfigFolder (and its sub-folders) with MEF,
    /// serves the API extensions among them and runs the background extensions: each every
    /// ProcessInterval milliseconds, and with the feedback whose path names it. An extension's own
    /// settings are kept in the folder as {Name}.json, shared with the assistant extension of the
    /// same name that edits them.
    /// </summary>
    public class MELDADEXFlashCustomService : MELDADEXFlashServiceComponent
    {
        public virtual string ExtensionConfigFolder => Path.Combine(AppContext.BaseDirectory, "Extensions");

        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

        public MELDADEXFlashBOProcessor BOProcessor { get; set; }

        public List<IRMHFlashApiExtension> ApiExtensions { get; private set; } = new List<IRMHFlashApiExtension>();

        public List<IRMHFlashBackgroundExtension> BackgroundExtensions { get; private set; } = new List<IRMHFlashBackgroundExtension>();

        public void LoadExtensions()
        {
            // The folder may be written the Windows way; backslashes are separators here too.
            var folder = ExtensionConfigFolder.Replace('\\', Path.DirectorySeparatorChar);
            if (!Directory.Exists(folder))
            {
                Logger.Info($"No extension folder {folder}: no extension loaded.");
                return;
            }
            var files = Directory.GetFiles(folder, "*.dll", SearchOption.AllDirectories);
            // An extension's own dependencies are found beside it; the host's come from the host.
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                var file = files.FirstOrDefault(o => string.Equals(Path.GetFileNameWithoutExtension(o), name.Name, StringComparison.OrdinalIgnoreCase));
                return file == null ? null : context.LoadFromAssemblyPath(file);
            };
            // Dependencies whose types need what this platform lacks (WPF) stay loadable for the
            // extensions that call into them, but are not searched for exports.
            var assemblies = files.Select(LoadAssembly).Where(o => o != null && HasLoadableTypes(o)).ToList();
            var container = new ContainerConfiguration().WithAssemblies(assemblies).CreateContainer();
            ApiExtensions = container.GetExports<IRMHFlashApiExtension>().ToList();
            foreach (var extension in ApiExtensions)
            {
                extension.Initialize(CreateInitArgument(folder, extension.Name));
                Logger.Info($"API extension {extension.Name} {extension.ExtensionGuid} loaded.");
            }
            var hubProxy = new MELDADEXFlashHubProxy { Logger = Logger, FlashContext = FlashContext, Config = Config, BOProcessor = BOProcessor };
            foreach (var extension in container.GetExports<IRMHFlashBackgroundExtension>())
            {
                try
                {
                    var argument = CreateInitArgument(folder, extension.Name);
                    argument.HubProxy = hubProxy;
                    extension.Initialize(argument);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Background extension {extension.Name} could not start: {ex}");
                    continue;
                }
                BackgroundExtensions.Add(extension);
                Logger.Info($"Background extension {extension.Name} {extension.ExtensionGuid} loaded.");
                Task.Run(() => RunBackgroundExtension(extension, cancellation.Token));
            }
        }

        public void StopExtensions()
        {
            cancellation.Cancel();
        }

        /// <summary>
        /// Hands another hub's report on a group to the background extensions of the module its
        /// feedback path names (all of them when it names none).
        /// </summary>
        public void FeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package)
        {
            var module = package.ModuleName;
            foreach (var extension in BackgroundExtensions.Where(o => string.IsNullOrEmpty(module) || string.Equals(o.Name, module, StringComparison.OrdinalIgnoreCase)))
            {
                try
                {
                    extension.FeedbackBoGroupStatus(package);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        private MELDADEXFlashExtensionInitArgument CreateInitArgument(string folder, string extensionName)
        {
            return new MELDADEXFlashExtensionInitArgument
            {
                ConnectionString = Config.MainDatabaseConnectionString,
                Logger = Logger,
                FlashContext = FlashContext,
                ExtensionConfig = new MELDADEXFlashExtensionConfiguration(Path.Combine(folder, $"{extensionName}.json"))
            };
        }

        private async Task RunBackgroundExtension(IRMHFlashBackgroundExtension extension, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    await extension.ExecuteAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                await Task.Delay(Math.Max(extension.ProcessInterval, 100), token).ContinueWith(_ => { });
            }
        }

        /// <summary>
        /// Runs api/extension/{name}/{action} on the API extension of that name (any case) and
        /// writes its response.
        /// </summary>
        public async Task ExecuteApiAction(HttpContext context, bool isPost)
        {
            var name = (string)context.GetRouteValue("name");
            var action = (string)context.GetRouteValue("action");
            var extension = ApiExtensions.FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
            // An extension may read the body more than once (it rewinds it first).
            context.Request.EnableBuffering();
            MELDADEXHttpResponse response;
            try
            {
                response = extension == null
                    ? new MELDADEXHttpResponse { HttpStatusCode = (int)HttpStatusCode.NotFound, Result = $"No API extension {name}." }
                    : isPost ? await extension.ExecutePostAction(action, context) : await extension.ExecuteGetAction(action, context);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                response = new MELDADEXHttpResponse { HttpStatusCode = (int)HttpStatusCode.InternalServerError, Result = ex.Message };
            }
            context.Response.StatusCode = response.HttpStatusCode;
            if (response.Result != null)
            {
                await context.Response.WriteAsync(response.Result);
            }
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
                // By name, so that an assembly the host already has is not loaded twice.
                return AssemblyLoadContext.Default.LoadFromAssemblyName(AssemblyName.GetAssemblyName(file));
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }
    }
}
