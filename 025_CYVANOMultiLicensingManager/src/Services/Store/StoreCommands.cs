/*
 * Writes rows of the Store table through Dapper, using the connection and transaction carried by
 * the caller's context. Insert, update and delete each run one parameterized statement. Insert and
 * update bind the parameter names to StoreModel properties; delete binds an anonymous object. The
 * class never opens, commits or rolls back anything itself, so whether a change persists depends
 * on the caller's transaction. Insert is the only path that stamps LastUpdated and reads back a
 * generated key.
 */
using MELDADEX.Central.Models;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.Store;
using CYVANO.MultiLicensingManager.Models;

namespace CYVANO.MultiLicensingManager.Services.Store
{
    public sealed class StoreCommands : IStoreCommands
    {
        #region [Fields]

        /// <summary>
        /// The trailing SELECT SCOPE_IDENTITY() returns the identity value generated by this insert
        /// in the same scope, which InsertStoreAsync reads as its single result.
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
           ,[SyncGuid])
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
           ,@SyncGuid)
            SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// SyncGuid is not in the SET list, so an update keeps the row's existing SyncGuid. The row
        /// is located by AutoID, so the model must carry a matching AutoID or nothing changes.
        /// </summary>
        private const string SqlUpdateStore = @"UPDATE [dbo].[Store]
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
WHERE (AutoID = @AutoID)";

        /// <summary>
        /// Rows are matched on AutoID, not on ID.
        /// </summary>
        private const string SqlDeleteStore = @"DELETE FROM Store WHERE (AutoID = @AutoID)";

        #endregion

        #region [Implement Listener Detail]

        Task IStoreCommands.DeleteStoreAsync(IMeldadexTransactionContext context,int storeId)
        {
            // The storeId argument is bound to @AutoID, so callers must pass the AutoID value.
            var args = new { AutoID = storeId };
            return context.Connection.ExecuteAsync(SqlDeleteStore, args, context.Transaction);
        }

        /// <summary>
        /// LastUpdated is written exactly as the model holds it; unlike insert, this method does
        /// not stamp the time.
        /// </summary>
        async Task IStoreCommands.UpdateStoreAsync(IMeldadexTransactionContext context, StoreModel store)   
        {
           await context.Connection.ExecuteAsync(SqlUpdateStore, store, context.Transaction);
        }

        async Task<StoreModel> IStoreCommands.InsertStoreAsync(IMeldadexTransactionContext context, StoreModel store)        
        {
            // Uses local server time, not UTC.
            store.LastUpdated = System.DateTime.Now;
            var rows = await context.Connection.QueryAsync<int>(SqlInsertStore, store, context.Transaction);
            // FirstOrDefault yields 0 if the query returns no row. The returned value overwrites
            // the ID that was bound as @ID in the insert.
            store.ID = rows.FirstOrDefault();
            return store;
        }

        #endregion
    }
}
