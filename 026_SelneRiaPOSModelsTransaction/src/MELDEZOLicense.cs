using LicenseSpring;
using MELDADEX.Framework.Structural;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Models.Transaction
{
    public class MELDEZOLicense : MELDADEXLicenseSpringBase
    {
        private static MELDEZOLicense instance;
        /// <summary>
        /// Created on the first read, then the same object is returned on every later read.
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

        public MELDEZOLicense()
        {

        }

        /// <summary>
        /// Activates the till's licence with the key through the licence server: null when done,
        /// else the reason it was not.
        /// </summary>
        public string Activate(string key)
        {
            ILicenseManager manager = GetLicenseManager();
            if (string.IsNullOrWhiteSpace(key) || manager == null) return UXResources.Failed_Activate_License;
            try
            {
                return manager.ActivateLicense(LicenseID.FromKey(key.Trim())) == null ? UXResources.Failed_Activate_License : null;
            }
            catch (LicenseSpringException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Releases the till's licence on the licence server: null when done, else the reason it was not.
        /// </summary>
        public string Deactivate()
        {
            ILicense local = GetLocalLicense();
            if (local == null) return UXResources.Failed_Deactivate_License;
            try
            {
                local.Release(true);
                return null;
            }
            catch (LicenseSpringException ex)
            {
                return ex.Message;
            }
        }
    }
}
