/*
 * Names the barcode format codes, numbered implicitly from 0 in declaration order, so Code128A is
 * 6 and PostNet is 15. Inserting or reordering members would change every stored code that
 * follows.
 */
namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The Item.BarcodeFormat codes, None = 0.
    /// </summary>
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
