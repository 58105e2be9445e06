namespace SelneRia.POS.WAM.US
{
    /// <summary>
    /// Holds the Status Update Event Args class.
    /// </summary>
    internal class StatusUpdateEventArgs
    {
    }
}
