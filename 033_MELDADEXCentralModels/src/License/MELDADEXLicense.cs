/*
 * Exposes one shared licence object that activates and deactivates a key through the LicenseSpring
 * client set up by the base class. Both operations return null on success, or a message to show
 * the user on failure. LicenceParam is an internal holder of application identity, licence status
 * and option bits, and it counts as valid only when it carries an app code and a number.
 */
using System;

namespace MELDADEX.Central.Models.License
{
    public class MELDEZOLicense : Framework.Structural.MELDADEXLicenseSpringBase
    {
        static MELDEZOLicense instance;

        /// <summary>
        /// Created on first access with no locking, so calls from several threads at once are not
        /// coordinated.
        /// </summary>
        public static MELDEZOLicense Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZOLicense();
                }
                return instance;
            }
        }

        /// <summary>
        /// Activates the key at the licence server; null when it was activated, else the reason.
        /// </summary>
        public string Activate(string key)
        {
            // A blank key or missing manager returns the same localized failure text before the
            // server is contacted.
            if (string.IsNullOrWhiteSpace(key)) return APP.Resources.AppResource.Failed_Activate_License;
            var manager = GetLicenseManager();
            if (manager == null) return APP.Resources.AppResource.Failed_Activate_License;
            try
            {
                // The key is trimmed before parsing. A null activation result is turned into the
                // failure message, and only a non-null result yields null. Exceptions other than
                // LicenseSpringException propagate to the caller.
                return manager.ActivateLicense(LicenseSpring.LicenseID.FromKey(key.Trim())) == null ? APP.Resources.AppResource.Failed_Activate_License : null;
            }
            catch (LicenseSpring.LicenseSpringException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Releases the licence held on this machine; null when released, else the reason.
        /// </summary>
        public string Deactivate()
        {
            var license = GetLocalLicense();
            // With no local licence there is nothing to release, so the localized failure text is
            // returned.
            if (license == null) return APP.Resources.AppResource.Failed_Deactivate_License;
            try
            {
                license.Release(true);
                return null;
            }
            catch (LicenseSpring.LicenseSpringException ex)
            {
                return ex.Message;
            }
        }
    }
    internal class LicenceParam
    {
        internal Version AppVersion;
        internal int AppNumber;
        internal string AppCode;
        internal bool DatabaseHQ;
        internal LicenceStatus Status;
        /// <summary>
        /// 0xFF sets all eight option bits by default.
        /// </summary>
        internal byte Options = 0xFF;

        /// <summary>
        /// False when AppCode is null or empty or AppNumber is zero.
        /// </summary>
        internal bool Valid { get { return !(string.IsNullOrEmpty(AppCode) || (AppNumber == 0)); } }
    }
}
