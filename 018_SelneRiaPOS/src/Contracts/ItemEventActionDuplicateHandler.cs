using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using System.ComponentModel;

    /// <summary>
    ///     The item event action duplicate handler.
    /// </summary>
    /// <param name="item">
    ///     The item.
    /// </param>
    /// <param name="e">
    ///     The cancel event args.
    /// </param>
    public delegate void ItemEventActionDuplicateHandler(ITransactionItem item, CancelEventArgs e);
}
