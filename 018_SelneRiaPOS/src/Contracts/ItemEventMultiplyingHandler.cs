namespace SelneRia.POS.Contracts
{
    using System.ComponentModel;

    /// <summary>
    ///     The item event multiplying handler.
    /// </summary>
    /// <param name="e">
    ///     The e.
    /// </param>
    public delegate void ItemEventMultiplyingHandler(CancelEventArgs e);
}
