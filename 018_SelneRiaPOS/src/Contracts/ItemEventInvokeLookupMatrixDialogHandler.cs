namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke lookup matrix dialog handler.
    /// </summary>
    /// <param name="searchCriteria">
    ///     The search criteria.
    /// </param>
    public delegate void ItemEventInvokeLookupMatrixDialogHandler(string searchCriteria);
}
