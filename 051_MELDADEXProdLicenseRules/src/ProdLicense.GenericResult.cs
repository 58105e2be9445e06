/*
 * Pass and Fail alias Success and Error (0 and 1), so activation_success is 2 and True is 3.
 */
using System.Management;

namespace MELDADEX.ProdLicense.Rules
{
    public enum StatusCode
    {
        Success, Error,
        Pass = Success,
        Fail = Error,
        activation_success,
        True,
    }
}
