using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The closing amounts event tender entry changed.
    /// </summary>
    /// <param name="tenderEntry">
    ///     The tender entry.
    /// </param>
    public delegate void ClosingAmountsEventTenderEntryChanged(ITenderEntry tenderEntry);
}
