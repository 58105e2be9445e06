/*
 * Result of checking a database connection: success or one of two errors.
 */
namespace CYVANO.MultiLicensingManager.Models
{
    public enum MeldadexConnectionStatus
    {
        Success,
        ErrorEmptyDatabase,
        ErrorInvalidConnection
    };
}
