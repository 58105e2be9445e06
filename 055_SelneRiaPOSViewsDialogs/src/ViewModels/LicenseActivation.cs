using LicenseSpring;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// The licence dialog's activation and release of the till's licence (MELDEZOLicense) through the
    /// licence server: each gives null when done, else the reason it was not.
    /// </summary>
    public static class LicenseActivation
    {
        public static string Activate(this MELDEZOLicense license, string key)
        {
            ILicenseManager manager = license.GetLicenseManager();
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

        public static string Deactivate(this MELDEZOLicense license)
        {
            ILicense local = license.GetLocalLicense();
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
