/*
 * Barcode symbologies numbered by position from None 0 to PostNet 15, so inserting a member
 * renumbers every later one.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum BarcodeFormat
    {
        None,
        TwoOfFive,
        InterleavedTwoOfFive,
        ThreeOfNine,
        CodabarRationalized,
        ThreeOfNineExtended,
        Code128A,
        Code128B,
        Code128C,
        UPCA,
        MSIPlessey,
        Code93,
        ExtendedCode93,
        EAN13,
        EAN8,
        PostNet
    }
}
