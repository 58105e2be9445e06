/*
 * License types; after TERMINALS (4) the values run from Active as 5 through Licensed as 10.
 */
namespace MELDADEX.ProdLicense.Rules
{
    public enum EnumLicenseType
    {
        None = 0,
        Perpetual = 1,
        Subscription = 2,
        STORES = 3,
        TERMINALS = 4,
        Active,
        Diagnostics,
        FreeUse,
        Standard,
        Production,
        Licensed,
    }
}
