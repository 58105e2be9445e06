/*
 * Receipt delivery choices; None is 3, not 0, so default(EReceiptPrintType) is EReceipt.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum EReceiptPrintType
    {
        EReceipt,
        EReceiptPrintReceipt,
        PrintReceipt,
        None,
        Print = PrintReceipt,
        PrintAndEmail = EReceiptPrintReceipt
    }
}
