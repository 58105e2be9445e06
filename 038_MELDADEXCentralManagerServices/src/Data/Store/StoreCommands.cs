/*
 * Writes Store rows inside a transaction context supplied by the caller. Insert and update then
 * queue a matching synchronization job through the distributed data operation manager, passing the
 * same context. Insert stamps LastUpdated, runs the insert, reads the new identity back into
 * AutoID, and only then queues the job. Update writes every listed column from the model before
 * queuing. Delete removes the row by AutoID and queues nothing. None of these methods opens,
 * commits or rolls back the transaction; that stays with the caller.
 */
namespace MELDADEX.Central.Manager.Services.Data.Store
{
    using Dapper;
    using Interfaces;
    using Interfaces.Data;
    using Models;
    using System.Linq;
    using System.Threading.Tasks;
    using MELDADEX.Communication.Core.Models;

    /// <summary>
    /// Provide store command methods.
    /// </summary>
    public sealed class StoreCommands : IStoreCommands
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// ID is inserted from the model, while AutoID is the identity column. The trailing SELECT
        /// reads the identity this insert made, which is taken as the new AutoID.
        /// </summary>
        private const string SqlInsertStore = @"
          INSERT INTO [dbo].[Store]
           ([ID]
           ,[Name]
           ,[StoreCode]
           ,[Region]
           ,[Address1]
           ,[Address2]
           ,[City]
           ,[Country]
           ,[FaxNumber]
           ,[PhoneNumber]
           ,[State]
           ,[Zip]         
           ,[LastUpdated]     
           ,[Inactive]
           ,[SyncGuid]
           ,[StoreKey])
     VALUES
           (@ID
           ,@Name
           ,@StoreCode
           ,@Region
           ,@Address1
           ,@Address2
           ,@City
           ,@Country
           ,@FaxNumber
           ,@PhoneNumber
           ,@State
           ,@Zip
           ,@LastUpdated
           ,@Inactive
           ,@SyncGuid
           ,@StoreKey)
            SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// Every listed column, ID included, is overwritten from the model for the row matched by
        /// AutoID. SyncGuid is not in the SET list, so the stored value stays.
        /// </summary>
        private const string SqlUpdateStore =
             @"UPDATE [dbo].[Store]
   SET [ID] = @ID
      ,[Name] = @Name
      ,[StoreCode] = @StoreCode
      ,[Region] = @Region
      ,[Address1] = @Address1
      ,[Address2] = @Address2
      ,[City] = @City
      ,[Country] = @Country
      ,[FaxNumber] = @FaxNumber
      ,[PhoneNumber] = @PhoneNumber
      ,[State] = @State
      ,[Zip] = @Zip
      ,[LastUpdated] = @LastUpdated
      ,[Inactive] = @Inactive
      ,[StoreKey] = @StoreKey
WHERE (AutoID = @AutoID)";

        /// <summary>
        /// Matches on the identity column AutoID, not on the ID column that inserts and updates
        /// write.
        /// </summary>
        private const string SqlDeleteStore = @"DELETE FROM Store WHERE (AutoID = @AutoID)";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobs"></param>
        /// <param name="miscQueries"></param>
        public StoreCommands(IDistributedDataOperationManager jobs,
            IMiscellaneousQueries miscQueries)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
        }

        Task IStoreCommands.DeleteStoreAsync(IMeldadexTransactionContext context, int storeId)
        {
            // The Dapper task is returned without awaiting. An AutoID with no row affects zero
            // rows and raises no error.
            return context.Connection.ExecuteAsync(
                SqlDeleteStore,
                new { AutoID = storeId },
                context.Transaction);
        }

        async Task IStoreCommands.UpdateStoreAsync(IMeldadexTransactionContext context, StoreModel store)
        {
            await context.Connection.ExecuteAsync(
                SqlUpdateStore,
                store,
                context.Transaction);

            // This line runs only after the update has completed, so an exception from the update
            // means no job is queued.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, store);
        }
        async Task<StoreModel> IStoreCommands.InsertStoreAsync(IMeldadexTransactionContext context, StoreModel store)
        {
            // Overwrites whatever the caller set with the server's local time before the model
            // becomes the parameter source, so @LastUpdated gets this value.
            store.LastUpdated = System.DateTime.Now;
            var r = await context.Connection.QueryAsync<int>(
                SqlInsertStore,
                store,
                context.Transaction);

            // FirstOrDefault yields 0 if the query returned no row.
            store.AutoID = r.FirstOrDefault();

            // Queued after AutoID is assigned, so the job sees the new identity on the model.
            await _jobs.InsertSynchronizableEntityAsyncV2(context, store);

            // Returns the same instance it was given, now carrying the stamped LastUpdated and the
            // new AutoID.
            return store;
        }
    }
}
