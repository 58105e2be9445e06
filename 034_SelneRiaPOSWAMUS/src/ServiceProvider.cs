namespace SelneRia.POS.WAM.US
{
    /// <summary>
    /// Holds the Service provider class
    /// </summary>
    internal class ServiceProvider
    {
    }
}
