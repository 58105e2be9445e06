using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using System;

    /// <summary>
    ///     The item event changed handler.
    /// </summary>
    /// <param name="item">
    ///     The item.
    /// </param>
    /// <param name="e">
    ///     The e.
    /// </param>
    public delegate void ItemEventChangedHandler(ITransactionItem item, EventArgs e);
}
