using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event entered weight handler.
    /// </summary>
    /// <param name="item">
    ///     The item.
    /// </param>
    /// <param name="weight">
    ///     The weight.
    /// </param>
    public delegate void ItemEventEnteredWeightHandler(ITransactionItem item, double weight);
}
