/*
 * Signature for a handler given a transaction item and the DiscountItemMethod value that goes with
 * it.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Enumerations;

    public delegate void DiscountEventAppliedItemDiscountHandler(
        ITransactionItem item, 
        DiscountItemMethod discountItemMethod);
}
