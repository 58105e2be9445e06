namespace SelneRia.POS.WAM.US
{
    /// <summary>
    /// Holds the Device Collection.
    /// </summary>
    internal class DeviceCollection
    {
    }
}
