/*
 * Treats None, both item discount types and the three sale discount types as applying to the whole
 * transaction; every other redemption type returns false.
 */
namespace SelneRia.Loyalty.Common.Models.Enums
{
    public static class RedemptionTypeHelper
    {
        public static bool IsAppliedForWholeTransaction(this RedemptionType type)
        {
            switch (type)
            {
                case RedemptionType.None:
                case RedemptionType.ItemDiscountAmount:
                case RedemptionType.ItemDiscountPercent:
                case RedemptionType.SaleDiscountAmount:
                case RedemptionType.SaleDiscountPercent:
                case RedemptionType.SaleDiscountPercentByLine:
                    return true;
            }
            return false;
        }
    }
}
