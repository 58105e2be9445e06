/*
 * Parameterless handler signature that returns nothing to its caller.
 */
namespace SelneRia.POS.Contracts
{
    public delegate void DiscountEventTransactionDiscountAppliedHandler();
}
