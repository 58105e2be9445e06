/*
 * Keeps a countdown of offline grace time and stores it in a hidden, AES-encrypted file under the
 * common application data folder, so the countdown survives restarts. Callers seed or restore it
 * through StartGracePeriod, HandleSuccessfulValidation or HandleLicenseStartup. They then drain it
 * with ConsumeTickWhileOffline or UpdateRemainingTime, which subtract the wall-clock time elapsed
 * since the last update. Loads and saves are serialized by a mutex named per app code, and each
 * load checks the stored data against this machine's fingerprint candidates. The static timing
 * properties are shared process-wide, and any nonzero configuration value overwrites them.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization.Json;
using System.Threading;

namespace MELDADEX.Licensing
{
    /// <summary>
    /// Fully parameterized grace period manager. No app-specific or UI logic.
    /// </summary>
    /// <remarks>
    /// All configuration values are injected via <see cref="GraceConfiguration"/> or
    /// static properties. Logging is delegated to caller-provided delegates.
    /// </remarks>
    public class GracePeriodManager : IGracePeriodManager, IDisposable
    {
        // Persisted grace period state.
        [System.Runtime.Serialization.DataContract]
        private class GracePeriodData
        {
            [System.Runtime.Serialization.DataMember]
            public DateTime? StartTime { get; set; }

            [System.Runtime.Serialization.DataMember]
            public TimeSpan? RemainingTime { get; set; }

            /// <summary>
            /// Always written as SchemaVersion; the load path copies no version check from it.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public int Version { get; set; }

            /// <summary>
            /// Checked on load against the current fingerprint and the raw machine name; a null or
            /// empty value makes the whole file invalid and it is deleted.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public string HardwareFingerprint { get; set; } = string.Empty;

            /// <summary>
            /// Only written; the load path never reads it back.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public DateTime Timestamp { get; set; }

            [System.Runtime.Serialization.DataMember]
            public bool IsExpired { get; set; }
        }

        /// <summary>
        /// Every instance created with the same app code reads and writes this same file.
        /// </summary>
        private readonly string _secureGraceFile;
        private readonly Action<string, bool> _logInfo;
        private readonly Action<string, bool> _logError;
        private readonly ILicenseMessages _messages;
        private readonly GraceConfiguration _config;

        private System.Nullable<DateTime> _startTime = null;
        private System.Nullable<TimeSpan> _remainingTime = null;
        /// <summary>
        /// Reference point for the next elapsed-time subtraction. It is reset to now on start, on
        /// load and on each update, so the same interval is never charged twice.
        /// </summary>
        private System.Nullable<DateTime> _lastUpdateTime = null;
        /// <summary>
        /// Throttles saves and log lines in UpdateRemainingTime to one per 30 seconds; while null,
        /// the first update always saves.
        /// </summary>
        private System.Nullable<DateTime> _lastLogTime = null;
        private bool _isExpired = false;
        /// <summary>
        /// When set, the next offline tick only moves the reference point to now instead of
        /// deducting, so time spent online before going offline is not charged.
        /// </summary>
        private bool _skipFirstOfflineTick = false;

        private const int SchemaVersion = 1;
        /// <summary>
        /// Guards the state file; a named mutex is shared with other processes using the same app
        /// code.
        /// </summary>
        private readonly Mutex _mutex;

        /// <summary>
        /// Static, so a nonzero value from any instance's configuration changes it for every
        /// instance in the process.
        /// </summary>
        public static uint WatchDogInterval { get; set; } = 2400;
        /// <summary>
        /// Offline startup penalty in seconds; GraceHeartbeat is used in its place when this is
        /// zero or negative.
        /// </summary>
        public static int PanicHeartbeat { get; set; } = 60;
        public static int GraceHeartbeat { get; set; } = 60;
        /// <summary>
        /// Grace length in minutes; the default of 20160 minutes equals 14 days.
        /// </summary>
        public static double GracePeriod { get; set; } = 20160;

        /// <summary>
        /// Process-wide cache shared by all instances; overwritten on each GetHardwareFingerprint
        /// call.
        /// </summary>
        private static string _cachedHardwareFingerprint = string.Empty;
        /// <summary>
        /// Filled on the first key derivation and never refreshed afterward, so later fingerprint
        /// changes in the same process do not alter the key that Encrypt uses.
        /// </summary>
        private static byte[] _cachedEncryptionKey = new byte[0];

        public GracePeriodManager(GraceConfiguration config, ILicenseMessages messages, Action<string, bool> logInfo, Action<string, bool> logError)
        {
            // A null config falls back to defaults and null log delegates become no-ops; only
            // messages is required.
            _config = config ?? new GraceConfiguration();
            _messages = messages ?? throw new ArgumentNullException(nameof(messages));
            _logInfo = logInfo ?? ((m, p) => { });
            _logError = logError ?? ((m, p) => { });
            if (_config.WatchDogInterval != 0) WatchDogInterval = _config.WatchDogInterval;
            if (_config.PanicHeartbeat != 0) PanicHeartbeat = _config.PanicHeartbeat;
            if (_config.GraceHeartbeat != 0) GraceHeartbeat = _config.GraceHeartbeat;
            if (_config.GracePeriodMinutes != 0) GracePeriod = _config.GracePeriodMinutes;
            // The default folder and mutex name are used only when AppCode is null.
            string baseDir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "SelneRia", "Licensing", _config.AppCode ?? "rmhpos");
            Directory.CreateDirectory(baseDir);
            _secureGraceFile = Path.Combine(baseDir, ".grace_secure");
            // The Global prefix makes the mutex visible across sessions; if it cannot be created,
            // an unnamed mutex is used, which serializes only callers of this instance.
            string mutexName = $"Global\\MELDADEX_Grace_{_config.AppCode ?? "rmhpos"}";
            try
            {
                _mutex = new Mutex(false, mutexName);
            }
            catch
            {
                _mutex = new Mutex();
            }
            // Loads persisted state at once, so RemainingTime reflects the file right after
            // construction.
            LoadFromSecureFile();
        }

        /// <summary>
        /// With the default of 20160 minutes this returns 14 days.
        /// </summary>
        public static TimeSpan GetGracePeriodDuration() => TimeSpan.FromMinutes(GracePeriod);

        public TimeSpan? RemainingTime => _remainingTime;
        /// <summary>
        /// True only when a value exists, is above zero and the expired flag is clear.
        /// </summary>
        public bool HasTimeRemaining => RemainingTime.HasValue && RemainingTime.Value > TimeSpan.Zero && !_isExpired;
        public bool IsExpired => _isExpired;

        /// <summary>
        /// Replaces any existing countdown with the given duration rather than adding to it, clears
        /// the expired flag and saves at once.
        /// </summary>
        public void StartGracePeriod(TimeSpan duration)
        {
            _logInfo($"[GracePeriod] Starting grace period for {duration.TotalHours:F2} hours", false);
            _startTime = DateTime.UtcNow;
            _remainingTime = duration;
            _isExpired = false;
            _lastUpdateTime = _startTime;
            _skipFirstOfflineTick = true;
            SaveToSecureFile();
        }

        /// <summary>
        /// Does nothing until both a start time and a remaining time exist. For example, 10 minutes
        /// remaining with the last update 4 minutes ago leaves 6 minutes.
        /// </summary>
        public void UpdateRemainingTime()
        {
            if (!_startTime.HasValue || !_remainingTime.HasValue) return;
            var now = DateTime.UtcNow;
            TimeSpan elapsed = _lastUpdateTime.HasValue ? now - _lastUpdateTime.Value : TimeSpan.Zero;
            _remainingTime = _remainingTime.Value - elapsed;
            // An overshoot is clamped to zero, and expiry is marked only once, on the first
            // crossing.
            if (_remainingTime.Value < TimeSpan.Zero)
            {
                _remainingTime = TimeSpan.Zero;
                if (!_isExpired) MarkAsExpired();
            }
            _lastUpdateTime = now;
            // Saving here is throttled together with logging, so up to 30 seconds of drain may not
            // yet be on disk.
            if ((now - (_lastLogTime ?? DateTime.MinValue)).TotalSeconds >= 30)
            {
                SaveToSecureFile();
                _logInfo($"[GracePeriod] Remaining time: {_remainingTime?.TotalHours:F2} hours", false);
                _lastLogTime = now;
            }
        }

        /// <summary>
        /// Persist the current state to the secure grace file if possible.
        /// </summary>
        public void PersistState()
        {
            try
            {
                SaveToSecureFile();
            }
            catch (Exception ex)
            {
                _logError("[GracePeriod] PersistState error: " + ex.Message, true);
            }
        }

        /// <summary>
        /// Returns whether time remains after this tick; the first tick after a start or an online
        /// validation only re-anchors the clock.
        /// </summary>
        public bool ConsumeTickWhileOffline()
        {
            if (_skipFirstOfflineTick)
            {
                if (_remainingTime.HasValue && !_isExpired)
                {
                    _lastUpdateTime = DateTime.UtcNow;
                }
                _skipFirstOfflineTick = false;
            }
            else
            {
                UpdateRemainingTime();
            }
            return HasTimeRemaining;
        }

        /// <summary>
        /// Handle successful validation with proper grace period restoration rules.
        /// This method captures state before modification and returns a result for upstream logging.
        /// </summary>
        /// <param name="wasOffline">Whether this validation is coming from offline mode</param>
        public GraceValidationActionResult HandleSuccessfulValidation(bool wasOffline)
        {
            // Picks one of three outcomes. Never seeded or expired gives a fresh full period. A
            // reconnect from offline gives a full restore even if, say, 3 of 14 days remain. An
            // ordinary online success keeps the current amount but arms the skip flag.
            var fullDuration = GetGracePeriodDuration();
            // Captured before StartGracePeriod overwrites it, so the result can report the
            // previous amount.
            var remainingBefore = RemainingTime; // capture before modification
            bool expiredBefore = IsExpired;
            bool shouldResetToFull = remainingBefore == null || expiredBefore;
            if (shouldResetToFull)
            {
                StartGracePeriod(fullDuration);
                return GraceValidationActionResult.Seed(fullDuration);
            }
            else if (wasOffline)
            {
                StartGracePeriod(fullDuration); // force full restore on reconnect
                _logInfo("[GracePeriod] Restored full grace period after reconnect", false);
                return GraceValidationActionResult.Restore(fullDuration, remainingBefore);
            }
            else
            {
                _skipFirstOfflineTick = true;
                return GraceValidationActionResult.NoChange(fullDuration, remainingBefore);
            }
        }

        /// <summary>
        /// Handle Program.Main startup scenario where we must decide whether to seed a fresh
        /// grace period (if LS is up and we have a valid license) or allow offline operation
        /// (using existing persisted grace state but not resetting it).
        /// </summary>
        /// <param name="isLicenseServerConnected">Whether LS endpoint reachable</param>
        /// <param name="hasValidLocalLicense">Whether a valid local license mode currently loaded</param>
        public GracePeriodStartupResult HandleLicenseStartup(bool isLicenseServerConnected, bool hasValidLocalLicense)
        {
            // Connected without a valid license returns success but leaves the grace state
            // untouched; offline startup depends entirely on CanStartOffline.
            _logInfo($"[GracePeriod] HandleLicenseStartup - LS Connected: {isLicenseServerConnected}, Valid License: {hasValidLocalLicense}", false);
            if (isLicenseServerConnected)
            {
                if (hasValidLocalLicense)
                {
                    StartGracePeriod(GetGracePeriodDuration());
                    _logInfo("[GracePeriod] Grace period established with LS server connection", false);
                }
                return GracePeriodStartupResult.Success();
            }
            else
            {
                if (CanStartOffline())
                {
                    _logInfo("[GracePeriod] Starting in offline mode with existing grace period", false);
                    return GracePeriodStartupResult.Success(isOfflineMode: true);
                }
                else
                {
                    // CanStartOffline has already logged its own reason; this picks the message
                    // returned to the caller, which reports expiry only when the file exists and
                    // no time remains.
                    string message = !File.Exists(_secureGraceFile)
                        ? _messages.CannotStartOfflineGraceNotInitialized
                        : (!HasTimeRemaining ? _messages.CannotStartOfflineGraceExpired : _messages.CannotStartOfflineGraceNotInitialized);
                    _logError(message, true);
                    return GracePeriodStartupResult.Failure(message);
                }
            }
        }

        /// <summary>
        /// Reloads the file, discarding in-memory state, then applies elapsed time and a startup
        /// penalty. For example, with PanicHeartbeat 60 and 10 minutes remaining, 9 minutes are
        /// left; with 30 seconds remaining the result is clamped to 1 second.
        /// </summary>
        public bool CanStartOffline()
        {
            if (!File.Exists(_secureGraceFile))
            {
                _logError(_messages.CannotStartOfflineGraceNotInitialized, true);
                return false;
            }
            LoadFromSecureFile();
            // LoadFromSecureFile has just set the reference point to now, so this deducts almost
            // nothing; time between runs is not charged here.
            UpdateRemainingTime();

            // PANIC MODE: Apply startup penalty on offline startup to make degradation faster
            if (!_isExpired && _remainingTime.HasValue && _remainingTime.Value > TimeSpan.Zero)
            {
                try
                {
                    // Deduct one heartbeat cycle as startup penalty (panic mode style)
                    int heartbeatSeconds = Math.Max(1, PanicHeartbeat > 0 ? PanicHeartbeat : GraceHeartbeat);
                    var startupPenalty = TimeSpan.FromSeconds(heartbeatSeconds);
                    var adjustedRemaining = _remainingTime.Value - startupPenalty;
                    // If the deduction would exhaust remaining time, clamp to 1 second remaining
                    // so the client can still attempt a status update.
                    if (adjustedRemaining <= TimeSpan.Zero)
                    {
                        adjustedRemaining = TimeSpan.FromSeconds(1);
                        _logInfo("[GracePeriod] Offline startup penalty would exhaust grace; clamping to 1s remaining to allow status update.", false);
                    }
                    _remainingTime = adjustedRemaining;
                    _lastUpdateTime = DateTime.UtcNow;
                    SaveToSecureFile();
                    _logInfo($"[GracePeriod] Applied offline startup penalty: -{startupPenalty.TotalSeconds} seconds. Remaining: {_remainingTime.Value.TotalMinutes:F2} minutes", false);
                }
                catch (Exception ex)
                {
                    _logError($"[GracePeriod] Failed to apply offline startup penalty: {ex.Message}", true);
                }
            }
            if (!HasTimeRemaining)
            {
                _logError(_messages.CannotStartOfflineGraceExpired, true);
                return false;
            }
            _logInfo($"[GracePeriod] Can start offline - {RemainingTime?.TotalHours:F2} hours remaining", false);
            return true;
        }

        /// <summary>
        /// Persists expiry at once and reports it through the error delegate using the message for
        /// reaching the end of grace.
        /// </summary>
        public void MarkAsExpired()
        {
            _logInfo("[GracePeriod] Marking grace period as expired", false);
            _isExpired = true;
            _remainingTime = TimeSpan.Zero;
            SaveToSecureFile();
            _logError(_messages.CannotRestoreInternetAfterGrace, true);
        }

        /// <summary>
        /// With force set, deletion is attempted even when the file is missing; errors are logged,
        /// not thrown.
        /// </summary>
        public void ClearGracePeriod(bool force = false)
        {
            try
            {
                try
                {
                    _mutex?.WaitOne();
                    if (!force && !File.Exists(_secureGraceFile)) return;
                    File.Delete(_secureGraceFile);
                    _logInfo("[GracePeriod] Cleared secure file", false);
                }
                catch (Exception ex) { _logError("[GracePeriod] Failed to clear secure file: " + ex.Message, true); }
            }
            finally { try { _mutex?.ReleaseMutex(); } catch { } }
        }

        /// <summary>
        /// Reads, decrypts and deserializes the file, checks the fingerprint and caps the remaining
        /// time. Any exception deletes the file. The nested Clear and Save calls take the same
        /// mutex again, which a mutex allows on the owning thread.
        /// </summary>
        private void LoadFromSecureFile()
        {
            try
            {
                try
                {
                    _mutex?.WaitOne();
                    if (!File.Exists(_secureGraceFile))
                    {
                        _logInfo("[GracePeriod] No existing secure grace period file", false);
                        return;
                    }
                    byte[] encryptedData = File.ReadAllBytes(_secureGraceFile);
                    string json = TryDecryptWithCandidates(encryptedData);
                    GracePeriodData data = Deserialize<GracePeriodData>(json);
                    // A null result from deserialization leaves the in-memory state unchanged.
                    if (data != null)
                    {
                        if (!IsMatchingHardwareFingerprint(data.HardwareFingerprint))
                        {
                            _logError("[GracePeriod] Hardware fingerprint mismatch - grace period data invalid", true);
                            ClearGracePeriod(true);
                            return;
                        }
                        _startTime = data.StartTime;
                        _remainingTime = data.RemainingTime;
                        _isExpired = data.IsExpired;
                        _lastUpdateTime = DateTime.UtcNow;
                        // Cap remaining grace at the configured grace period duration
                        var cap = GetGracePeriodDuration();
                        if (_remainingTime.HasValue && _remainingTime.Value > cap)
                        {
                            _remainingTime = cap;
                            SaveToSecureFile();
                        }
                        _logInfo($"[GracePeriod] Resumed grace period - {_remainingTime?.TotalMinutes:F1} minutes remaining, Expired: {_isExpired}", false);
                    }
                }
                catch (Exception ex)
                {
                    _logError("[GracePeriod] Error loading secure file (clearing): " + ex.Message, true);
                    ClearGracePeriod(true);
                }
            }
            finally { try { _mutex?.ReleaseMutex(); } catch { } }
        }

        /// <summary>
        /// Takes a snapshot, then serializes and encrypts it before taking the lock. It writes to a
        /// temporary file and then swaps that file in, so a failed write leaves the previous file
        /// in place.
        /// </summary>
        private void SaveToSecureFile()
        {
            try
            {
                try
                {
                    var data = new GracePeriodData
                    {
                        StartTime = _startTime,
                        RemainingTime = _remainingTime,
                        Version = SchemaVersion,
                        IsExpired = _isExpired,
                        HardwareFingerprint = GetHardwareFingerprint(),
                        Timestamp = DateTime.UtcNow
                    };
                    string json = Serialize(data);
                    byte[] encryptedData = Encrypt(json);

                    // Atomic-ish write: write to temp then replace
                    string dir = Path.GetDirectoryName(_secureGraceFile);
                    string tempPath = Path.Combine(dir ?? string.Empty, ".grace_secure.tmp");

                    _mutex?.WaitOne();
                    // Clear the hidden attribute on the target before replacing it
                    try
                    {
                        // Clears the hidden attribute so that the replace or the fallback copy can
                        // overwrite the target.
                        if (File.Exists(_secureGraceFile))
                        {
                            try { File.SetAttributes(_secureGraceFile, FileAttributes.Normal); } catch { }
                        }
                    }
                    catch { }

                    // Retry loop to guard against transient locks (e.g., AV scanners or backup software)
                    int attempts = 0;
                    // Up to three attempts. The first two IO or access failures each sleep 100 ms,
                    // and the third failure passes the filter's attempts check and propagates to
                    // the outer catch. Other exception types propagate at once.
                    while (attempts < 3)
                    {
                        try
                        {
                            File.WriteAllBytes(tempPath, encryptedData);
                            break;
                        }
                        catch (Exception ex) when ((ex is UnauthorizedAccessException || ex is IOException) && attempts < 2)
                        {
                            Thread.Sleep(100);
                        }
                        attempts++;
                    }
                    try
                    {
                        if (File.Exists(_secureGraceFile))
                            File.Replace(tempPath, _secureGraceFile, null);
                        else
                            File.Move(tempPath, _secureGraceFile);
                    }
                    catch
                    {
                        // Fallback: best-effort direct write
                        try
                        {
                            // If the replace or move fails, the temporary file is copied over the
                            // target, overwriting it.
                            if (File.Exists(tempPath))
                                File.Copy(tempPath, _secureGraceFile, true);
                        }
                        catch { }
                    }
                    // Hides the file again after every write.
                    try { File.SetAttributes(_secureGraceFile, FileAttributes.Hidden); } catch { }

                    // Logs the save only within 5 seconds of a start, so periodic saves stay
                    // quiet.
                    if (_startTime.HasValue && (DateTime.UtcNow - _startTime.Value).TotalSeconds < 5)
                    {
                        _logInfo("[GracePeriod] Secure grace period saved to encrypted file", false);
                    }
                }
                catch (Exception ex) { _logError("[GracePeriod] Error saving secure file: " + ex.Message, true); }
            }
            finally { try { _mutex?.ReleaseMutex(); } catch { } }
        }

        /// <summary>
        /// A nonempty value from the configured provider wins. Otherwise it takes a SHA-256 of
        /// machine name, domain name and processor count, and keeps the first 16 characters of its
        /// 44-character Base64 form. If that throws, only the machine name is hashed.
        /// </summary>
        private string GetHardwareFingerprint()
        {
            try
            {
                if (_config.HardwareFingerprintProvider != null)
                {
                    _cachedHardwareFingerprint = _config.HardwareFingerprintProvider();
                    if (!string.IsNullOrEmpty(_cachedHardwareFingerprint)) return _cachedHardwareFingerprint;
                }
                string combined = (System.Environment.MachineName ?? string.Empty) +
                                 (System.Environment.UserDomainName ?? string.Empty) +
                                 System.Environment.ProcessorCount.ToString();
                using (SHA256 sha256 = SHA256.Create())
                {
                    byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(combined));
                    _cachedHardwareFingerprint = Convert.ToBase64String(hash).Substring(0, 16);
                    return _cachedHardwareFingerprint;
                }
            }
            catch
            {
                using (SHA256 sha256 = SHA256.Create())
                {
                    byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(System.Environment.MachineName ?? "unknown"));
                    _cachedHardwareFingerprint = Convert.ToBase64String(hash).Substring(0, 16);
                    return _cachedHardwareFingerprint;
                }
            }
        }

        /// <summary>
        /// Derives the AES-256 key as a SHA-256 of fingerprint, license key and a fixed suffix, and
        /// reuses it from then on for the process lifetime.
        /// </summary>
        private byte[] GenerateEncryptionKey()
        {
            if (_cachedEncryptionKey != null && _cachedEncryptionKey.Length > 0) return _cachedEncryptionKey;
            string hardwareFingerprint = GetHardwareFingerprint();
            string licenseKey = GetLicenseKey();
            string keyMaterial = $"{hardwareFingerprint}{licenseKey}SecureGrace2024";
            using (SHA256 sha256 = SHA256.Create())
            {
                _cachedEncryptionKey = sha256.ComputeHash(Encoding.UTF8.GetBytes(keyMaterial));
                return _cachedEncryptionKey;
            }
        }
        /// <summary>
        /// Concatenates product code and machine name, padded with X to 16 characters and cut to
        /// 16. For example, "AB" and "PC1" give "ABPC1XXXXXXXXXXX".
        /// </summary>
        private string GetLicenseKey()
        {
            try
            {
                string baseValue = (_config.ProductCode ?? string.Empty) + (System.Environment.MachineName ?? string.Empty);
                return baseValue.PadRight(16, 'X').Substring(0, 16);
            }
            catch { return "GracePeriod".PadRight(16, 'X').Substring(0, 16); }
        }

        /// <summary>
        /// Output is a fresh random IV followed by the ciphertext. Disposing the writer flushes the
        /// final padded block before ToArray reads the stream.
        /// </summary>
        private byte[] Encrypt(string plainText)
        {
            byte[] key = GenerateEncryptionKey();
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV))
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter sw = new StreamWriter(cs))
                    { sw.Write(plainText); }
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Expects the layout Encrypt writes: the IV first, then the ciphertext.
        /// </summary>
        private string Decrypt(byte[] cipherData)
        {
            byte[] key = GenerateEncryptionKey();
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                using (MemoryStream ms = new MemoryStream(cipherData))
                {
                    byte[] iv = new byte[aes.IV.Length];
                    ms.Read(iv, 0, iv.Length);
                    aes.IV = iv;
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    using (StreamReader sr = new StreamReader(cs))
                    { return sr.ReadToEnd(); }
                }
            }
        }

        /// <summary>
        /// Attempts to decrypt using the current fingerprint key, and falls back to a legacy
        /// machine-name only fingerprint for backward compatibility. This prevents spurious
        /// clearing of the grace file when the fingerprint source changes across versions.
        /// </summary>
        private string TryDecryptWithCandidates(byte[] cipherData)
        {
            // Tries the current fingerprint first, then the raw machine name. The first candidate
            // whose key yields nonblank text wins. A wrong key normally fails padding and throws,
            // and the exception is kept.
            Exception last = null;
            // Build fingerprint candidates: hardware fingerprint first, then legacy machine-name fallback
            string[] candidates = GetHardwareFingerprintCandidates();

            foreach (var fp in candidates)
            {
                try
                {
                    // Derive key using the candidate fingerprint
                    byte[] key = GenerateEncryptionKeyForFingerprint(fp);
                    using (Aes aes = Aes.Create())
                    {
                        aes.Key = key;
                        using (MemoryStream ms = new MemoryStream(cipherData))
                        {
                            byte[] iv = new byte[aes.IV.Length];
                            ms.Read(iv, 0, iv.Length);
                            aes.IV = iv;
                            using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                            using (StreamReader sr = new StreamReader(cs))
                            {
                                string text = sr.ReadToEnd();
                                // Blank output counts as a miss. If every candidate misses without
                                // throwing, a CryptographicException is raised, and the loader
                                // then deletes the file.
                                if (!string.IsNullOrWhiteSpace(text))
                                {
                                    return text;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    last = ex;
                }
            }

            throw last ?? new CryptographicException("Unable to decrypt grace data with known keys");
        }

        /// <summary>
        /// A match against either candidate is accepted, so files written under either fingerprint
        /// load.
        /// </summary>
        private bool IsMatchingHardwareFingerprint(string stored)
        {
            if (string.IsNullOrEmpty(stored)) return false;
            var candidates = GetHardwareFingerprintCandidates();
            foreach (var c in candidates)
            {
                if (string.Equals(stored, c, StringComparison.Ordinal)) return true;
            }
            return false;
        }

        /// <summary>
        /// The second entry is the unhashed machine name, matching the second key candidate used
        /// for decryption.
        /// </summary>
        private string[] GetHardwareFingerprintCandidates()
        {
            // current fingerprint
            string current = GetHardwareFingerprint();
            string legacy;
            try { legacy = System.Environment.MachineName ?? string.Empty; }
            catch { legacy = "unknown"; }
            // Ensure the current fingerprint is first
            return new[] { current, legacy };
        }

        /// <summary>
        /// Same derivation as GenerateEncryptionKey but for a given fingerprint and without
        /// caching.
        /// </summary>
        private byte[] GenerateEncryptionKeyForFingerprint(string fingerprint)
        {
            string licenseKey = GetLicenseKey();
            string keyMaterial = $"{fingerprint}{licenseKey}SecureGrace2024";
            using (SHA256 sha256 = SHA256.Create())
            {
                return sha256.ComputeHash(Encoding.UTF8.GetBytes(keyMaterial));
            }
        }

        // DataContractJsonSerializer based helpers (no external dependencies)
        private static T Deserialize<T>(string json)
        {
            // Malformed JSON throws here; LoadFromSecureFile catches it and deletes the file.
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)serializer.ReadObject(ms);
            }
        }

        private static string Serialize<T>(T obj)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                // The text is read back as UTF-8, which Deserialize expects.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        // Dispose pattern for the mutex to ensure clean up
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The mutex is disposed only on an explicit Dispose; the finalizer path only sets the
        /// flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    try { _mutex?.Dispose(); } catch { }
                }
                _disposed = true;
            }
        }

        private bool _disposed = false;

        // Finalizer to prevent leaking the mutex if Dispose is not called
        ~GracePeriodManager()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Seed leaves RemainingBefore null; NoChange reports the same value before and after.
    /// </summary>
    public struct GraceValidationActionResult
    {
        public bool Seeded;
        public bool Restored;
        public TimeSpan FullDuration;
        public TimeSpan? RemainingBefore;
        public TimeSpan? RemainingAfter;

        public static GraceValidationActionResult NoChange(TimeSpan full, TimeSpan? remaining)
            => new GraceValidationActionResult { FullDuration = full, RemainingBefore = remaining, RemainingAfter = remaining };

        public static GraceValidationActionResult Seed(TimeSpan full)
            => new GraceValidationActionResult { FullDuration = full, Seeded = true, RemainingAfter = full };

        public static GraceValidationActionResult Restore(TimeSpan full, TimeSpan? before)
            => new GraceValidationActionResult { FullDuration = full, Restored = true, RemainingBefore = before, RemainingAfter = full };
    }

    /// <summary>
    /// Configuration for grace period manager; all fields optional. Defaults fall back to the static values if not set.
    /// </summary>
    public class GraceConfiguration
    {
        /// <summary>
        /// Zero means the current static value is kept.
        /// </summary>
        public uint WatchDogInterval { get; set; } = 0; // fallback to static property
        public int PanicHeartbeat { get; set; } = 0; // fallback to static
        public int GraceHeartbeat { get; set; } = 0; // fallback to static
        public double GracePeriodMinutes { get; set; } = 0; // fallback to static
        public string ProductCode { get; set; } = string.Empty;
        /// <summary>
        /// Only null selects the built-in folder and mutex name.
        /// </summary>
        public string AppCode { get; set; } = string.Empty; // e.g. rmhpos
        /// <summary>
        /// When null or returning an empty string, the built-in machine-derived fingerprint is
        /// used.
        /// </summary>
        public Func<string> HardwareFingerprintProvider { get; set; }
    }

    public class GracePeriodStartupResult
    {
        public bool IsOfflineMode { get; set; }
        public string ErrorMessage { get; set; }
        public bool ShouldExitApplication { get; set; }

        public static GracePeriodStartupResult Success(bool isOfflineMode = false)
            => new GracePeriodStartupResult { IsOfflineMode = isOfflineMode, ShouldExitApplication = false };

        /// <summary>
        /// Failure asks the caller to exit unless told otherwise.
        /// </summary>
        public static GracePeriodStartupResult Failure(string errorMessage, bool shouldExit = true)
            => new GracePeriodStartupResult { ErrorMessage = errorMessage, ShouldExitApplication = shouldExit };
    }

}
