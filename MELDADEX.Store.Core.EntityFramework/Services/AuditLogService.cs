using Dapper;
using MELDADEX.Store.Core.EntityFramework.Common;
using System.Data.SqlClient;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Writes rows of dbo.AuditLog.
    /// </summary>
    public class AuditLogService : BaseService
    {
        public AuditLogService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Writes one audit-log row for the operation, stamped with the database's time.
        /// </summary>
        public void CreateAndSaveAuditLog(AuditLogOperationExtended operation, int userId, string additionalInfo, int? recordId)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Execute(
                    "insert into dbo.AuditLog (UserID, Operation, RecordID, AdditionalInfo, DBDateTime) values (@userId, @operation, @recordId, @additionalInfo, GETDATE())",
                    new { userId, operation = (int)operation, recordId, additionalInfo });
            }
        }
    }
}
