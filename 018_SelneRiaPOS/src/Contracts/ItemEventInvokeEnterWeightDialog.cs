using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    ///     The item event invoke enter weight dialog.
    /// </summary>
    /// <returns>
    ///     A value indicating whether the weight was entered.
    /// </returns>
    public delegate bool ItemEventInvokeEnterWeightDialog(ITransactionItem item, string unit);
}
