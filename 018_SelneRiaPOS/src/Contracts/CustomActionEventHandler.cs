namespace SelneRia.POS.Contracts
{
    using System;

    /// <summary>
    ///     The custom action event handler.
    /// </summary>
    /// <param name="parameter">
    ///     The parameter.
    /// </param>
    /// <param name="e">
    ///     The e.
    /// </param>
    public delegate void CustomActionEventHandler(object parameter, EventArgs e);
}
