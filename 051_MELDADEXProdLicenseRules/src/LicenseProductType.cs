namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// What a licence seat is held by (MELDADEX_LicenseHolder.LicenseType): an HQ user, or a
    /// store.
    /// </summary>
    public enum LicenseProductType
    {
        HQ,
        StoreLicense,
        User = HQ,
        PRODUCT = HQ,
        Store = StoreLicense,
        STORE = StoreLicense,
    }
}
