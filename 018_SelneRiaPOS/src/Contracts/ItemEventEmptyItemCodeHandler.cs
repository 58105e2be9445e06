namespace SelneRia.POS.Contracts
{
    using System.ComponentModel;

    /// <summary>
    ///     The item event empty item code handler.
    /// </summary>
    /// <param name="sender">
    ///     The sender.
    /// </param>
    /// <param name="e">
    ///     The cancel event args.
    /// </param>
    public delegate void ItemEventEmptyItemCodeHandler(object sender, CancelEventArgs e);
}
