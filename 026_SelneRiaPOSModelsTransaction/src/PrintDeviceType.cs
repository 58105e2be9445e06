/*
 * Names two print device kinds with explicit values 1 and 2, so the default value 0 matches
 * neither.
 */
namespace SelneRia.POS.Models.Transaction
{
    public enum PrintDeviceType
    {
        NonThermalPrinter = 1,
        EmailPrinter = 2
    }
}
