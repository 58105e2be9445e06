/*
 * Enumerations for features and licence states. EnumFeature counts from 1, so its members are 1, 2
 * and 3. LicenceStatus puts Expired at 1 and Unregistered at 2, while EnumLicenseMode uses 3 and 2
 * for those states.
 */
namespace SelneRia.POS.Models
{
    public enum EnumFeature
    {
        WebOrders = 1,
        HQSupported,
        AllowPlugIns
    }

    public enum LicenceStatus
    {
        Registered = 0, 
        Expired,
        Unregistered
    }

    public enum EnumLicenseMode
    {
        LicenseModeEvaluation = 0,
        LicenseModeRegistered = 1,
        LicenseModeUnregistered = 2,
        LicenseModeExpired = 3
    }

    public enum EnumFailReason
    {
        FailReasonUnknown = 0,
        FailReasonUnregistered = 1,
        FailReasonExpired = 2,
        FailReasonInvalidVersion = 3,
        FailReasonInvalidLicense = 4
    }
}
