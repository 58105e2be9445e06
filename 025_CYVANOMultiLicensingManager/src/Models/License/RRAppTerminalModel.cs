/*
 * Four internal properties, hidden from other assemblies and default Json.NET serialization.
 */
namespace CYVANO.MultiLicensingManager.Models.License
{
    public class RRAppTerminalModel
    {
        internal int AppId { get; set; }
        internal int RegisterId { get; set; }
        internal string Description { get; set; }
        internal int Number { get; set; }
    }
}
