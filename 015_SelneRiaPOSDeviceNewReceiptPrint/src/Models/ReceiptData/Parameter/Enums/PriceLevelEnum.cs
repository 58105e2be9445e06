/*
 * Price levels as ints: 0 is the default, and 1 to 3 are levels A to C.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums
{
    public enum PriceLevelEnum : int
    {
        PricelevelDefault = 0,
        PriceLevelA = 1,
        PriceLevelB = 2,
        PriceLevelC = 3,
    }
}
