namespace SelneRia.POS.Contracts
{
    /// <summary>
    /// The item event on selected item class handler.
    /// </summary>
    /// <param name="numberOfColumns">
    /// The number of columns.
    /// </param>
    /// <param name="numberOfRow">
    /// The number of row.
    /// </param>
    public delegate void ItemEventOnSelectedItemClassHandler(int numberOfColumns, int numberOfRow);
}
