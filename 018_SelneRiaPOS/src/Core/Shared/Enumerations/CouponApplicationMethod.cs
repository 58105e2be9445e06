/*
 * Coupon methods 0 to 4; ApplyMethod and OffsetMethod alias 1 and 2, and Automatic is Barcode + 1
 * = 5.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum CouponApplicationMethod
    {
        None,
        Discount,
        Offset,
        Manual,
        Barcode,
        ApplyMethod = Discount,
        OffsetMethod = Offset,
        Automatic = Barcode + 1
    }
}
