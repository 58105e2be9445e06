/*
 * Signature for a handler that receives one transaction item and returns nothing.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate void DiscountEventItemDiscountAppliedHandler(ITransactionItem item);
}
