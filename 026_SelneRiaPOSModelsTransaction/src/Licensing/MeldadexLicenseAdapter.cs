/*
 * Wraps the process-wide MELDEZOLicense instance behind the ILicenseAdapter interface, so callers
 * deal with LicenseCheckResult and LicenseInfo instead of LicenseSpring types. Initialize builds a
 * LicenseSpring init argument and hands it to that instance. Every other member reads its state
 * back from the same instance through its license manager, local license or configuration.
 * CheckLocalLicense and TranslateException classify exceptions in the same way. MaxFloatingReached
 * is fatal with the flag true. Disabled, inactive, deleted and expired-trial licenses are fatal
 * with the flag false. Anything else is transient.
 */
namespace SelneRia.POS.Models.Transaction.Licensing
{
    using System;
    using System.IO;
    using LicenseSpring;
    using MELDADEX.Framework.Arguments;
    using MELDADEX.Framework.Logger;

    /// <summary>
    /// Exposes the MELDEZOLicense singleton through ILicenseAdapter and sorts LicenseSpring exceptions
    /// into fatal or transient check results.
    /// </summary>
    internal sealed class MeldadexLicenseAdapter : MELDADEX.Licensing.ILicenseAdapter
    {
        public bool IsInitialized
        {
            get { return MELDEZOLicense.Instance.IsInitialized; }
        }

        public void Initialize(
            string apiKey,
            string sharedKey,
            string productCode,
            string licenseFilePath,
            string mutexName,
            string instanceName)
        {
            var arg = new MELDADEXLicenseSpringInitArgument();
            arg.ApiKey = apiKey;
            arg.SharedKey = sharedKey;
            arg.ProductCode = productCode;
            // The license file always goes in the machine-wide application data folder, one folder
            // per product, e.g. ...\SelneRia\Licensing\<productCode>. Path.Combine throws if
            // productCode is null.
            arg.LicenseFilePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "SelneRia",
                "Licensing",
                productCode);
            arg.MutexName = mutexName;

            arg.Logger = (IRMHLogger)null;

            // All later calls on MELDEZOLicense.Instance see the configuration passed here.
            MELDEZOLicense.Instance.Initialize(arg);
        }

        /// <summary>
        /// Appends an underscore and the instance name to the configured hardware ID, which gives
        /// each named instance on a machine its own ID: ABC with instance Lane2 becomes ABC_Lane2.
        /// Any exception inside is swallowed and the ID is left unchanged.
        /// </summary>
        public void ApplyInstanceNameHardwareIdSuffixIfPresent()
        {
            try
            {
                var config = MELDEZOLicense.Instance.GetConfiguration();
                var instanceName = MELDEZOLicense.Instance.InstanceName;

                // A null or empty instance name leaves the hardware ID as configured.
                if (!string.IsNullOrEmpty(instanceName))
                {
                    config.ExtendedOptions.HardwareID = config.HardwareID + "_" + instanceName;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false instead of throwing when no license manager is available yet.
        /// </summary>
        public bool IsOnline()
        {
            var mgr = MELDEZOLicense.Instance.GetLicenseManager();
            return mgr?.IsOnline(false) ?? false;
        }

        public bool HasLocalLicense()
        {
            return MELDEZOLicense.Instance.GetLocalLicense() != null;
        }

        public MELDADEX.Licensing.LicenseCheckResult CheckLocalLicense()
        {
            var local = MELDEZOLicense.Instance.GetLocalLicense();
            // A missing local license is reported as transient, not fatal.
            if (local == null)
            {
                return MELDADEX.Licensing.LicenseCheckResult.Transient("No local license");
            }

            try
            {
                // Check reports a failed check by throwing, and the exception type then picks the
                // result.
                local.Check(null, false);
                return MELDADEX.Licensing.LicenseCheckResult.Ok();
            }
            catch (Exception ex)
            {
                if (ex is LicenseSpring.MaxFloatingReachedException)
                {
                    // This is the only fatal case that passes true as the second argument.
                    return MELDADEX.Licensing.LicenseCheckResult.Fatal("Max floating licenses reached", true);
                }

                if (ex is LicenseSpring.LicenseDisabledException ||
                    ex is LicenseSpring.LicenseInactiveException ||
                    ex is LicenseSpring.LicenseDeletedException ||
                    ex is LicenseSpring.TrialLicenseExpiredException)
                {
                    return MELDADEX.Licensing.LicenseCheckResult.Fatal(ex.Message, false);
                }

                // Every other exception type becomes a transient result that carries its message.
                return MELDADEX.Licensing.LicenseCheckResult.Transient(ex.Message);
            }
        }

        public void ActivateByKey(string key)
        {
            var mgr = MELDEZOLicense.Instance.GetLicenseManager();
            // Does nothing when the license manager is null, so no activation happens and no error
            // is raised.
            mgr?.ActivateLicense(LicenseSpring.LicenseID.FromKey(key));
        }

        public MELDADEX.Licensing.LicenseInfo GetLicenseInfo()
        {
            // Prefers the license from GetLicense and falls back to the local one. If neither
            // exists, Mode and Details are null. ExpiryDate is always null here.
            var license = MELDEZOLicense.Instance.GetLicense() ?? MELDEZOLicense.Instance.GetLocalLicense();
            var cfg = MELDEZOLicense.Instance.GetConfiguration();
            return new MELDADEX.Licensing.LicenseInfo
            {
                Mode = license?.GetType().Name,
                ExpiryDate = null,
                Details = license?.ToString(),
                HardwareId = cfg?.HardwareID,
                InstanceName = MELDEZOLicense.Instance.InstanceName,
            };
        }

        /// <summary>
        /// Gives the same classification as the catch block in CheckLocalLicense, for exceptions
        /// caught elsewhere, so the two lists must change together. A null exception yields a
        /// transient "Unknown error".
        /// </summary>
        public MELDADEX.Licensing.LicenseCheckResult TranslateException(Exception ex)
        {
            if (ex == null)
            {
                return MELDADEX.Licensing.LicenseCheckResult.Transient("Unknown error");
            }

            if (ex is LicenseSpring.MaxFloatingReachedException)
            {
                return MELDADEX.Licensing.LicenseCheckResult.Fatal("Max floating licenses reached", true);
            }

            if (ex is LicenseSpring.LicenseDisabledException ||
                ex is LicenseSpring.LicenseInactiveException ||
                ex is LicenseSpring.LicenseDeletedException ||
                ex is LicenseSpring.TrialLicenseExpiredException)
            {
                return MELDADEX.Licensing.LicenseCheckResult.Fatal(ex.Message, false);
            }

            return MELDADEX.Licensing.LicenseCheckResult.Transient(ex.Message);
        }
    }
}
