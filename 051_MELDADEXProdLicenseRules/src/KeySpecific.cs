/*
 * Key binding modes; the values after MachineSpecific count on from 2 to 5.
 */
namespace MELDADEX.ProdLicense.Rules
{
    public enum KeySpecific
    {
        DatabaseSpecific = 0,
        MachineSpecific = 1,
        Use,
        HostName,
        Version,
        SetOfNumbers,
    }
}
