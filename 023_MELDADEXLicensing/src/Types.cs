/*
 * Plain carriers: a license check outcome that tells success, transient failure and fatal failure
 * apart, and a bag of license details.
 */
using System;

namespace MELDADEX.Licensing
{
    public struct LicenseCheckResult
    {
        public bool Success;
        public bool IsFatal;
        public bool IsMaxFloating;
        public string Message;

        /// <summary>
        /// Ok leaves Message null and both failure flags false.
        /// </summary>
        public static LicenseCheckResult Ok() => new LicenseCheckResult { Success = true };
        public static LicenseCheckResult Transient(string message) => new LicenseCheckResult { Success = false, IsFatal = false, Message = message };
        /// <summary>
        /// Only fatal results can carry the floating-limit flag.
        /// </summary>
        public static LicenseCheckResult Fatal(string message, bool maxFloating = false) => new LicenseCheckResult { Success = false, IsFatal = true, IsMaxFloating = maxFloating, Message = message };
    }

    public class LicenseInfo
    {
        public string Mode { get; set; } = string.Empty;
        public DateTime? ExpiryDate { get; set; }
        public string Details { get; set; } = string.Empty; // free-form informational
        public string HardwareId { get; set; } = string.Empty;
        public string InstanceName { get; set; } = string.Empty;
    }
}
