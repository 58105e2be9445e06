using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    /// The item event invoke out of stock dialog handler.
    /// </summary>
    /// <returns>
    /// The System.Boolean value.
    /// </returns>
    public delegate bool ItemEventInvokeOutOfStockDialogHandler(
        IItem item, 
        double requestedQuantity = 1, 
        decimal? price = null, 
        PriceSource priceSource = PriceSource.None, 
        bool isIgnoreRollUp = true, 
        bool _isIncreaseItemQuantity = false, ITransactionItem currentTransactionItem = null);
}
