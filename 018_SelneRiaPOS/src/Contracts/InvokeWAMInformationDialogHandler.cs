namespace SelneRia.POS.Contracts
{
    using System;

    /// <summary>
    /// The invoke wam information dialog handler.
    /// </summary>
    /// <param name="e">
    /// The EventArgs
    /// </param>
    public delegate void InvokeWAMInformationDialogHandler(EventArgs e);
}
