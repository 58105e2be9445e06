namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke cat code lookup dialog handler.
    /// </summary>
    /// <param name="catCode">
    ///     The cat code.
    /// </param>
    public delegate void ItemEventInvokeCatCodeLookupDialogHandler(string catCode);
}
