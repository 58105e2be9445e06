namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The device event open cash drawer handler.
    /// </summary>
    public delegate bool DeviceEventOpenCashDrawerHandler();
}
