/*
 * Gives a two-value status: Success is zero and Failuer is one.
 */
using System.Management;

namespace MELDADEX.ProdLicense.Rules
{
    public enum Status
    {
        Success = 0,
        Failuer =1
    }
}
