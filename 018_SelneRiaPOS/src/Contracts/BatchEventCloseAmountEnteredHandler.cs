namespace SelneRia.POS.Contracts
{
    using System;

    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    ///     The batch event close amount entered handler.
    /// </summary>
    /// <param name="batch">
    ///     Batch
    /// </param>
    /// <param name="e">
    ///     EventArgs
    /// </param>
    public delegate void BatchEventCloseAmountEnteredHandler(IBatch batch, EventArgs e);
}
