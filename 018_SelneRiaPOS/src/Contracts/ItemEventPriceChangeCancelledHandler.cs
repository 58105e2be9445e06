using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    ///     The item event price change cancelled handler.
    /// </summary>
    /// <param name="changedItem">
    ///     Changed transaction item
    /// </param>
    /// <param name="oldItemPrice">
    ///     The old item price
    /// </param>
    /// <param name="newItemPrice">
    ///     The new item price
    /// </param>
    /// <param name="oldItemPriceSource">
    ///     The old item price source
    /// </param>
    /// <param name="newItemPriceSource">
    ///     The new item price source
    /// </param>
    public delegate void ItemEventPriceChangeCancelledHandler(
        ITransactionItem changedItem, 
        decimal oldItemPrice, 
        decimal newItemPrice, 
        PriceSource oldItemPriceSource, 
        PriceSource newItemPriceSource);
}
