using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke lookup substitute dialog handler.
    /// </summary>
    /// <param name="item">
    ///     The item.
    /// </param>
    public delegate void ItemEventInvokeLookupSubstituteDialogHandler(IItem item);
}
