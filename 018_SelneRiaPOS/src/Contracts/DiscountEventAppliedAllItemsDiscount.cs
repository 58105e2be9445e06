/*
 * Signature for a handler that receives a DiscountAllItemsMethod value and returns nothing.
 */
namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Enumerations;

    public delegate void DiscountEventAppliedAllItemsDiscount(DiscountAllItemsMethod discountAllItemsMethod);
}
