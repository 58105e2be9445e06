namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The batch event invoke open amount handler.
    /// </summary>
    public delegate void BatchEventInvokeOpenAmountHandler();
}
