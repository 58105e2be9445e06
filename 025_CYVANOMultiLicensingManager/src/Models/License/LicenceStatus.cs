/*
 * Three license states: registered, expired or unregistered.
 */
namespace CYVANO.MultiLicensingManager.Models.License
{
    internal enum LicenceStatus
    {
        Registered,
        Expired,
        Unregistered
    }
}
