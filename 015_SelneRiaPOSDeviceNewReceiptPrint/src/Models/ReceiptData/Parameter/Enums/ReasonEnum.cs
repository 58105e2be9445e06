/*
 * Int-backed reason codes 0 through 8, with 0 meaning none; the values are set explicitly, so
 * inserting a member does not shift the existing numbers.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums
{
    public enum ReasonEnum : int
    {
        reasoncodeNone = 0,
        reasoncodeReturnToMain = 1,
        reasoncodeReturnToOffline = 2,
        reasoncodeInventoryMainManualAdjust = 3,
        reasoncodeInventoryTransferMainToOffLineManual = 4,
        reasoncodeCustomerDiscount = 5,
        reasoncodeNoSale = 6,
        reasoncodeTaxChange = 7,
        reasoncodeAccountAdjustment = 8
    }
}
