/*
 * Handler given an item, a decimal price, a double quantity and a sender, plus CancelEventArgs
 * whose Cancel flag a subscriber can set.
 */
namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using System.ComponentModel;

    public delegate void DiscountEventCheckManuallyDiscountHandler(ITransactionItem transactionItem, decimal discountingPrice, double quantity, object sender, CancelEventArgs cancelEventArgs);
}
