using System;
using LicenseSpring;
using MELDADEX.Framework.Structural;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// The application's LicenseSpring licence (License): the licence held on this machine, and
    /// the activation of a key and the release of the licence, both through the licence server.
    /// The program initializes it with its product's keys.
    /// </summary>
    public class LicenseManager : MELDADEXLicenseSpringBase
    {
        private static readonly LicenseManager _license = new LicenseManager();

        public static LicenseManager License
        {
            get { return _license; }
        }

        /// <summary>
        /// Activates the key; null when the licence server activated it, else its answer.
        /// </summary>
        public string Activate(string key)
        {
            if (string.IsNullOrWhiteSpace(key)) return MELDADEX.APP.Resources.AppResource.Failed_Activate_License;
            ILicenseManager manager = GetLicenseManager();
            if (manager == null) return MELDADEX.APP.Resources.AppResource.Failed_Activate_License;
            try
            {
                return manager.ActivateLicense(LicenseID.FromKey(key.Trim())) == null ? MELDADEX.APP.Resources.AppResource.Failed_Activate_License : null;
            }
            catch (LicenseSpringException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Releases the licence held on this machine; null when released, else the reason.
        /// </summary>
        public string Deactivate()
        {
            ILicense license = GetLocalLicense();
            if (license == null) return MELDADEX.APP.Resources.AppResource.Failed_Deactivate_License;
            try
            {
                license.Release(true);
                return null;
            }
            catch (LicenseSpringException ex)
            {
                return ex.Message;
            }
        }
    }
}
