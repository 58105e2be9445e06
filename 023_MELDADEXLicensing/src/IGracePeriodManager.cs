/*
 * Declares the grace-period operations the licensing service uses: reading, ticking down and
 * persisting remaining time, and deciding startup and post-validation outcomes.
 */
using System;

namespace MELDADEX.Licensing
{
    public interface IGracePeriodManager
    {
        TimeSpan? RemainingTime { get; }
        bool HasTimeRemaining { get; }
        bool IsExpired { get; }
        void StartGracePeriod(TimeSpan duration);
        void UpdateRemainingTime();
        void PersistState();
        void ClearGracePeriod(bool force = false);
        void MarkAsExpired();
        bool CanStartOffline();
        GracePeriodStartupResult HandleLicenseStartup(bool isLicenseServerConnected, bool hasValidLocalLicense);
        bool ConsumeTickWhileOffline();
        GraceValidationActionResult HandleSuccessfulValidation(bool wasOffline);
    }
}
