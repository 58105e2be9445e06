using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke enter open tare handler.
    /// </summary>
    public delegate double? ItemEventInvokeEnterOpenTareHandler(ITransactionItem item);
}
