/*
 * None 0, CashDiscount 1, PercentDiscount 2; Amount and Value alias 1, and Percentage and Percent
 * alias 2.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum CouponDiscountType
    {
        None,
        CashDiscount,
        PercentDiscount,
        Amount = CashDiscount,
        Percentage = PercentDiscount,
        Percent = PercentDiscount,
        Value = CashDiscount
    }
}
