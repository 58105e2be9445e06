namespace SelneRia.POS.Contracts
{
    using System;

    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    ///     The batch event opened handler.
    /// </summary>
    /// <param name="batch">
    ///     Batch
    /// </param>
    /// <param name="e">
    ///     EventArgs
    /// </param>
    public delegate void BatchEventOpenedHandler(IBatch batch, EventArgs e);
}
