namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The device event open cash drawer by cashier config handler.
    /// </summary>
    public delegate bool DeviceEventOpenCashDrawerByCashierConfigHandler();
}
