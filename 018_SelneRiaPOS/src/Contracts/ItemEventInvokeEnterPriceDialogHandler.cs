using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    /// The item event invoke enter price dialog handler.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>
    /// A value indicating whether the price was entered.
    /// </returns>
    public delegate bool ItemEventInvokeEnterPriceDialogHandler(ITransactionItem item);
}
