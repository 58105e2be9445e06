/*
 * Entry point that installs process-wide exception handlers, enables unencrypted HTTP/2, pins the
 * working directory to the executable's folder, then parses the command line and hands control to
 * the central controller singleton. The controller is initialized first, then its service config
 * is read, then Run is awaited. The exit code is 0 once Run completes and -1 when argument parsing
 * fails.
 */
using CommandLine;
using MELDADEX.Central.Communication.Central.Controllers;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Framework.Helpers;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central
{
    public class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // Logs unhandled exceptions through the logger singleton; the handler does not stop
            // the process from terminating.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            // Lets SocketsHttpHandler speak HTTP/2 over plain http (h2c); it must be set before
            // any HTTP handler is created.
            AppContext.SetSwitch("System.Net.Http.SocketsHttpHandler.Http2UnencryptedSupport", true);
            ServiceHelper.ServicePointManager_Init();
            // Relative paths, such as the config path and the Constants folders, then resolve
            // against the executable's folder instead of the launch directory.
            Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            // MapResult runs the first lambda on a successful parse and the second on errors, help
            // or version requests.
            var r = await Parser.Default.ParseArguments<ServiceArguments>(args)
                   .MapResult(
                     async (ServiceArguments opts) =>
                     {
                         try
                         {
                             var controllerInitArgument = new MELDADEXFlashControllerInitArgument
                             {
                                 ConfigFile = opts.ConfigPath,
                                 ServiceId = opts.ServiceID,
                                 ServiceType = (MELDADEXFlashServiceType)opts.ServiceType,
                                 Logger = MELDEZOLogger.Instance,
                                 LogFolder = Constants.LogFolder,
                                 VaultFolder = Constants.VaultFolder,
                                 SslCertFolder = Constants.SslCertFolder
                             };
                             MELDEZOCentralController.Instance.Initialize(controllerInitArgument);
                             // Only valid after Initialize, since it reads the configuration that
                             // call loaded for this service type and id.
                             var cnf = MELDEZOCentralController.Instance.GetServiceConfig(controllerInitArgument.ServiceType, controllerInitArgument.ServiceId);
                             MELDEZOLogger.Instance.Info($"Service {cnf.ServiceName} is started. ");
                             // Main stays alive until the task returned by Run completes.
                             await MELDEZOCentralController.Instance.Run();
                             MELDEZOLogger.Instance.Info($"Service {cnf.ServiceName} is started. ");
                         }
                         catch (Exception ex)
                         {
                             throw ex;
                         }
                         return 0;
                     },
                  errs =>
                  {
                      return Task.FromResult(-1);
                  });
            return r;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MELDEZOLogger.Instance.Error("CurrentDomain_UnhandledException: " + e.ExceptionObject.ToString());
        }

        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Marks the exception as observed so the runtime does not escalate it; nothing is
            // logged.
            e.SetObserved();
        }
    }
}
