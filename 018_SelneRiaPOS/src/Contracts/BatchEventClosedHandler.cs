namespace SelneRia.POS.Contracts
{
    using System;

    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    ///     The batch event closed handler.
    /// </summary>
    /// <param name="batch">
    ///     Batch
    /// </param>
    /// <param name="e">
    ///     EventArgs
    /// </param>
    public delegate void BatchEventClosedHandler(IBatch batch, EventArgs e);
}
