/*
 * Runs the application's licensing through one shared service. EnsureInitialized builds a grace
 * configuration from defaults and settings, then creates the service with logging, message box,
 * UI-thread and exit callbacks. It initializes the service and runs a startup connectivity check.
 * ValidateLicense initializes lazily, validates, and falls back to the dialog plus a direct local
 * license check when keys are configured. Every status message passes through HandleStatusUpdate,
 * which warns once when a grace period starts and rearms the warning when grace ends.
 */
using System;
using System.Windows.Forms;
using Logger = MELDADEX.Central.Communication.Components.MELDEZOLogger;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Licensing;

namespace MELDADEX.Central.Manager.WinUI.Licensing
{
    /// <summary>
    /// Host-level wrapper around the shared MELDADEX licensing core.
    /// Creates an <see cref="AldeTraService"/> with the Manager's grace config,
    /// wires it to <see cref="MeldadexLicenseAdapter"/> and <see cref="LicenseMessages"/>,
    /// and exposes the same static API the rest of the application expected.
    /// </summary>
    internal sealed class LicenseCoordinator
    {
        /// <summary>
        /// Wrapped callback built in the constructor. Status from startup connectivity and from
        /// validation reaches the caller only through HandleStatusUpdate.
        /// </summary>
        private readonly Action<string> _updateStatus;
        private readonly Action _showLicenseDialog;
        private readonly IRHSettings _settings;
        private AldeTraService _licenseService;
        /// <summary>
        /// True once the grace popup has been shown for the current grace period. It is cleared
        /// when grace is no longer active, so a later grace period shows the popup again.
        /// </summary>
        private bool _gracePeriodPopupShown = false;
        private LicenseMessages _messages;

        // Grace configuration defaults (minutes unless noted)
        private readonly uint _watchDogIntervalDefault = 2400; // seconds
        private readonly int _panicHeartbeatDefault = 60;      // minutes
        private readonly int _graceHeartbeatDefault = 60;      // minutes
        /// <summary>
        /// 336 hours is 14 days. EnsureInitialized multiplies this by 60, so the default
        /// GracePeriodMinutes is 20160.
        /// </summary>
        private readonly double _gracePeriodHoursDefault = 336; // hours

        public LicenseCoordinator(Action<string> updateStatus, Action showLicenseDialog)
        {
            // A null callback becomes a no-op, so the wrapper can always invoke it.
            var originalUpdateStatus = updateStatus ?? (_ => { });
            _updateStatus = s => HandleStatusUpdate(s, originalUpdateStatus);
            _showLicenseDialog = showLicenseDialog ?? (() => { });
            _messages = new LicenseMessages();
            // If the container cannot resolve settings, _settings stays null. EnsureInitialized
            // then uses only the built-in defaults and keys, and ValidateLicense treats the keys
            // as absent.
            try { _settings = ServiceFactory.Default.Resolve<IRHSettings>(); } catch { _settings = null; }
        }

        /// <summary>
        /// Forwards the status first, then decides whether grace is active by comparing the
        /// service's remaining time with the full configured duration.
        /// </summary>
        private void HandleStatusUpdate(string status, Action<string> originalCallback)
        {
            // Call original callback to update form status
            originalCallback?.Invoke(status);
            
            // Check grace period popup
            var grace = _licenseService?.GetGracePeriodRemainingTime();
            var gracePeriod = GracePeriodManager.GetGracePeriodDuration();
            
            // Active only when the duration is positive and the remaining time lies strictly
            // between zero and the duration. With 20160 minutes in total, 100 remaining hours
            // counts as active, but exactly 20160 minutes or zero does not. A null remaining time,
            // as before the service exists, counts as inactive.
            var isGraceActive = gracePeriod > TimeSpan.Zero
                && grace.HasValue
                && grace.Value > TimeSpan.Zero
                && grace.Value < gracePeriod;
            
            // The popup appears only on the change from inactive to active. The flag is set before
            // showing it, so the popup appears at most once per grace period.
            if (isGraceActive && !_gracePeriodPopupShown)
            {
                _gracePeriodPopupShown = true;
                ShowGracePeriodPopup();
            }
            else if (!isGraceActive && _gracePeriodPopupShown)
            {
                _gracePeriodPopupShown = false;
            }
        }
        
