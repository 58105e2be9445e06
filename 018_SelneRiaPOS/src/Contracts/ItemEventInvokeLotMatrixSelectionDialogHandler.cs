using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke lot matrix selection dialog handler.
    /// </summary>
    /// <param name="itemClass">
    ///     The item class.
    /// </param>
    public delegate void ItemEventInvokeLotMatrixSelectionDialogHandler(IItemClass itemClass);
}
