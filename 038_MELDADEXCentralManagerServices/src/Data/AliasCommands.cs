/*
 * Writes Alias rows on the caller's connection and transaction, so each SQL change and its sync
 * job commit or roll back together. Inserts and updates queue a sync job only when isSync is set,
 * while deletes always queue one. Inserts and updates pass the owning item's SyncGuid as the
 * ItemID foreign key. Updates first compare the stored row with the incoming model, and they reuse
 * that comparison both to decide whether to write and to describe the change to the job.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System;
    using System.Threading.Tasks;
    using Dapper;
    using System.Collections.Generic;
    using System.Linq;
    using Interfaces;
    using Interfaces.Data;
    using Models.Item;
    using Extensions;
    using MELDADEX.Communication.Core.Models;

    public sealed class AliasCommands : IAliasCommands
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IPartialUpdateManager _partialUpdate;
        private const string SqlInsertAlias =
            @"
INSERT INTO Alias (ItemID,Alias,SyncGuid) VALUES (@ItemID,@Alias,@SyncGuid);
SELECT CAST(SCOPE_IDENTITY() AS int)";

        /// <summary>
        /// Only the Alias text is written; an update never changes ItemID or SyncGuid, even if the
        /// incoming model carries different values.
        /// </summary>
        private const string SqlUpdateAlias = "UPDATE Alias SET Alias = @Alias WHERE ID=@ID";
        private const string SqlDeleteAlias = "DELETE FROM Alias WHERE ID=@ID";
        
        public AliasCommands(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries, IPartialUpdateManager partialUpdate)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _partialUpdate = partialUpdate;
        }

        async Task<AliasModel> IAliasCommands.InsertAliasAsync(IMeldadexTransactionContext context, AliasModel alias, bool isSync)
        {
            // The batch inserts the row and then selects the identity that insert generated. That single value
            // becomes alias.ID before the sync job is queued, so the job carries the new key. If
            // no value comes back, ID is left at 0.
            var result = await context.Connection.QueryAsync<int>(SqlInsertAlias, alias, context.Transaction);

            alias.ID = result.FirstOrDefault();

            if (isSync)
            {
                var forKeys = await GetForeignKeysAsync(context, alias.ItemID);

                // The foreign key map built below pairs the name ItemID with the item's SyncGuid,
                // and Destination.None is passed as the job's destination.
                await _jobs.InsertSynchronizableEntityAsyncV2(context, alias, Destination.None, forKeys);
            }

            return alias;
        }

        async Task IAliasCommands.UpdateAliasAsync(IMeldadexTransactionContext context, AliasModel alias, bool isSync)
        {
            const string sql = "SELECT * FROM ALIAS WHERE ID=@ID";
            var currentAlias = await context.Connection.QueryFirstOrDefaultAsync<AliasModel>(
                sql,
                new
                {
                    ID = alias.ID
                },
                context.Transaction);

            // If the row has vanished, nothing is written and no sync job is queued, even when
            // isSync is true.
            if (currentAlias == null) { return; }

            // The UPDATE runs only when GetUserUpdatedProperties finds at least one changed
            // property in the diff, so an unchanged model causes no write.
            var changeFields = _partialUpdate.GetGettersOfTheChangedFields(currentAlias, alias);
            if (changeFields.GetUserUpdatedProperties(alias).Count > 0)
            {
                await context.Connection.ExecuteAsync(SqlUpdateAlias, alias, context.Transaction);
            }

            // The job is queued whenever isSync is true, even if no UPDATE ran above. The same
            // changed-field getters go along with it.
            if (isSync)
            {
                var forKeys = await GetForeignKeysAsync(context, alias.ItemID);
                await _jobs.UpdateSynchronizableEntityAsyncV2(context, alias, Destination.None, forKeys, gettersOfChanged: changeFields);
            }
        }

        async Task IAliasCommands.DeleteAliasAsync(IMeldadexTransactionContext context, AliasModel alias)
        {
            // Deleting takes no isSync flag, so the delete job below is queued every time, even
            // when no row matched the ID.
            await context.Connection.ExecuteAsync(SqlDeleteAlias, new
            {
                ID = alias.ID
            }, context.Transaction);

            await _jobs.DeleteSynchronizableEntityAsyncV2(context, alias, Destination.None);
        }

        /// <summary>
        /// Looks up the item's SyncGuid through the same context. The dictionary ignores case, so a
        /// lookup of "itemid" finds the same entry as "ItemID".
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, int itemID)
        {
            var itemSyncGuid = await _miscQueries.GetSyncGuidAsync(context, "Item", itemID);
            return new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase)
            {
                { "ItemID", itemSyncGuid } // item
            };
        }
    }
}
