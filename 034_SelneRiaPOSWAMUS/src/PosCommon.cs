namespace SelneRia.POS.WAM.US
{
    /// <summary>
    /// Holds the common POS device.
    /// </summary>
    internal class PosCommon
    {
    }
}
