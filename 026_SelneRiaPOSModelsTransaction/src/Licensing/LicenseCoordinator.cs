/*
 * Builds the licence service once, lazily, from grace defaults that positive settings override,
 * and gives it delegates for logging, message boxes, UI-thread dispatch and shutdown.
 * ValidateLicense is the main entry point: it initializes on first use, validates, and runs the
 * validated callback on success. The watchdog and exit hooks do nothing until the service exists.
 * Every UI action goes through InvokeOnUi.
 */
namespace SelneRia.POS.Models.Transaction.Licensing
{
    using System;
    using System.Windows;
    using MELDADEX.Licensing;
    using SelneRia.POS.Core.BaseDialogs;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.Service.Logging;

    /// <summary>
    /// The till's side of the shared MELDADEX licensing core: creates the licence service with the
    /// POS grace configuration from RMHPOS.config, wires it to <see cref="MeldadexLicenseAdapter"/>
    /// and <see cref="LicenseMessages"/>, and reports to the transaction through its callbacks.
    /// </summary>
    internal sealed class LicenseCoordinator
    {
        private readonly Action<string> _updateStatus;
        private readonly Action _showLicenseDialog;
        private readonly Action _licenseValidated;
        private readonly LicenseMessages _messages = new LicenseMessages();
        /// <summary>
        /// Null until EnsureInitialized runs; once it is set, initialization never runs again.
        /// </summary>
        private AldeTraService _licenseService;

        private const uint WatchDogIntervalDefault = 2400; // seconds
        private const int PanicHeartbeatDefault = 60;      // minutes
        private const int GraceHeartbeatDefault = 60;      // minutes
        /// <summary>
        /// 336 hours becomes 336 × 60 = 20160 minutes in GracePeriodMinutes.
        /// </summary>
        private const double GracePeriodHoursDefault = 336;

        /// <summary>
        /// licenseValidated runs after each successful validation (the transaction fills in the
        /// licence's customer number there).
        /// </summary>
        public LicenseCoordinator(Action<string> updateStatus, Action showLicenseDialog, Action licenseValidated)
        {
            // Null callbacks become no-ops, so later code calls them without null checks.
            _updateStatus = updateStatus ?? (_ => { });
            _showLicenseDialog = showLicenseDialog ?? (() => { });
            _licenseValidated = licenseValidated ?? (() => { });
        }

