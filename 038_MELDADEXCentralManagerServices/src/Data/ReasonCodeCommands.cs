/*
 * Writes ReasonCode rows inside a transaction context supplied by the caller, and passes each
 * insert and update to the distributed data operation manager for synchronization. An insert reads
 * back the new identity before that hand-off, so the entity is passed on with its database ID. An
 * update first loads the stored row and asks the partial update manager which fields differ, then
 * writes only those columns. A delete only removes the row and makes no synchronization call.
 * Every statement runs on context.Connection and context.Transaction, so the caller opens, commits
 * or rolls back.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ReasonCodeCommands : IReasonCodeCommands
    {
        private readonly IPartialUpdateManager _partialUpdate;
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;

        const string sqlSelectReasonCodeById = "Select * from ReasonCode where ID=@ID";
        /// <summary>
        /// {UPDATED_FIELDS} is a text placeholder that is replaced with the SET list built from the
        /// changed fields before execution.
        /// </summary>
        const string sqlUpdateReasonCode = "UPDATE ReasonCode SET {UPDATED_FIELDS} WHERE ID = @ID";

        public ReasonCodeCommands(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries, IPartialUpdateManager partialUpate)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _partialUpdate = partialUpate;
        }

        #region SQL

        /// <summary>
        /// SCOPE_IDENTITY returns the identity created by this INSERT in the same scope, and the
        /// trailing SELECT lets the insert be run as a query that yields that ID.
        /// </summary>
        const string SqlInsertReasonCode = @"
            INSERT INTO ReasonCode (Code, Description, Type, StartDate, EndDate, SyncGuid) VALUES (@Code, @Description, @Type, @StartDate, @EndDate, @SyncGuid)
            SELECT SCOPE_IDENTITY()";
        const string SqlDeleteReasonCode = "DELETE FROM ReasonCode WHERE (ID = @ID)";

        #endregion SQL

        async Task<ReasonCodeModel> IReasonCodeCommands.InsertReasonCodeAsync(IMeldadexTransactionContext context, ReasonCodeModel reasonCode)
        {
            var ids = await context.Connection.QueryAsync<int>(SqlInsertReasonCode, reasonCode, transaction: context.Transaction);            
            // If the batch yields no row, FirstOrDefault gives 0 and the entity is synchronized
            // with ID 0.
            reasonCode.ID = ids.FirstOrDefault();
            await _jobs.InsertSynchronizableEntityAsyncV2(context, reasonCode);
            return reasonCode;
          
        }

        async Task IReasonCodeCommands.UpdateReasonCodeAsync(IMeldadexTransactionContext context, ReasonCodeModel reasonCode)
        {
            var existing = await context.Connection.QueryFirstOrDefaultAsync<ReasonCodeModel>(
                sqlSelectReasonCodeById,
                new { ID = reasonCode.ID },
                transaction: context.Transaction);
            
            // An unknown ID is ignored silently: nothing is written and no synchronization job is
            // created.
            if (existing == null)
                return;

            // The result lists only the fields whose values differ between the stored row and the
            // incoming model, and it also drives the SET list and the synchronization call below.
            var varFields = _partialUpdate.GetGettersOfTheChangedFields(existing, reasonCode);

            // With no changed fields, no UPDATE is sent, because the generated SET list would be
            // empty.
            if (varFields.Count > 0)
            {
                var sql = sqlUpdateReasonCode.Replace("{UPDATED_FIELDS}",                    
                    varFields.GenerateUpdateSql());

                await context.Connection.ExecuteAsync(
                    sql,
                    reasonCode,
                    transaction: context.Transaction);
            }           
            // This runs even when nothing changed, and it passes the changed-field list so the
            // manager knows which fields were updated.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, reasonCode, Destination.None, null, -1, varFields);
        }

        /// <summary>
        /// Only the row is deleted, and the manager in _jobs is not told about it.
        /// </summary>
        Task IReasonCodeCommands.DeleteReasonCodeAsync(IMeldadexTransactionContext context, int reasonCodeId)
            => context.Connection.ExecuteAsync(SqlDeleteReasonCode, new { ID = reasonCodeId }, transaction: context.Transaction);
    }
}
