using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The invoke select tare dialog handler.
    /// </summary>
    public delegate void InvokeSelectTareDialogHandler(ITransactionItem transactionItem);
}