        /// <summary>
        /// Any error in here is logged and swallowed, so a failed popup never breaks the status
        /// update that triggered it.
        /// </summary>
        private void ShowGracePeriodPopup()
        {
            try
            {
                var grace = _licenseService?.GetGracePeriodRemainingTime();
                // Reads the remaining time again and skips the popup if grace has run out since
                // the check.
                if (!grace.HasValue || grace.Value <= TimeSpan.Zero) return;
                
                // Rounds up to whole hours, so 36.2 remaining hours is shown as 37.
                var hoursRemaining = (int)Math.Ceiling(grace.Value.TotalHours);
                var popupMessage = _messages.FormatGracePeriodStartedPopup(hoursRemaining.ToString());
                // The first open form is used only to reach the UI thread. With no open forms, the
                // box is shown on the calling thread.
                var parentForm = Application.OpenForms?.Count > 0 ? Application.OpenForms[0] : null;
                if (parentForm?.InvokeRequired == true)
                {
                    parentForm.Invoke(new Action(() =>
                    {
                        MessageBox.Show(popupMessage, _messages.LicenseMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }));
                }
                else
                {
                    MessageBox.Show(popupMessage, _messages.LicenseMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                try { Logger.Instance.Error("[LICENSE] ShowGracePeriodPopup error: " + ex.Message); } catch { }
            }
        }

        /// <summary>
        /// Idempotent: once the service exists, later calls return at once, so ValidateLicense can
        /// call this whenever the service is missing.
        /// </summary>
        public void EnsureInitialized()
        {
            if (_licenseService != null) return;

            var config = new GraceConfiguration
            {
                WatchDogInterval = _watchDogIntervalDefault,
                PanicHeartbeat = _panicHeartbeatDefault,
                GraceHeartbeat = _graceHeartbeatDefault,
                GracePeriodMinutes = _gracePeriodHoursDefault * 60,
                ProductCode = "rmhcm",
                AppCode = "rmhcm"
            };

            // Only positive settings replace a default. Zero or negative values keep the default.
            if (_settings != null)
            {
                // Grace configuration settings
                if (_settings.WatchDogInterval > 0) try { config.WatchDogInterval = (uint)_settings.WatchDogInterval; } catch { }
                // Heartbeat settings are multiplied by 60, so a setting of 5 becomes 300. The
                // checked multiplication throws on overflow, the empty catch drops the error, and
                // the default of 60 remains.
                if (_settings.PanicHeartbeat > 0) try { config.PanicHeartbeat = checked(_settings.PanicHeartbeat * 60); } catch { }
                if (_settings.GraceHeartbeat > 0) try { config.GraceHeartbeat = checked(_settings.GraceHeartbeat * 60); } catch { }
                // The GracePeriod setting is copied into GracePeriodMinutes as it is, with no
                // multiplication.
                if (_settings.GracePeriod > 0) try { config.GracePeriodMinutes = _settings.GracePeriod; } catch { }
            }

            var adapter = new MeldadexLicenseAdapter();

            // Both logging delegates ignore their bool argument and swallow logger failures, so
            // logging cannot break licensing.
            Action<string, bool> log = (m, p) => { try { Logger.Instance.Info("[LICENSE] " + m); } catch { } };
            Action<string, bool> logError = (m, p) => { try { Logger.Instance.Error("[LICENSE] " + m); } catch { } };
            // Error and Warning map to matching icons, and any other level shows Information.
            // Display failures are swallowed.
            Action<string, string, NotificationLevel> notif = (msg, caption, level) =>
            {
                try
                {
                    var icon = level == NotificationLevel.Error ? MessageBoxIcon.Error
                        : level == NotificationLevel.Warning ? MessageBoxIcon.Warning
                        : MessageBoxIcon.Information;
                    MessageBox.Show(msg, caption, MessageBoxButtons.OK, icon);
                }
                catch { }
            };
            // Runs the action synchronously. It is marshaled to the first open form's thread when
            // that is required, and otherwise runs inline on the caller.
            Action<Action> invokeOnUi = action =>
            {
                var parentForm = Application.OpenForms?.Count > 0 ? Application.OpenForms[0] : null;
                if (parentForm?.InvokeRequired == true) parentForm.Invoke(action);
                else action();
            };
            // Prefers Application.Exit while a message loop is running, so forms close normally.
            // Without a loop, or if that call throws, the process ends with the given code.
            Action<int> exitApp = (code) =>
            {
                try
                {
                    if (Application.MessageLoop) Application.Exit();
                    else Environment.Exit(code);
                }
                catch
                {
                    try { Environment.Exit(code); } catch { }
                }
            };

            // The service gets the same _messages instance this class uses for its own popups.
            _licenseService = new AldeTraService(
                adapter, _messages, log, logError, notif, invokeOnUi, exitApp
            );

            var apiKey = "YOUR_LICENSESPRING_API_KEY";
            var sharedKey = "YOUR_LICENSESPRING_SHARED_KEY";

            log?.Invoke("Default ApiKey: ***", false);

            // Config file keys (LSApiKey, LSSharedKey) take precedence when both are present
            if (_settings != null && !string.IsNullOrWhiteSpace(_settings.LSApiKey) && !string.IsNullOrWhiteSpace(_settings.LSSharedKey))
            {
                // Both keys must be non-blank. If either one is missing, both built-in values are
                // kept.
                apiKey = _settings.LSApiKey;
                sharedKey = _settings.LSSharedKey;
                log?.Invoke("Using config file ApiKey: ***", false);
            }
            else
            {
                log?.Invoke("Using default GlobalConstants keys (config not found or empty)", false);
            }

            var identifier = "Global\\RMHCM";
            var instanceName = string.Empty;

            _licenseService.Initialize(apiKey, sharedKey,
                productCode: "rmhcm",
                mutexName: identifier,
                appCode: config.AppCode,
                instanceName: instanceName,
                config: config);

            // Connectivity failures are logged and swallowed, so EnsureInitialized returns
            // normally even when the check throws.
            try
            {
                // Passes the wrapped callback, so status from the connectivity check can already
                // raise the grace popup.
                var startup = _licenseService.StartupConnectivity(_updateStatus);
                try { Logger.Instance.Info($"[LICENSE] StartupConnectivity completed: IsOfflineMode={startup?.IsOfflineMode}, ShouldExit={startup?.ShouldExitApplication}"); } catch (Exception logEx) { try { Logger.Instance.Error("[LICENSE] StartupConnectivity log error: " + logEx.Message); } catch { } }
                
                // When exit is requested, the stop message appears only if no grace time remains
                // (null or not positive). This method does not end the process itself.
                if (startup?.ShouldExitApplication == true)
                {
                    // Check if grace period is actually expired
                    var gracePeriod = _licenseService?.GetGracePeriodRemainingTime();
                    if (gracePeriod == null || gracePeriod.Value <= TimeSpan.Zero)
                    {
                        try
                        {
                            var parentForm = Application.OpenForms?.Count > 0 ? Application.OpenForms[0] : null;
                            var message = _messages.CannotStartOfflineGraceExpired;
                            if (parentForm?.InvokeRequired == true)
                            {
                                parentForm.Invoke(new Action(() =>
                                {
                                    MessageBox.Show(message, _messages.LicenseMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }));
                            }
                            else
                            {
                                MessageBox.Show(message, _messages.LicenseMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex) { try { Logger.Instance.Error("[LICENSE] StartupConnectivity failed: " + ex.Message); } catch { } }
        }

        /// <summary>
        /// Returns true when the service validates. Otherwise, if LSApiKey and LSSharedKey are both
        /// set, it makes sure the dialog has been shown once and then accepts any local license
        /// whose Check does not throw. Every other path returns false.
        /// </summary>
        public bool ValidateLicense()
        {
            // Lazy initialization lets ValidateLicense be the first call.
            if (_licenseService == null) EnsureInitialized();

            try { Logger.Instance.Info("[LICENSE] ValidateLicense starting"); } catch { }
            
            // Initialize license objects before validation
            MELDADEX.Central.Models.License.MELDEZOLicense.Instance.GetLocalLicense();
            
            // Track if ShowDialog was called during validation
            var dialogShownDuringValidation = false;
            
            var result = _licenseService.ValidateLicense(
                invokeLicenseDialog: () => 
                {
                    // Records that the service showed the dialog itself, so it is not shown a
                    // second time below.
                    dialogShownDuringValidation = true;
                    try { Logger.Instance.Info("[LICENSE] ShowDialog callback invoked by MeldadexLicenseService"); } catch { }
                    _showLicenseDialog();
                },
                updateStatus: s => 
                {
                    try { Logger.Instance.Info("[LICENSE] Status update: " + s); } catch { }
                    _updateStatus(s);
                }
            );
            
            try { Logger.Instance.Info($"[LICENSE] First validation result: {result}"); } catch { }
            if (result) return true;

            // If ShowDialog was called but license still invalid, re-check after dialog
            var hasConfig = _settings != null && !string.IsNullOrWhiteSpace(_settings.LSApiKey) && !string.IsNullOrWhiteSpace(_settings.LSSharedKey);
            try { Logger.Instance.Info($"[LICENSE] Has LS config: {hasConfig}"); } catch { }
            
            if (hasConfig)
            {
                // If dialog wasn't shown yet, show it now
                if (!dialogShownDuringValidation)
                {
                    // A dialog failure is only logged; the local license check below still runs.
                    try { Logger.Instance.Info("[LICENSE] Showing dialog manually"); _showLicenseDialog(); } catch (Exception ex) { try { Logger.Instance.Error("[LICENSE] Dialog error: " + ex.Message); } catch { } }
                }
                
                // After dialog, check if license is valid
                try
                {
                    // A null license skips this block, and the method returns false.
                    var license = MELDADEX.Central.Models.License.MELDEZOLicense.Instance.GetLocalLicense();
                    if (license != null)
                    {
                        // A throwing Check is treated as the user leaving the dialog without
                        // activating.
                        license.Check(null, false);
                        // Clears the status text after a successful check.
                        _updateStatus(string.Empty);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    try { Logger.Instance.Error("[LICENSE] Post-dialog check failed: " + ex.Message); } catch { }
                    
                    // User closed dialog without activating license - exit application gracefully
                    try { Logger.Instance.Info("[LICENSE] User closed activation dialog - exiting application"); } catch { }
                    // Application.Exit only asks forms to close and then returns, so with a
                    // message loop running the method still goes on to return false.
                    if (Application.MessageLoop) Application.Exit();
                    else Environment.Exit(1);
                }
            }

            // Normal flow - dialog was already shown by MeldadexLicenseService
            try { Logger.Instance.Info("[LICENSE] No LS config - returning false"); } catch { }
            return false;
        }

        /// <summary>
        /// Does nothing before initialization, because the service is still null. Errors are logged
        /// and never rethrown.
        /// </summary>
        public void UpdateGraceOnExitSafe()
        {
            try { _licenseService?.UpdateGraceOnExitSafe(); }
            catch (Exception ex) { try { Logger.Instance.Error("[LICENSE] UpdateGraceOnExitSafe error: " + ex.Message); } catch { } }
        }
    }
}
