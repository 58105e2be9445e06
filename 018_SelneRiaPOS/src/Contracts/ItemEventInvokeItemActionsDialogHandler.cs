using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke item actions dialog handler.
    /// </summary>
    /// <param name="item">
    ///     The item.
    /// </param>
    public delegate void ItemEventInvokeItemActionsDialogHandler(ITransactionItem item);
}
