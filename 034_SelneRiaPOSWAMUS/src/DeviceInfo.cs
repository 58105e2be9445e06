namespace SelneRia.POS.WAM.US
{
    /// <summary>
    /// Holds the Device Info class
    /// </summary>
    internal class DeviceInfo
    {
    }
}
