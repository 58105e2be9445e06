using System;
using System.Diagnostics;
using System.Net;
using System.ServiceProcess;
using MELDADEX.Framework.Enums;

namespace MELDADEX.Framework.Helpers
{
    /// <summary>
    /// Process-wide settings a service applies before it opens any connection, and the control of
    /// other services of the machine (the Windows service manager).
    /// </summary>
    public static class ServiceHelper
    {
        /// <summary>
        /// Lets outgoing HTTPS calls use TLS 1.2 and stops the client from waiting for
        /// "100 Continue" before it sends a request body.
        /// </summary>
        public static void ServicePointManager_Init()
        {
#pragma warning disable SYSLIB0014
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = false;
#pragma warning restore SYSLIB0014
        }
    
        /// <summary>
        /// Asks the service to stop and waits up to the given seconds for it.
        /// </summary>
        public static void StopService(string serviceName, int timeoutSeconds)
        {
            using (var service = new ServiceController(serviceName))
            {
                if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                    service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(timeoutSeconds));
            }
        }

        /// <summary>
        /// Sets how the system starts the service (sc.exe config).
        /// </summary>
        public static void ChangeStartMode(string serviceName, MELDADEXServiceStartMode startMode)
        {
            var start = startMode == MELDADEXServiceStartMode.Automatic ? "auto" : startMode.ToString().ToLowerInvariant();
            using (var process = Process.Start(new ProcessStartInfo("sc.exe", $"config \"{serviceName}\" start= {start}") { UseShellExecute = false, CreateNoWindow = true }))
                process.WaitForExit();
        }
    }
}
