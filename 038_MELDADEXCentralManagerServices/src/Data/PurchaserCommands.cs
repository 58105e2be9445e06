/*
 * Writes purchaser rows to POA_Purchaser with Dapper, using the connection and transaction the
 * caller supplies in the context, and reports inserts and updates to the distributed data
 * operation manager so they can be synchronized. Insert and update both stamp LastUpdated with the
 * local time and turn a null ExtCode into an empty string before running their SQL. Only after the
 * SQL has run is the sync call made. Delete runs its SQL alone, and the caller's transaction
 * decides whether any of these writes are committed.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class PurchaserCommands : IPurchaserCommands
    {
        private readonly IDistributedDataOperationManager _jobs;
        public PurchaserCommands(IDistributedDataOperationManager jobs)
        {
            _jobs = jobs;
        }

        /// <summary>
        /// The trailing SELECT returns SCOPE_IDENTITY(), which is read back as the
        /// new ID.
        /// </summary>
        private const string sqlInsertPurchaser = @"INSERT INTO POA_Purchaser (Code,ExtCode,Name,EmailAddress,LastUpdated,Inactive,Telephone,SyncGuid)
                    VALUES (@Code,@ExtCode,@Name,@EmailAddress,@LastUpdated,@Inactive,@Telephone,@SyncGuid)  
SELECT SCOPE_IDENTITY()";

        private const string sqlUpdatePurchaser = @"UPDATE POA_Purchaser SET Code = @Code,ExtCode = @ExtCode,Name = @Name,EmailAddress = @EmailAddress,Telephone = @Telephone,
			        LastUpdated = @LastUpdated,Inactive = @Inactive where (ID = @ID)";

        private const string SqlDeletePurchaser = @"Delete FROM POA_Purchaser WHERE (ID = @ID)";
        Task IPurchaserCommands.DeletePurchaserAsync(IMeldadexTransactionContext context, int PurchaserId)
        {
            // The task is returned rather than awaited, so the caller awaits the delete, and the
            // affected-row count is discarded; no sync call is made for deletes.
            return context.Connection.ExecuteAsync(SqlDeletePurchaser, new { ID = PurchaserId }, context.Transaction);
        }

        async Task IPurchaserCommands.UpdatePurchaserAsync(IMeldadexTransactionContext context, PurchaserModel Purchaser)
        {
            Purchaser.LastUpdated = DateTime.Now;
            // Replaces null so that the ExtCode parameter is sent as an empty string rather than
            // as a database NULL.
            if (Purchaser.ExtCode == null)
            {
                Purchaser.ExtCode = string.Empty;
            }
            // The row is written before the sync call, so the sync call works from the values just
            // stored in this transaction.
            await context.Connection.ExecuteAsync(sqlUpdatePurchaser, Purchaser, context.Transaction);
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, Purchaser, tableName: "POA_Purchaser");
        }

        async Task<PurchaserModel> IPurchaserCommands.InsertPurchaserAsync(IMeldadexTransactionContext context, PurchaserModel Purchaser)
        {
            Purchaser.LastUpdated = DateTime.Now;
            if (Purchaser.ExtCode == null)
            {
                Purchaser.ExtCode = string.Empty;
            }
            // SCOPE_IDENTITY() is evaluated in the same batch as the INSERT, so it returns this
            // row's identity, which Dapper converts to int.
            var ids = await context.Connection.QueryAsync<int>(sqlInsertPurchaser, Purchaser, context.Transaction);
            // If the batch returns no row, FirstOrDefault yields 0 and the model's ID becomes 0.
            Purchaser.ID = ids.FirstOrDefault();
            // The sync call comes after ID is set, so the synchronized entity carries the new
            // database ID.
            await _jobs.InsertSynchronizableEntityAsyncV2(context, Purchaser, tableName: "POA_Purchaser");
            return Purchaser;
        }
    }
}
