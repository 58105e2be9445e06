/*
 * Enforces licensing for a host application by choosing, at startup or validation, between
 * exiting, an online watchdog loop and an offline grace heartbeat loop. Initialize builds the
 * grace manager and license folder, and must run first. One background task, swapped by StartLoop,
 * runs the iteration method matching _currentMode on each pass; iterations flip that mode
 * themselves when connectivity or license results change. The offline flags make later successful
 * checks seed or restore grace time, and every shutdown path persists offline grace state before
 * calling the shutdown callback with code 1.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace MELDADEX.Licensing
{
    /// <summary>
    /// Severity handed to the show-message callback; the service itself only ever passes Error.
    /// </summary>
    public enum NotificationLevel
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Host-supplied user texts; FormatCannotRestoreInternetInGrace turns remaining grace time into
    /// the status line shown while offline.
    /// </summary>
    public interface ILicenseMessages
    {
        string CannotStartOfflineGraceNotInitialized { get; }
        string CannotStartOfflineGraceExpired { get; }
        string CannotRestoreInternetAfterGrace { get; }
        string LicenseMessageTitle { get; }
        string ExceededMaxSimultaneousUser { get; }
        string FormatCannotRestoreInternetInGrace(TimeSpan remaining);
    }

    /// <summary>
    /// Licensing client the service delegates to; its Initialize is called from the service's
    /// Initialize, and its online and local-license queries run on watchdog passes.
    /// </summary>
    public interface ILicenseAdapter
    {
        bool IsInitialized { get; }
        void Initialize(string apiKey, string sharedKey, string productCode, string licenseFilePath, string mutexName, string instanceName);
        bool IsOnline();
        bool HasLocalLicense();
        LicenseCheckResult CheckLocalLicense();
        void ActivateByKey(string key);
        LicenseInfo GetLicenseInfo();
        void ApplyInstanceNameHardwareIdSuffixIfPresent();
        /// <summary>
        /// Lets OnWatchdogException tell fatal exceptions from transient ones.
        /// </summary>
        LicenseCheckResult TranslateException(Exception ex);
    }

    public class AldeTraService : IDisposable
    {
        private readonly ILicenseAdapter _adapter;
        private readonly ILicenseMessages _messages;
        private readonly Action<string, bool> _logInfo;
        private readonly Action<string, bool> _logError;
        /// <summary>
        /// Called as (message, title, level) right before shutdown.
        /// </summary>
        private readonly Action<string, string, NotificationLevel> _showMessage;
        /// <summary>
        /// Marshals exit work to the UI thread; when null is passed, the action runs inline on the
        /// calling thread.
        /// </summary>
        private readonly Action<Action> _invokeOnUi;
        /// <summary>
        /// Receives exit code 1 on every license-driven shutdown.
        /// </summary>
        private readonly Action<int> _shutdownApp;
        /// <summary>
        /// Set by the first fatal result only; later fatal results just refresh the status text.
        /// </summary>
        private DateTime? _scheduledFatalShutdownAtUtc;
        /// <summary>
        /// With a threshold of 1, the first non-fatal failure already moves the watchdog to offline
        /// mode.
        /// </summary>
        private const int LicenseFailureThreshold = 1;

        private IGracePeriodManager _grace;
        private GraceConfiguration _config;
        /// <summary>
        /// Written from several threads and read by the loop; once true, the loop stops at its next
        /// condition check and ValidateLicense returns true without checking.
        /// </summary>
        private volatile bool _isExiting;

        /// <summary>
        /// Wait between a fatal license result and the actual shutdown, during which the message is
        /// shown through updateStatus.
        /// </summary>
        private readonly TimeSpan FatalLicenseExitDelay = TimeSpan.FromMinutes(2);

        /// <summary>
        /// Both offline flags are set and cleared together here; either being true makes a later
        /// success count as an offline transition and makes exit paths persist grace time.
        /// </summary>
        private bool _offlineActive;
        private bool _wasOffline;
        /// <summary>
        /// Counts non-fatal failures; reset only by a successful check in the online loop.
        /// </summary>
        private int _consecutiveLicenseFailures;
        /// <summary>
        /// Serializes StartLoop so token source, task and mode are swapped as one step.
        /// </summary>
        private readonly object _loopLock = new object();
        /// <summary>
        /// Guards _exitMessageShown so ExitApplicationWhenLicenseInvalid runs its exit sequence
        /// once even under concurrent calls.
        /// </summary>
        private readonly object _exitSync = new object();
        private bool _exitMessageShown;
        private CancellationTokenSource _loopCts;
        private Task _loopTask;
        private enum LoopMode { Online, Offline }
        /// <summary>
        /// Read by the loop on each pass to pick the iteration; iterations change it to hand over
        /// between modes without restarting the task.
        /// </summary>
        private LoopMode _currentMode = LoopMode.Online;

        // Online checker logging control
        private static readonly TimeSpan OnlineLogRepeatInterval = TimeSpan.FromMinutes(5);
        /// <summary>
        /// CheckAdapterOnline logs when the online state changes or when at least
        /// OnlineLogRepeatInterval has passed; a null state means nothing was logged yet.
        /// </summary>
        private DateTime _lastOnlineLogTimeUtc = DateTime.MinValue;
        private bool? _lastOnlineLogState;
        /// <summary>
        /// Lets StartLoop log "started" on a mode change and "restarted" when the same mode starts
        /// again.
        /// </summary>
        private LoopMode? _lastLoggedWatchdogMode;
        private bool _disposed;
        /// <summary>
        /// Adapter and messages are required; each callback left null becomes a no-op.
        /// </summary>
        public AldeTraService(ILicenseAdapter adapter, ILicenseMessages messages, Action<string, bool> logInfo, Action<string, bool> logError, Action<string, string, NotificationLevel> showMessage, Action<Action> invokeOnUi, Action<int> shutdownApp)
        {
            _adapter = adapter ?? throw new ArgumentNullException(nameof(adapter));
            _messages = messages ?? throw new ArgumentNullException(nameof(messages));
            _logInfo = logInfo ?? ((m, p) => { });
            _logError = logError ?? ((m, p) => { });
            _showMessage = showMessage ?? ((c, m, l) => { });
            _invokeOnUi = invokeOnUi ?? (a => a());
            _shutdownApp = shutdownApp ?? (_ => { });
        }

        /// <summary>
        /// A passed config keeps its values, with ProductCode and AppCode filled only where empty;
        /// AppCode falls back to a fixed default when both the config value and appCode are empty.
        /// </summary>
        public void Initialize(string apiKey, string sharedKey, string productCode, string mutexName, string appCode, string instanceName, GraceConfiguration config = null)
        {
            _config = config ?? new GraceConfiguration { ProductCode = productCode, AppCode = appCode };
            if (string.IsNullOrEmpty(_config.ProductCode)) _config.ProductCode = productCode;
            if (string.IsNullOrEmpty(_config.AppCode)) _config.AppCode = appCode ?? "rmhpos";

            // Recreated on every Initialize and shares the service's loggers and messages.
            _grace = new GracePeriodManager(_config, _messages, _logInfo, _logError);

            // Log effective configuration for troubleshooting
            _logInfo?.Invoke($"[License][Config] WatchDogInterval={GracePeriodManager.WatchDogInterval}min, GraceHeartbeat={GracePeriodManager.GraceHeartbeat}s, PanicHeartbeat={GracePeriodManager.PanicHeartbeat}s, GracePeriod={GracePeriodManager.GetGracePeriodDuration().TotalHours:F2}h, AppCode={_config.AppCode}, ProductCode={_config.ProductCode}", false);

            // Compute standardized license directory and pass to the adapter
            string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Example: an AppCode of "rmhpos" gives
            // <CommonApplicationData>\SelneRia\Licensing\rmhpos. CreateDirectory does nothing if
            // the folder already exists.
            string licenseDirPath = Path.Combine(commonAppData, "SelneRia", "Licensing", _config.AppCode);
            // ensure dir exists
            Directory.CreateDirectory(licenseDirPath);

            // The adapter receives the productCode argument, not _config.ProductCode, so a
            // config-supplied product code reaches only the grace manager and the log.
            _adapter.Initialize(apiKey, sharedKey, productCode, licenseDirPath, mutexName, instanceName);
            // apply instance-specific devicehardwareid suffix if present
            _adapter.ApplyInstanceNameHardwareIdSuffixIfPresent();
        }

        /// <summary>
        /// The grace manager decides the outcome: exit, offline grace, or online watchdog.
        /// Exceptions become a failure result with shouldExit false, so the caller chooses whether to
        /// continue.
        /// </summary>
        public GracePeriodStartupResult StartupConnectivity(Action<string> updateStatus)
        {
            try
            {
                // Connectivity and local-license presence are read once here, and the grace
                // manager's result alone picks the branch below.
                var isOnline = CheckAdapterOnline("startup");
                var localLic = _adapter.HasLocalLicense();
                _logInfo?.Invoke($"[License] Startup connectivity: online={isOnline}, local={localLic}", false);
                var result = _grace.HandleLicenseStartup(isOnline, localLic);
                if (result.ShouldExitApplication)
                {
                    var msg = result.ErrorMessage ?? "License validation failed";
                    // Uses the immediate exit path, not the two-minute fatal delay.
                    ExitApplicationWhenLicenseInvalid(msg, updateStatus);
                }
                else if (result.IsOfflineMode)
                {
                    StartLoop(LoopMode.Offline, updateStatus);
                    // Formatting errors are only logged so the offline loop already started keeps
                    // running; a missing grace manager shows zero time.
                    try { updateStatus?.Invoke(_messages.FormatCannotRestoreInternetInGrace(_grace?.RemainingTime ?? TimeSpan.Zero)); }
                    catch (Exception ex) { _logError?.Invoke("[License] Error formatting grace message: " + ex.Message, false); }
                }
                else
                {
                    // The online loop waits one watchdog interval before its first check.
                    StartLoop(LoopMode.Online, updateStatus);
                }
                return result;
            }
            catch (Exception ex)
            {
                _logError?.Invoke("[License] StartupConnectivity failed: " + ex.Message, true);
                // Return failure result rather than throwing - ExitApplication=false lets caller decide to continue
                return GracePeriodStartupResult.Failure(ex.Message, shouldExit: false);
            }
        }

        /// <summary>
        /// Returns true while exiting, when offline (after switching to the offline loop) and on a
        /// valid local license; a fatal result schedules the delayed exit and returns false, and
        /// any other failure opens the license dialog and returns false, logging dialog errors.
        /// </summary>
        public bool ValidateLicense(Action invokeLicenseDialog, Action<string> updateStatus) { if (_isExiting) return true; if (!CheckAdapterOnline("validate")) { _logInfo?.Invoke("[License] Validate: offline -> enter watchdog/grace mode", false); _offlineActive = true; _wasOffline = true; StartLoop(LoopMode.Offline, updateStatus); return true; } var check = _adapter.CheckLocalLicense(); if (check.Success) { return HandleSuccessfulLicenseCheck(updateStatus); } if (check.IsFatal) { return HandleFatalLicenseError(check, updateStatus); } try { invokeLicenseDialog?.Invoke(); } catch (Exception ex) { _logError?.Invoke("[License] Error invoking license dialog: " + ex.Message, false); } return false; }
        public void ActivateLicenseByKey(string key) => _adapter.ActivateByKey(key);
        public LicenseInfo GetLicenseInfo() => _adapter.GetLicenseInfo();
        /// <summary>
        /// Null before Initialize.
        /// </summary>
        public TimeSpan? GetGracePeriodRemainingTime() => _grace?.RemainingTime;
        /// <summary>
        /// Example with the five-minute repeat interval: true at 10:00 logs, true at 10:03 is
        /// skipped, true at 10:05 logs again, and false at 10:06 logs at once because the state
        /// changed.
        /// </summary>
        private bool CheckAdapterOnline(string sourceTag)
        {
            var online = _adapter.IsOnline();
            var shouldLog = !_lastOnlineLogState.HasValue || _lastOnlineLogState.Value != online;
            if (!shouldLog) shouldLog = (DateTime.UtcNow - _lastOnlineLogTimeUtc) >= OnlineLogRepeatInterval;
            if (shouldLog)
            {
                string suffix = string.IsNullOrWhiteSpace(sourceTag) ? string.Empty : $" [{sourceTag}]";
                _logInfo?.Invoke($"[License] request: check is online -> {online}{suffix}", false);
                _lastOnlineLogState = online; _lastOnlineLogTimeUtc = DateTime.UtcNow;
            }
            return online;
        }

        /// <summary>
        /// Counts as a return from offline when either flag is set, grace is expired, no remaining
        /// time is known, or remaining time is below the full duration; for example 20h left of a
        /// 24h grace counts, exactly 24h does not.
        /// </summary>
        private bool HandleSuccessfulLicenseCheck(Action<string> updateStatus)
        {
            var full = GracePeriodManager.GetGracePeriodDuration();
            TimeSpan? remaining = _grace.RemainingTime;
            var wasOfflineTransition = _offlineActive || _wasOffline || _grace.IsExpired || (!remaining.HasValue) || (remaining.HasValue && remaining.Value < full);
            var res = _grace.HandleSuccessfulValidation(wasOfflineTransition);
            if (res.Seeded) _logInfo?.Invoke("[License] Grace period seeded", false); else if (res.Restored) _logInfo?.Invoke("[License] Grace period restored", false);
            _offlineActive = false; _wasOffline = false;
            return true;
        }
        /// <summary>
        /// Uses the max-simultaneous-users text for floating-seat overflow, else the check message
        /// or a generic text, and schedules the delayed exit without a cancellation token.
        /// </summary>
        private bool HandleFatalLicenseError(LicenseCheckResult check, Action<string> updateStatus)
        {
            var msg = check.IsMaxFloating ? _messages.ExceededMaxSimultaneousUser : (check.Message ?? "License invalid");
            ScheduleFatalLicenseExit(msg, updateStatus);
            return false;
        }
        /// <summary>
        /// Sets _isExiting so the loop and ValidateLicense stop acting, then, only if an offline
        /// spell is recorded, recomputes and persists remaining grace time; errors are logged, not
        /// thrown.
        /// </summary>
        public void UpdateGraceOnExitSafe()
        {
            try
            {
                _isExiting = true;
                if (_grace != null && (_offlineActive || _wasOffline))
                {
                    // Persist final remaining time (in case tick happened just before exit)
                    _grace.UpdateRemainingTime();
                    try { _grace.PersistState(); } catch (Exception ex) { _logError?.Invoke("[License] Error persisting grace on exit: " + ex.Message, false); }
                    _logError?.Invoke("Grace period updated on application exit (offline)", true);
                }
            }
            catch (Exception ex) { _logError?.Invoke("Error updating grace period on exit: " + ex.Message, true); }
        }
        /// <summary>
        /// StartLoop cancels whichever loop was running before starting the offline one.
        /// </summary>
        public void StartGraceHeartbeat(Action<string> updateStatus) => StartLoop(LoopMode.Offline, updateStatus);
        /// <summary>
        /// Returns false only for a fatal result, which ends the loop; a switch to offline returns
        /// true without waiting, so the next pass runs an offline iteration at once.
        /// </summary>
        private async Task<bool> ProcessOnlineLoopIteration(Action<string> updateStatus, CancellationToken token)
        {
            try
            {
                if (_adapter.HasLocalLicense())
                {
                    var check = _adapter.CheckLocalLicense();
                    if (check.Success)
                    {
                        var full = GracePeriodManager.GetGracePeriodDuration();
                        TimeSpan? remaining = _grace.RemainingTime;
                        var wasOfflineTransition = _offlineActive || _wasOffline || _grace.IsExpired || (!remaining.HasValue) || (remaining.HasValue && remaining.Value < full);
                        var res = _grace.HandleSuccessfulValidation(wasOfflineTransition);
                        if (res.Seeded) _logInfo?.Invoke("[License] Grace period seeded", false); else if (res.Restored) _logInfo?.Invoke("[License] Grace period restored", false);
                        _offlineActive = false; _wasOffline = false; _consecutiveLicenseFailures = 0;
                        // Clears any grace status line the host is showing.
                        updateStatus?.Invoke(string.Empty);
                    }
                    else
                    {
                        if (check.IsFatal)
                        {
                            var msg = check.IsMaxFloating ? _messages.ExceededMaxSimultaneousUser : (check.Message ?? "License invalid");
                            ScheduleFatalLicenseExit(msg, updateStatus, token);
                            return false;
                        }
                        _consecutiveLicenseFailures++;
                        if (_consecutiveLicenseFailures >= LicenseFailureThreshold)
                        {
                            // Changing _currentMode lets the same task continue with offline
                            // iterations.
                            _offlineActive = true; _wasOffline = true; _currentMode = LoopMode.Offline; return true;
                        }
                    }
                }
                else
                {
                    _consecutiveLicenseFailures++;
                    if (_consecutiveLicenseFailures >= LicenseFailureThreshold)
                    {
                        _offlineActive = true; _wasOffline = true; _currentMode = LoopMode.Offline; return true;
                    }
                }
            }
            catch (Exception ex) { _logError?.Invoke("[Watchdog] Error: " + ex.Message, true); }
            // Errors above are logged and the loop continues after the normal wait unless the mode
            // changed.
            if (_currentMode != LoopMode.Online) return true;
            // Example: WatchDogInterval 5 gives 5*60*1000 = 300000 ms, and 0 gives 1000 ms through
            // the floor; cancellation here propagates to StartLoop's handler and ends the task.
            await Task.Delay((int)Math.Max(1000, ((uint)GracePeriodManager.WatchDogInterval) * 60 * 1000), token).ConfigureAwait(false); return true;
        }
        /// <summary>
        /// Online with a valid license hands back to online mode, online with a fatal result
        /// schedules the delayed exit, and online with another failure waits and retries; offline,
        /// each pass consumes grace time and shows what is left, exiting at once when none remains.
        /// </summary>
        private async Task<bool> ProcessOfflineLoopIteration(Action<string> updateStatus, CancellationToken token)
        {
            try
            {
                // Interval for repeated offline heartbeat ticks (panic takes precedence when >0)
                int offlineDelaySeconds = Math.Max(1, (GracePeriodManager.PanicHeartbeat > 0) ? GracePeriodManager.PanicHeartbeat : GracePeriodManager.GraceHeartbeat);

                if (CheckAdapterOnline("watchdog-offline"))
                {
                    var check = _adapter.CheckLocalLicense();
                    if (check.Success)
                    {
                        // Unlike the online paths, only the flags or a missing remaining time
                        // count as a transition here.
                        var wasOfflineTransition = _offlineActive || _wasOffline || !_grace.RemainingTime.HasValue;
                        var gvResult = _grace.HandleSuccessfulValidation(wasOfflineTransition);
                        if (wasOfflineTransition && _offlineActive) _offlineActive = false;
                        if (gvResult.Seeded) _logInfo?.Invoke("[License] Grace period seeded", false); else if (gvResult.Restored) _logInfo?.Invoke("[License] Grace period restored", false);
                        _offlineActive = false; _wasOffline = false;
                        updateStatus?.Invoke(string.Empty);
                        // Returns without delay, so the online iteration runs its check right
                        // away.
                        _currentMode = LoopMode.Online;
                        return true;
                    }
                    if (check.IsFatal)
                    {
                        var msg = check.IsMaxFloating ? _messages.ExceededMaxSimultaneousUser : (check.Message ?? "License invalid");
                        ScheduleFatalLicenseExit(msg, updateStatus, token);
                        return false;
                    }
                }
                else
                {
                    _offlineActive = true; _wasOffline = true;
                    // Reports whether grace time is left after this tick.
                    bool hasTime = _grace.ConsumeTickWhileOffline();
                    if (hasTime)
                    {
                        TimeSpan remaining = _grace.RemainingTime ?? TimeSpan.Zero;
                        updateStatus?.Invoke(_messages.FormatCannotRestoreInternetInGrace(remaining));
                    }
                    else
                    {
                        if (!_grace.IsExpired) _grace.MarkAsExpired();
                        string timeoutMsg = _messages.CannotRestoreInternetAfterGrace;
                        updateStatus?.Invoke(_messages.FormatCannotRestoreInternetInGrace(TimeSpan.Zero));
                        // The immediate exit path also cancels this loop's token source.
                        ExitApplicationWhenLicenseInvalid(timeoutMsg, updateStatus);
                        return false;
                    }
                }
                // Skipped if the mode changed during this pass; cancellation during the wait is
                // caught below and ends the loop.
                if (_currentMode == LoopMode.Offline) await Task.Delay(offlineDelaySeconds * 1000, token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) { return false; }
            catch (Exception ex) { _logError?.Invoke("Error in grace period heartbeat: " + ex.Message, true); }
            return true;
        }
        /// <summary>
        /// Cancels the old token source, creates a new one, sets the mode and starts a new task,
        /// then waits at most 50 ms for the old task so the caller is not held by a long delay.
        /// </summary>
        private void StartLoop(LoopMode mode, Action<string> updateStatus)
        {
            lock (_loopLock)
            {
                try { _loopCts?.Cancel(); } catch { }
                var oldTask = _loopTask;
                _loopCts = new CancellationTokenSource();
                var token = _loopCts.Token;
                _currentMode = mode;
                if (_lastLoggedWatchdogMode != mode) { _logInfo?.Invoke($"[License] License watchdog started (mode={mode})", false); _lastLoggedWatchdogMode = mode; }
                else { _logInfo?.Invoke($"[License] License watchdog restarted (mode={mode})", false); }
                _loopTask = Task.Run(async () =>
                {
                    try
                    {
                        // Only loops started in online mode wait one watchdog interval first;
                        // offline loops tick immediately.
                        if (_currentMode == LoopMode.Online) await Task.Delay(TimeSpan.FromMinutes(GracePeriodManager.WatchDogInterval), token).ConfigureAwait(false);
                        // _isExiting and the token are checked before each pass, and an iteration
                        // returning false also ends the task.
                        while (!_isExiting && !token.IsCancellationRequested)
                        {
                            var continueLoop = _currentMode == LoopMode.Online ? await ProcessOnlineLoopIteration(updateStatus, token) : await ProcessOfflineLoopIteration(updateStatus, token);
                            if (!continueLoop) break;
                        }
                    }
                    catch (OperationCanceledException) { }
                }, token);
                try { oldTask?.Wait(50); } catch { }
            }
        }
        /// <summary>
        /// Ignored once exiting; fatal exceptions schedule the delayed exit, and others count
        /// toward the threshold and then restart the loop in offline mode.
        /// </summary>
        public void OnWatchdogException(Exception ex, Action<string> updateStatus)
        {
            if (_isExiting) return;
            try
            {
                var check = _adapter.TranslateException(ex);
                if (check.IsFatal)
                {
                    var msg = check.IsMaxFloating ? _messages.ExceededMaxSimultaneousUser : (check.Message ?? "License invalid");
                    ScheduleFatalLicenseExit(msg, updateStatus);
                }
                else
                {
                    _consecutiveLicenseFailures++;
                    if (_consecutiveLicenseFailures >= LicenseFailureThreshold) { _offlineActive = true; _wasOffline = true; StartGraceHeartbeat(updateStatus); }
                }
            }
            catch (Exception ex2) { _logError?.Invoke("[WatchdogEx] Error: " + ex2.Message, true); }
        }
        /// <summary>
        /// Sets _isExiting at once, then after two minutes persists offline grace state on the UI
        /// thread, shows the message and shuts down with code 1; if the token is cancelled during
        /// the wait, the catch runs the same shutdown early.
        /// </summary>
        private void ScheduleFatalLicenseExit(string message, Action<string> updateStatus, CancellationToken token = default)
        {
            // A repeated fatal result during the wait only updates the status text.
            if (_scheduledFatalShutdownAtUtc.HasValue) { updateStatus?.Invoke(message); return; }
            _scheduledFatalShutdownAtUtc = DateTime.UtcNow.Add(FatalLicenseExitDelay); _isExiting = true; updateStatus?.Invoke(message);
            Task.Run(async () => {
                try { await Task.Delay(FatalLicenseExitDelay, token); _invokeOnUi(() => { try { if (_grace != null && (_offlineActive || _wasOffline)) { _grace.UpdateRemainingTime(); try { _grace.PersistState(); } catch { } } } catch { } _showMessage(message, _messages.LicenseMessageTitle, NotificationLevel.Error); _shutdownApp(1); }); }
                catch (Exception ex) { _logError?.Invoke("[License][FatalDelay] Unexpected error: " + ex.Message, true); _invokeOnUi(() => { try { if (_grace != null && (_offlineActive || _wasOffline)) { _grace.UpdateRemainingTime(); try { _grace.PersistState(); } catch { } } } catch { } _showMessage(message, _messages.LicenseMessageTitle, NotificationLevel.Error); _shutdownApp(1); }); }
            });
        }
        /// <summary>
        /// Runs once per instance; cancels the loop, then on the UI thread persists offline grace
        /// time, shows the message and shuts down with code 1, with no delay.
        /// </summary>
        private void ExitApplicationWhenLicenseInvalid(string msg, Action<string> updateStatus) { lock (_exitSync) { if (_exitMessageShown) { return; } _exitMessageShown = true; } _isExiting = true; try { _loopCts?.Cancel(); } catch { } _invokeOnUi(() => { try { if (_grace != null && (_offlineActive || _wasOffline)) { _grace.UpdateRemainingTime(); try { _grace.PersistState(); } catch { } } } catch { } _showMessage(msg, _messages.LicenseMessageTitle, NotificationLevel.Error); _shutdownApp(1); }); }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        /// <summary>
        /// Stops the loop, waits up to 100 ms for it and disposes the grace manager if it is
        /// disposable; repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) { if (!_disposed) { if (disposing) { _isExiting = true; try { _loopCts?.Cancel(); } catch { } try { _loopCts?.Dispose(); } catch { } try { _loopTask?.Wait(100); } catch { } try { (_grace as IDisposable)?.Dispose(); } catch { } } _disposed = true; } }
    }
}
