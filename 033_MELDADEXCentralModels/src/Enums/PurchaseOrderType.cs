/*
 * Purchase order kinds 0 to 4; PO and Supplier alias Purchase, TO_In and Store alias TransferIn,
 * and Customer is 4.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum PurchaseOrderType
    {
        Purchase = 0,
        Return = 1,
        TransferIn = 2,
        TransferOut = 3,
        PO = Purchase,
        TO_In = TransferIn,
        TO_Out = TransferOut,
        Supplier = Purchase,
        Store = TransferIn,
        Customer = 4,
    }
}
