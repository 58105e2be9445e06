/*
 * License captions; the values after licInvalid continue the count from Active as 4, and Valid is
 * an alias of Active.
 */
namespace MELDADEX.ProdLicense.Rules
{
    public enum EnumLicenseCaption 
    {
        licActive = 0,
        licExpire = 1,
        licUnregistered = 2,
        licInvalid = 3,
        Active,
        Expired,
        Unregistered,
        Invalid,
        Valid = Active,
        NotFound,
        UnInstalled,
        Licensed,
        Modified,
        Activated,
    }
}
