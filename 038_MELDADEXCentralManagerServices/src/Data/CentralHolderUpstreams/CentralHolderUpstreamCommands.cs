/*
 * Queues a compressed job for one store by inserting a row into CentralHolderUpstream inside the
 * caller's transaction. The class holds no connection of its own, so the caller must supply an
 * open connection and transaction through the context.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;

using System;
using System.Threading.Tasks;


namespace MELDADEX.Central.Manager.Services.Data.CentralHolderUpstreams
{
    public sealed class CentralHolderUpstreamCommands : ICentralHolderUpstreamCommands
    {

        #region Sql's
        /// <summary>
        /// Only the store, job text and sync guid come from the caller. The date is stamped by the
        /// database server, and every notification, download and processing column starts as NULL.
        /// </summary>
        const string SqlInsertCentralHolderUpstream = @"
                    INSERT INTO [CentralHolderUpstream] ([StoreID], [Date], [Job], [NotifiedClient], [NotifiedClientDate], [Acknowledged], [AcknowledgedDate], [DownloadedByClient], [DownloadedByClientDate], [DownloadedByClientAcknowledged], [DownloadedByClientAcknowledgedDate], [ProcessedByClient], [ProcessedByClientDate], [SyncGuid])
                    VALUES (@StoreId, GETDATE(), @Job, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, @SyncGuid)";
        #endregion

        #region Insert

        async Task ICentralHolderUpstreamCommands.InsertNewJobAsync(IMeldadexTransactionContext context, int storeId,
            string compressedJob, Guid jobSyncGuid)
            => await context.Connection.ExecuteAsync(SqlInsertCentralHolderUpstream,
                    new { StoreId = storeId, Job = compressedJob, SyncGuid = jobSyncGuid }, context.Transaction);
        #endregion
    }
}
