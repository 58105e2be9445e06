namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke lookup dialog handler.
    /// </summary>
    /// <param name="searchCriteria">
    ///     The search criteria.
    /// </param>
    public delegate void ItemEventInvokeLookupDialogHandler(string searchCriteria);
}
