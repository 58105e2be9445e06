namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The back navigation event handler.
    /// </summary>
    /// <param name="dialogReturn">
    ///     The dialog return.
    /// </param>
    public delegate void BackNavigationEventHandler(bool dialogReturn);
}
