/*
 * Receipt printing choice; under Flags, PrintAfterAsking (3) equals the other two combined.
 */
using System;

namespace MELDADEX.Central.Models.Enums
{
    [Flags]
    public enum PrinterOptions
    {
        DoNotPrintReceipt = 1,
        PrintReceipt = 2,
        PrintAfterAsking = 3
    }
}
