using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke item matrix dialog handler.
    /// </summary>
    /// <param name="matrixItemClass">
    ///     The matrix item class.
    /// </param>
    public delegate void ItemEventInvokeItemMatrixDialogHandler(IItemClass matrixItemClass);
}
