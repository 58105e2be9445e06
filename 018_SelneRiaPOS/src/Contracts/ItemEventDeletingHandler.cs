namespace SelneRia.POS.Contracts
{
    using System.ComponentModel;

    /// <summary>
    ///     The item event deleting handler.
    /// </summary>
    /// <param name="sender">
    ///     The sender.
    /// </param>
    /// <param name="e">
    ///     The e.
    /// </param>
    public delegate void ItemEventDeletingHandler(object sender, CancelEventArgs e);
}
