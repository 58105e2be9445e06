namespace SelneRia.POS.Contracts
{
    /// <summary>
    /// The item event invoke item price checker dialog handler.
    /// </summary>
    public delegate void ItemEventInvokeItemPriceCheckerDialogHandler();
}
