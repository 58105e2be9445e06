using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using System.ComponentModel;

    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    ///     The discount event before handler.
    /// </summary>
    /// <param name="transactionItem">
    ///     The transaction item.
    /// </param>
    /// <param name="discountMethod">
    ///     The discount method.
    /// </param>
    /// <param name="sender">
    ///     The sender.
    /// </param>
    /// <param name="cancelEventArgs">
    ///     The cancel event args.
    /// </param>
    public delegate void DiscountEventBeforeHandler(
        ITransactionItem transactionItem, 
        DiscountMethodEnum discountMethod, 
        object sender, 
        CancelEventArgs cancelEventArgs);
}
