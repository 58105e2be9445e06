/*
 * License modes with explicit values from 0 to 3.
 */
namespace SelneRia.POS.Models.Transaction.License
{
    enum EnumLicenseMode
    {
        LicenseModeEvaluation = 0,
        LicenseModeRegistered = 1,
        LicenseModeUnregistered = 2,
        LicenseModeExpired = 3,
    };
}
