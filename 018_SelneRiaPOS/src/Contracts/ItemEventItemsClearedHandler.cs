namespace SelneRia.POS.Contracts
{
    using System;

    /// <summary>
    ///     The item event items cleared handler.
    /// </summary>
    /// <param name="e">
    ///     The e.
    /// </param>
    public delegate void ItemEventItemsClearedHandler(EventArgs e);
}
