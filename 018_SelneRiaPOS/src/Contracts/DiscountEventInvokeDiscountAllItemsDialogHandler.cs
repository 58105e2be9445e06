namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    ///     The discount event invoke discount all items dialog handler.
    /// </summary>
    /// <param name="allItemsDiscount">
    ///     The all items discount.
    /// </param>
    public delegate void DiscountEventInvokeDiscountAllItemsDialogHandler(DiscountAllItemsMethod allItemsDiscount);
}
