/*
 * Exposes one settable connection string for legacy settings.
 */
namespace CYVANO.MultiLicensingManager.Legacy
{
    public interface IRHSettings    
    {
        string ConnectionString { get; set; }
    }
}
