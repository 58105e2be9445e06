using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    ///     The discount event invoke lookup discount dialog handler.
    /// </summary>
    /// <param name="currentItemDiscount">
    ///     The current item discount.
    /// </param>
    /// <param name="item">
    ///     The item.
    /// </param>
    public delegate void DiscountEventInvokeDiscountItemDialogHandler(
        DiscountItemMethod currentItemDiscount, 
        ITransactionItem item);
}
