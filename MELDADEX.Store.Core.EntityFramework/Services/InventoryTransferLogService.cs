/*
 * Writes stock movements to the transfer log with Dapper. It opens a fresh SqlConnection for each
 * call and disposes it before returning.
 */
using Dapper;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Data.SqlClient;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads and writes dbo.InventoryTransferLog, the stock movements.
    /// </summary>
    public class InventoryTransferLogService : BaseService
    {
        public InventoryTransferLogService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Inserts the movement; returns its new ID.
        /// </summary>
        public int Create(InventoryTransferLogModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                // The insert and SCOPE_IDENTITY run as one batch in the same scope, so the
                // returned number is this insert's identity, not one made by a trigger or another
                // session. Dapper binds each @name to the model property of that name. Id is left
                // out because the table assigns it.
                return connection.ExecuteScalar<int>(
                    "insert into dbo.InventoryTransferLog (ItemID, StoreID, CashierID, ReasonCodeID, ReferenceID, ReferenceEntryID, Quantity, ComputedQuantity, DateTransferred, Type, Cost, SyncGuid) " +
                    "values (@ItemId, @StoreId, @CashierId, @ReasonCodeId, @ReferenceId, @ReferenceEntryId, @Quantity, @ComputedQuantity, @DateTransferred, @Type, @Cost, @SyncGuid); select cast(SCOPE_IDENTITY() as int)",
                    model);
            }
        }
    }
}
