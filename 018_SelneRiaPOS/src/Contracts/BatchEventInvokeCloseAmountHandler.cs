namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The batch event invoke close amount handler.
    /// </summary>
    public delegate void BatchEventInvokeCloseAmountHandler();
}
