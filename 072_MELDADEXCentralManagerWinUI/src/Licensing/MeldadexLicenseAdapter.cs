/*
 * Maps the framework's ILicenseAdapter contract onto the MELDEZOLicense singleton. Initialize
 * fills an init argument, substituting fallback values for blank inputs. The other members query
 * or act on the singleton's local license, manager and configuration. CheckLocalLicense and
 * TranslateException turn check exceptions into Ok, Fatal or Transient results. ActivateByKey and
 * the hardware ID method log their errors and swallow them.
 */
using System;
using System.IO;
using Logger = MELDADEX.Central.Communication.Components.MELDEZOLogger;
using MELDADEX.Central.Models.License;
using MELDADEX.Framework.Arguments;
using MELDADEX.Licensing;

namespace MELDADEX.Central.Manager.WinUI.Licensing
{
    /// <summary>
    /// Wraps LicenseSpring SDK (MELDEZOLicense) with all API exceptions caught and
    /// normalised into framework types. No LS types cross the adapter boundary.
    /// </summary>
    internal class MeldadexLicenseAdapter : ILicenseAdapter
    {
        private bool _initialized;
        public bool IsInitialized => _initialized;

        /// <summary>
        /// The licenseFilePath and instanceName arguments are not used. The license file path is
        /// always CommonApplicationData\SelneRia\Licensing\rmhcm.
        /// </summary>
        public void Initialize(string apiKey, string sharedKey, string productCode, string licenseFilePath, string mutexName, string instanceName)
        {
            var init = new MELDADEXLicenseSpringInitArgument
            {
                ApiKey = string.IsNullOrWhiteSpace(apiKey) ? "YOUR_LICENSESPRING_API_KEY" : apiKey,
                SharedKey = string.IsNullOrWhiteSpace(sharedKey) ? "YOUR_LICENSESPRING_SHARED_KEY" : sharedKey,
                ProductCode = string.IsNullOrWhiteSpace(productCode) ? "rmhcm" : productCode,
                LicenseFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "Licensing", "rmhcm"),
                MutexName = string.IsNullOrWhiteSpace(mutexName) ? "Global\\MELDADEXCentralManager" : mutexName,
                Logger = null
            };
            MELDEZOLicense.Instance.Initialize(init);
            // Set only after MELDEZOLicense initialization returns; if that throws, IsInitialized
            // stays false.
            _initialized = true;
        }

        /// <summary>
        /// A missing license manager reports offline.
        /// </summary>
        public bool IsOnline() => MELDEZOLicense.Instance.GetLicenseManager()?.IsOnline(false) ?? false;

        public bool HasLocalLicense() => MELDEZOLicense.Instance.GetLocalLicense() != null;

        public LicenseCheckResult CheckLocalLicense()
        {
            var license = MELDEZOLicense.Instance.GetLocalLicense();
            var manager = MELDEZOLicense.Instance.GetLicenseManager();
            // A missing license or manager is Transient, not Fatal, so callers may retry.
            if (license == null || manager == null)
                return LicenseCheckResult.Transient("No local license");
            try
            {
                license.Check(null, false);
                return LicenseCheckResult.Ok();
            }
            catch (Exception ex)
            {
                return TranslateException(ex);
            }
        }

        public void ActivateByKey(string key)
        {
            try
            {
                var manager = MELDEZOLicense.Instance.GetLicenseManager();
                // A blank key or a missing manager silently does nothing.
                if (manager != null && !string.IsNullOrWhiteSpace(key) && manager != null)
                    manager.ActivateLicense(LicenseSpring.LicenseID.FromKey(key));
            }
            catch (Exception ex)
            {
                try { Logger.Instance.Error("[LICENSE] ActivateByKey error: " + ex.Message); } catch { }
            }
        }

        /// <summary>
        /// Returns Unregistered when there is no local license. ExpiryDate is always null, and
        /// Details holds the license key when one is present.
        /// </summary>
        public LicenseInfo GetLicenseInfo()
        {
            var lic = MELDEZOLicense.Instance.GetLocalLicense();
            if (lic == null)
                return new LicenseInfo { Mode = "Unregistered" };

            return new LicenseInfo
            {
                Mode = lic.IsTrial() ? "Trial" : "Registered",
                ExpiryDate = null,
                Details = lic.Id()?.Key,
                HardwareId = MELDEZOLicense.Instance.GetConfiguration()?.HardwareID,
                InstanceName = MELDEZOLicense.Instance.InstanceName
            };
        }

        /// <summary>
        /// Appends an underscore and the instance name to the base hardware ID, so "ABC" with
        /// instance "Store1" becomes "ABC_Store1". A blank instance name leaves the ID unchanged.
        /// </summary>
        public void ApplyInstanceNameHardwareIdSuffixIfPresent()
        {
            try
            {
                var cfg = MELDEZOLicense.Instance.GetConfiguration();
                if (cfg != null && !string.IsNullOrWhiteSpace(MELDEZOLicense.Instance.InstanceName))
                    cfg.ExtendedOptions.HardwareID = cfg.HardwareID + "_" + MELDEZOLicense.Instance.InstanceName;
            }
            catch (Exception ex)
            {
                try { Logger.Instance.Error("[LICENSE] UpdateHardwareId error: " + ex.Message); } catch { }
            }
        }

        /// <summary>
        /// Checked in order. Reaching the floating user limit is Fatal with maxFloating set.
        /// Disabled, inactive, deleted or expired-trial licenses are Fatal with the exception text.
        /// Network and server errors are Transient with a fixed message. Anything else is Transient
        /// with the exception text.
        /// </summary>
        public LicenseCheckResult TranslateException(Exception ex)
        {
            if (ex is LicenseSpring.MaxFloatingReachedException)
                return LicenseCheckResult.Fatal("Exceeded the maximum simultaneous users", maxFloating: true);
            if (ex is LicenseSpring.LicenseDisabledException
                || ex is LicenseSpring.LicenseInactiveException
                || ex is LicenseSpring.LicenseDeletedException
                || ex is LicenseSpring.TrialLicenseExpiredException)
                return LicenseCheckResult.Fatal(ex.Message);
            if (ex is LicenseSpring.NetworkException
                || ex is LicenseSpring.LicenseServerException)
                return LicenseCheckResult.Transient("Network error contacting licensing service");
            return LicenseCheckResult.Transient(ex.Message);
        }
    }
}
