namespace SelneRia.POS.WAM.US
{
    /// <summary>
    /// Holds the POS explorer.
    /// </summary>
    internal class PosExplorer
    {
    }
}
