/*
 * Int-backed enum with two values, 0 and 1, for the account due-date type.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums
{
    public enum AccountDateDueType:int
    {
        AccountReceivableDatePlusGracePeriod = 0, CloseOfBillingCyclePlusGracePeriod = 1
    }
}
