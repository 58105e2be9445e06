namespace SelneRia.POS.Contracts
{
    /// <summary>
    /// The item event invoke customer item sale history dialog handler.
    /// </summary>
    public delegate void ItemEventInvokeCustomerItemSaleHistoryDialogHandler();
}
