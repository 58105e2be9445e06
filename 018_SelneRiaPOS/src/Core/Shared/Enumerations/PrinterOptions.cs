/*
 * PrintAfterAsking and PrintForNonEmptySaleReturn are 3, the bitwise OR of 1 and 2, so
 * HasFlag(PrintReceipt) holds for both.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    [System.Flags]
    public enum PrinterOptions
    {
        DoNotPrintReceipt = 1,
        PrintReceipt,
        PrintAfterAsking,
        None = 0,
        EARPrint = 1,
        EARAsk = 2,
        PrintForNonEmptySaleReturn,
        OFF = DoNotPrintReceipt
    }
}