        public void EnsureInitialized()
        {
            if (_licenseService != null) return;

            var config = new GraceConfiguration
            {
                WatchDogInterval = WatchDogIntervalDefault,
                PanicHeartbeat = PanicHeartbeatDefault,
                GraceHeartbeat = GraceHeartbeatDefault,
                GracePeriodMinutes = GracePeriodHoursDefault * 60,
                ProductCode = RHSettings.ProductCode,
                AppCode = RHSettings.ProductCode
            };
            // A positive setting replaces its default, while zero or negative keeps it. Heartbeat
            // settings are multiplied by 60, so a PanicHeartbeat of 2 becomes 120, while
            // WatchDogInterval and GracePeriod are used as given.
            if (RHSettings.WatchDogInterval > 0) config.WatchDogInterval = (uint)RHSettings.WatchDogInterval;
            if (RHSettings.PanicHeartbeat > 0) config.PanicHeartbeat = RHSettings.PanicHeartbeat * 60;
            if (RHSettings.GraceHeartbeat > 0) config.GraceHeartbeat = RHSettings.GraceHeartbeat * 60;
            if (RHSettings.GracePeriod > 0) config.GracePeriodMinutes = RHSettings.GracePeriod;

            // Both loggers ignore the bool argument and prefix messages with [LICENSE]; errors go
            // through WriteErrorWithoutPopError.
            Action<string, bool> log = (m, p) => Logger.WriteMessage("[LICENSE] " + m);
            Action<string, bool> logError = (m, p) => Logger.WriteErrorWithoutPopError("[LICENSE] " + m, false);
            // Maps Error and Warning to the matching message-box icon and any other level to
            // Information, and always shows the box through InvokeOnUi.
            Action<string, string, NotificationLevel> notify = (msg, caption, level) =>
                InvokeOnUi(() => SelvaRel.Show(msg, caption, MessageBoxButton.OK,
                    level == NotificationLevel.Error ? MessageBoxImage.Error : level == NotificationLevel.Warning ? MessageBoxImage.Warning : MessageBoxImage.Information, false));
            // With a WPF application, the exit code reaches Shutdown on the UI thread; without
            // one, Environment.Exit ends the process at once.
            Action<int> exitApp = code =>
            {
                if (Application.Current != null) InvokeOnUi(() => Application.Current.Shutdown(code));
                else Environment.Exit(code);
            };

            _licenseService = new AldeTraService(new MeldadexLicenseAdapter(), _messages, log, logError, notify, InvokeOnUi, exitApp);

            // Keys from the LicenseSpring section of RMHPOS.config take precedence when both are set.
            var apiKey = RHSettings.ApiKey;
            var sharedKey = RHSettings.SharedKey;
            // Example: LSApiKey set but LSSharedKey blank keeps both ApiKey and SharedKey, so the
            // two keys never come from different sources.
            if (!string.IsNullOrWhiteSpace(RHSettings.LSApiKey) && !string.IsNullOrWhiteSpace(RHSettings.LSSharedKey))
            {
                apiKey = RHSettings.LSApiKey;
                sharedKey = RHSettings.LSSharedKey;
            }

            _licenseService.Initialize(apiKey, sharedKey, RHSettings.ProductCode, RHSettings.GlobalMutexName, config.AppCode, string.Empty, config);

            // A failing startup check is only logged, so initialization still counts as done and
            // ValidateLicense goes on.
            try
            {
                var startup = _licenseService.StartupConnectivity(_updateStatus);
                if (startup != null && startup.ShouldExitApplication)
                {
                    var grace = _licenseService.GetGracePeriodRemainingTime();
                    // The grace-expired message shows only when the service asks to exit and the
                    // remaining grace is null or at most zero; this method shows the message but
                    // does not exit itself.
                    if (grace == null || grace.Value <= TimeSpan.Zero)
                    {
                        notify(_messages.CannotStartOfflineGraceExpired, _messages.LicenseMessageTitle, NotificationLevel.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                logError("StartupConnectivity failed: " + ex.Message, false);
            }
        }

        /// <summary>
        /// True when the licence validates. Otherwise the licence dialog has been shown by the
        /// service, or a fatal result has scheduled the shutdown.
        /// </summary>
        public bool ValidateLicense()
        {
            // Lets callers validate without first calling EnsureInitialized; the first call also
            // runs the startup check.
            EnsureInitialized();
            var result = _licenseService.ValidateLicense(_showLicenseDialog, _updateStatus);
            if (result)
            {
                _licenseValidated();
            }
            return result;
        }

        public void OnWatchdogException(Exception ex)
        {
            // Before initialization, the null-conditional call makes this a no-op.
            _licenseService?.OnWatchdogException(ex, _updateStatus);
        }

        public void UpdateGraceOnExitSafe()
        {
            // Exceptions from the service are logged and never reach the caller.
            try { _licenseService?.UpdateGraceOnExitSafe(); }
            catch (Exception ex) { Logger.WriteErrorWithoutPopError("[LICENSE] UpdateGraceOnExitSafe error: " + ex.Message, false); }
        }

        private static void InvokeOnUi(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            // Off the UI thread, Dispatcher.Invoke blocks until the action finishes; on the UI
            // thread, or with no Application, the action runs inline.
            if (dispatcher != null && !dispatcher.CheckAccess()) dispatcher.Invoke(action);
            else action();
        }
    }
}
