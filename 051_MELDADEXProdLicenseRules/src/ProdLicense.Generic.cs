/*
 * Lists the five request actions as fixed integer codes zero through four.
 */
using System.Management;

namespace MELDADEX.ProdLicense.Rules
{
    public enum RequestActions
    {
        ValidateToken = 0,
        GenerateKey = 1,
        MachineKey = 2,
        CheckForAutoRenew = 3,
        PerformAutoRenew = 4
    }

}
