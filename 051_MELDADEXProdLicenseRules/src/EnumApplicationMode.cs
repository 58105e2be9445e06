/*
 * Application modes; HQ and Store are aliases of values 1 and 2, so Service follows Store as 3.
 */
namespace MELDADEX.ProdLicense.Rules
{
    public enum EnumApplicationMode
    {
        ApplicationModeUnknown = 0,
        ApplicationModeHQ = 1,
        ApplicationModeStore = 2,
        HQ = ApplicationModeHQ,
        Store = ApplicationModeStore,
        Service,
    }
}
