namespace MELDADEX.Store.Core.EntityFramework.Common
{
    /// <summary>
    /// The operations that the store data layer writes to the audit log.
    /// </summary>
    public enum AuditLogOperationExtended
    {
        Update_Stock
    }
}
