/*
 * Signature for a handler that receives a TransactionDiscountType value and returns nothing.
 */
namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Enumerations;

    public delegate void DiscountEventAppliedTransactionDiscount(TransactionDiscountType transactionDiscountType);
}
