namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The batch event invoke select batch dialog handler.
    /// </summary>
    /// <param name="batchNumber">
    ///     The batch number.
    /// </param>
    public delegate void BatchEventInvokeSelectBatchDialogHandler(int batchNumber);
}
