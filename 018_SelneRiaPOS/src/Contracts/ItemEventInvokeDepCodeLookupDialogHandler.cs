namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke dep code lookup dialog handler.
    /// </summary>
    /// <param name="depCode">
    ///     The dep code.
    /// </param>
    public delegate void ItemEventInvokeDepCodeLookupDialogHandler(string depCode);
}
