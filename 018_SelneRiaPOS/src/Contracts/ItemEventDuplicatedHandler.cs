using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event duplicated handler.
    /// </summary>
    /// <param name="item">
    ///     The item.
    /// </param>
    public delegate void ItemEventDuplicatedHandler(ITransactionItem item);
}
