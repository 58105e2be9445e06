namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke dep cat lookup dialog handler.
    /// </summary>
    /// <param name="depCat">
    ///     The dep cat.
    /// </param>
    public delegate void ItemEventInvokeDepCatLookupDialogHandler(string depCat);
}
