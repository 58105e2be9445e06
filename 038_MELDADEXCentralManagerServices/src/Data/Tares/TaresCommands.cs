namespace MELDADEX.Central.Manager.Services.Data.Tares
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Dapper;
    using Interfaces;
    using Interfaces.Data;
    using Interfaces.Data.Tares;
    using Interfaces.Extensions;
    using Models;
    using MELDADEX.Communication.Core.Models;

    /// <summary>
    /// Provide tares command methods.
    /// </summary>
    public sealed class TaresCommands : ITaresCommands
    {
        private readonly IPartialUpdateManager _partialUpdate;
        private readonly IDistributedDataOperationManager _jobs;
        private const string sqlSelectTaresById = "Select * from MELDADEX_WAM_TareConfig where ID=@ID";

        private const string sqlUpdateItemMessage = @"UPDATE MELDADEX_WAM_TareConfig SET {UPDATED_FIELDS} WHERE ID = @ID";

        /// <summary>
        /// The trailing SELECT returns the identity value that this INSERT created in the current
        /// scope, read back as a single int.
        /// </summary>
        private const string SqlInsertTares =
            @"
            INSERT INTO [dbo].[MELDADEX_WAM_TareConfig]
                ([Label], [Weight], [Percent], [SyncGuid])
            VALUES (@Label, @Weight, @Percent, @SyncGuid)
            SELECT CAST(SCOPE_IDENTITY() AS int)";


        private const string SqlDeleteTares = 
            @"DELETE FROM [MELDADEX_WAM_TareConfig] WHERE (ID = @ID)";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobs"></param>
        /// <param name="partialUpate"></param>
        public TaresCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate)
        {
            _jobs = jobs;
            _partialUpdate = partialUpate;
        }


        async Task<WaM_TareConfigModel> ITaresCommands.InsertTaresAsync(IMeldadexTransactionContext context, WaM_TareConfigModel taresModel)
        {
            var result = await context.Connection.QueryAsync<int>(SqlInsertTares, taresModel, context.Transaction);
            // FirstOrDefault gives 0 when no value comes back. The ID is assigned before the sync
            // entry is queued, so the queued model carries the new key.
            taresModel.ID = result.FirstOrDefault();
            await _jobs.InsertSynchronizableEntityAsyncV2(context, taresModel, Destination.None, null, -1, "MELDADEX_WAM_TareConfig");
            return taresModel;
        }

        /// <summary>
        /// Uses dapper and the partial update manager to update tares options
        /// </summary>
        /// <param name="context"></param>
        /// <param name="taresModel"></param>
        /// <returns></returns>
        async Task ITaresCommands.UpdateTaresAsync(IMeldadexTransactionContext context, WaM_TareConfigModel taresModel)
        {
            // The stored row is read inside the same transaction and serves as the baseline for
            // the change comparison.
            var originalTaresOptions = await context.Connection.QueryFirstOrDefaultAsync<WaM_TareConfigModel>(
                sqlSelectTaresById,
                new { ID = taresModel.ID },
                context.Transaction);

            // If no row has this ID, nothing is written and nothing is queued.
            if (originalTaresOptions == null) return;
            var changedTaresOptions = _partialUpdate.GetGettersOfTheChangedFields<WaM_TareConfigModel>(
                originalTaresOptions,
                taresModel);
            // With no changed fields the UPDATE is skipped, but the sync call below still runs
            // with the empty change set.
            if (changedTaresOptions.Count > 0)
            {
                var updateSql = changedTaresOptions.GenerateUpdateSql();
                //Percent is a keyword in SQL. Thus, to make sure that update to Percent succeeds,
                //We confine the keyword with '[]'
                if (updateSql.Contains("Percent"))
                {
                    updateSql = updateSql.Replace(@"Percent =", @"[Percent] =");
                }
                // Parameters bind from taresModel by name, so @ID in the WHERE clause comes from
                // taresModel.ID.
                await context.Connection.ExecuteAsync(
                    sqlUpdateItemMessage.Replace("{UPDATED_FIELDS}",
                        updateSql),
                        taresModel, context.Transaction);
            }
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, taresModel, Destination.None, null, -1, changedTaresOptions, "MELDADEX_WAM_TareConfig");
        }

        /// <summary>
        /// Uses Dapper to delete tares option, and queues its delete for the stores
        /// </summary>
        /// <param name="context"></param>
        /// <param name="taresID"></param>
        /// <returns></returns>
        async Task ITaresCommands.DeleteTaresAsync(IMeldadexTransactionContext context, int taresID)
        {
            // The stored row is read first, so the delete job carries its SyncGuid.
            var taresModel = await context.Connection.QueryFirstOrDefaultAsync<WaM_TareConfigModel>(sqlSelectTaresById, new { ID = taresID }, context.Transaction);
            // A missing ID affects zero rows, raises no error and queues nothing.
            await context.Connection.ExecuteAsync(
                SqlDeleteTares,
                new { ID = taresID},
                context.Transaction);
            if (taresModel != null)
                await _jobs.DeleteSynchronizableEntityAsyncV2(context, taresModel, Destination.None, null, -1, "MELDADEX_WAM_TareConfig");
        }

        
    }
}
