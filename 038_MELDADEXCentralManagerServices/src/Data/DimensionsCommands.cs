/*
 * Writes dimensions and their attributes on a connection and transaction supplied by the caller,
 * then records each write through the distributed data operation manager so it can be
 * synchronized. Inserts read back the new identity and store it on the model before the sync
 * record is made. Updates load the current row, ask the partial-update manager which fields
 * differ, write only those columns, and pass the same changed getters on to the sync call.
 * Attribute writes also look up the parent dimension's SyncGuid and pass it as a foreign key under
 * "DimensionID". The caller owns commit and rollback.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class DimensionsCommands : IDimensionsCommands
    {
        private readonly IPartialUpdateManager _partialUpdate;
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// SELECT SCOPE_IDENTITY() returns the identity created by this INSERT. Dapper binds
        /// DimensionName, Description and SyncGuid from the model's properties, so SyncGuid must
        /// already be set.
        /// </summary>
        private const string SqlInsertDimesions = @"
            INSERT INTO Dimension (DimensionName, Description, SyncGuid) VALUES (@DimensionName, @Description, @SyncGuid)
            SELECT SCOPE_IDENTITY()";

        private const string SqlInsertDimesionsAttributes = @"
            INSERT INTO DimensionAttribute (Attribute, Code, DisplayOrder, DimensionId, SyncGuid) VALUES (@Attribute,@Code,@DisplayOrder,@DimensionID, @SyncGuid)
SELECT SCOPE_IDENTITY()";

        private const string sqlSelectDimensionById = "Select * from Dimension where ID=@ID";
        private const string sqlSelectDimensionAttributeById = "Select * from DimensionAttribute where ID=@ID";
        private const string sqlUpdateDimension = "UPDATE Dimension SET {UPDATED_FIELDS} WHERE ID = @ID";
        private const string sqlUpdateDimensionAttributes = "UPDATE DimensionAttribute SET {UPDATED_FIELDS} WHERE ID = @ID";

        public DimensionsCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate, IMiscellaneousQueries miscQueries)
        {
            _jobs = jobs;
            _partialUpdate = partialUpate;
            _miscQueries = miscQueries;
        }

        async Task<DimensionModel> IDimensionsCommands.InsertDimensionAsync(IMeldadexTransactionContext context, DimensionModel dimension)
        {
            var insIds = await context.Connection.QueryAsync<int>(SqlInsertDimesions, dimension, context.Transaction);
            // FirstOrDefault gives 0 if no identity row came back. The ID is set before the sync
            // call so the sync record carries the new key.
            dimension.ID = insIds.FirstOrDefault();
            await _jobs.InsertSynchronizableEntityAsyncV2(context, dimension);
            return dimension;
        }

        async Task<DimensionAttributeModel> IDimensionsCommands.InsertDimensionAttributeAsync(IMeldadexTransactionContext context, DimensionAttributeModel dimAtt)
        {
            var insIds = await context.Connection.QueryAsync<int>(SqlInsertDimesionsAttributes, dimAtt, context.Transaction);
            dimAtt.ID = insIds.FirstOrDefault();
            // The sync record refers to the parent dimension by its SyncGuid, not by its local
            // integer ID.
            var fkeys = await GetForeignKeysAsync(context, dimAtt.DimensionID);
            await _jobs.InsertSynchronizableEntityAsyncV2(context, dimAtt, Destination.None, fkeys);
            return dimAtt;
        }

        async Task IDimensionsCommands.UpdateDimensionAsync(IMeldadexTransactionContext context, DimensionModel dimension)
        {
            var oldDim = await context.Connection.QueryFirstOrDefaultAsync<DimensionModel>(sqlSelectDimensionById, new { ID = dimension.ID }, context.Transaction);
            // If the row no longer exists, nothing is written and no sync record is made.
            if (oldDim == null) return;
            // The old row from the database is compared field by field with the incoming model;
            // only properties that differ are returned.
            var changed = _partialUpdate.GetGettersOfTheChangedFields(oldDim, dimension);
            // The UPDATE is skipped when nothing changed, but the sync call below still runs with
            // the empty change set.
            if (changed.Count > 0)
                await context.Connection.ExecuteAsync(sqlUpdateDimension.Replace("{UPDATED_FIELDS}", changed.GenerateUpdateSql()), dimension, context.Transaction);
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, dimension, gettersOfChanged: changed);
        }

        async Task IDimensionsCommands.UpdateDimensionAttributesAsync(IMeldadexTransactionContext context, DimensionAttributeModel dimAttribute)
        {
            var oldDim = await context.Connection.QueryFirstOrDefaultAsync<DimensionAttributeModel>(sqlSelectDimensionAttributeById, new { ID = dimAttribute.ID }, context.Transaction);
            if (oldDim == null) return;
            var changed = _partialUpdate.GetGettersOfTheChangedFields(oldDim, dimAttribute);
            if (changed.Count > 0)
                await context.Connection.ExecuteAsync(sqlUpdateDimensionAttributes.Replace("{UPDATED_FIELDS}", changed.GenerateUpdateSql()), dimAttribute, context.Transaction);
            // The parent key comes from the incoming model's DimensionID, read after the update
            // has run.
            var fkeys = await GetForeignKeysAsync(context, dimAttribute.DimensionID);
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, dimAttribute, Destination.None, fkeys, gettersOfChanged: changed);
        }

        /// <summary>
        /// Resolves the SyncGuid of a Dimension row inside the same transaction, so a dimension
        /// inserted earlier in that transaction can be found.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, int DimID)
        {
            var DimSyncGuid = await _miscQueries.GetSyncGuidAsync(context, "Dimension", DimID);
            // The case-insensitive comparer lets a lookup of "dimensionid" or "DimensionId" find
            // this entry.
            return new Dictionary<string, System.Guid>(StringComparer.InvariantCultureIgnoreCase) { { "DimensionID", DimSyncGuid } };
        }
    }
}
