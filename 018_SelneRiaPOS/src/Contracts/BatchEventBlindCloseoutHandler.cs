namespace SelneRia.POS.Contracts
{
    #region

    using System;

    using SelneRia.POS.Core.Shared.Contracts.Models;

    #endregion

    /// <summary>
    ///     The batch event blind closeout handler.
    /// </summary>
    /// <param name="batch">
    ///     Batch
    /// </param>
    /// <param name="e">
    ///     EventArgs
    /// </param>
    public delegate void BatchEventBlindCloseoutHandler(IBatch batch, EventArgs e);
}
