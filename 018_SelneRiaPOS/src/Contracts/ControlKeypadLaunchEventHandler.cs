namespace SelneRia.POS.Contracts
{
    using System;

    /// <summary>
    ///     The control keypad launch event handler.
    /// </summary>
    /// <param name="e">
    ///     The e.
    /// </param>
    public delegate void ControlKeypadLaunchEventHandler(EventArgs e);
}
