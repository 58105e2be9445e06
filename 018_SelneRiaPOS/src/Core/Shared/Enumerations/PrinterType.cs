/*
 * OPOS 0, Windows 1 with three aliases, and HTML 2.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum PrinterType
    {
        OPOS,
        Windows,
        Opos = OPOS,
        Client = Windows,
        OS = Windows,
        HTML,
    }
}
