/*
 * Printer kind: OPOS is 0 and Windows is 1.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum PrinterType
    {
        OPOS,
        Windows
    }
}
