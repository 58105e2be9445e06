namespace SelneRia.POS.Contracts
{
    using System;

    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    ///     The batch event open amount entered handler.
    /// </summary>
    /// <param name="batch">
    ///     Batch
    /// </param>
    /// <param name="e">
    ///     EventArgs
    /// </param>
    public delegate void BatchEventOpenAmountEnteredHandler(IBatch batch, EventArgs e);
}
