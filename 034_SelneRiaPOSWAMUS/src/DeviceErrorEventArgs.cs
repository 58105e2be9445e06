namespace SelneRia.POS.WAM.US
{
    /// <summary>
    /// Holds the Device Error Event Args class
    /// </summary>
    internal class DeviceErrorEventArgs
    {
    }
}
