using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using System;

    /// <summary>
    ///     The item event description override handler.
    /// </summary>
    /// <param name="item">
    ///     The item.
    /// </param>
    /// <param name="newDescription">
    ///     The new description.
    /// </param>
    /// <param name="e">
    ///     The e.
    /// </param>
    public delegate void ItemEventDescriptionOverrideHandler(ITransactionItem item, string newDescription, EventArgs e);
}
