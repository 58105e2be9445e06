/*
 * License modes; after TRAIL (4) the values count upward from Normal as 5 to POSConnector as 15,
 * and Registered is an alias of LicenseModeRegistered, 1.
 */
namespace MELDADEX.ProdLicense.Rules
{
    public enum EnumLicenseMode 
    {
        LicenseModeEvaluation = 0,
        LicenseModeRegistered = 1,
        LicenseModeUnregistered = 2,
        LicenseModeExpired = 3,
        TRAIL = 4,
        Normal,
        Trial,
        TerminalMode,
        OK,
        Modified,
        NotFound,
        InActiveState,
        ActiveState,
        Null,
        InActive,
        POSConnector,
        Registered = LicenseModeRegistered,
    }
}
