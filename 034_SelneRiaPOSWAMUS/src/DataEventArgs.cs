namespace SelneRia.POS.WAM.US
{
    /// <summary>
    /// Holds the Data Event Args
    /// </summary>
    internal class DataEventArgs
    {
    }
}
