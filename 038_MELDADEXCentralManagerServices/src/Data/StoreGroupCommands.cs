/*
 * Manages store groups and their membership links inside a transaction context supplied by the
 * caller. A group is inserted first so that it has an ID, and InsertStoreGroupListAsync then uses
 * that ID to add or remove link rows in MELDADEX_StoreGroupStoreList according to each item's
 * Status flag. AssignStoreGroupListAsync and DeleteStoreGroupListAsync change one store-group pair
 * directly. All statements use context.Connection and context.Transaction, so they commit or roll
 * back together with the caller's other work.
 */
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System.Data.SqlClient;
using System;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class StoreGroupCommands : IStoreGroupCommands
    {
        private readonly IDistributedDataOperationManager _jobs;

        const string SqlInsertStoreGroup = @"INSERT INTO MELDADEX_StoreGroup (Description,Code,SyncGuid)VALUES (@Description ,@Code,@SyncGuid);SELECT @@IDENTITY";
        const string SqlInsertStoreGroupList = @"INSERT INTO MELDADEX_StoreGroupStoreList (SyncGuid,StoreGroupID,StoreID)VALUES (@SyncGuid,@StoreGroupID,@StoreID)";
        const string SqlUpdateStoreGroup = "UPDATE MELDADEX_StoreGroup SET Description = @Description,Code = @Code WHERE (ID = @ID)";
        const string SqlUpdateStoreGroupList = "UPDATE MELDADEX_StoreGroupStoreList SET SyncGuid=@SyncGuid,StoreGroupID=@StoreGroupID,StoreID=@StoreID WHERE (ID = @ID)";
        const string SqlDeleteStoreGroup = "DELETE MELDADEX_StoreGroup WHERE (ID = @ID)";
        /// <summary>
        /// A link row is identified by the pair of group ID and store ID, not by its own ID.
        /// </summary>
        const string SqlDeleteStoreGroupList = "DELETE MELDADEX_StoreGroupStoreList WHERE (StoreGroupID = @StoreGroupID and StoreID = @StoreID)";

        public StoreGroupCommands(IDistributedDataOperationManager jobs)
        {
            _jobs = jobs;
        }

        /// <summary>
        /// Only the group row is deleted. Its link rows in MELDADEX_StoreGroupStoreList are not
        /// touched here.
        /// </summary>
        public Task DeleteStoreGroupAsync(IMeldadexTransactionContext context, int StoreGroupId)
           => context.Connection.ExecuteAsync(SqlDeleteStoreGroup, new { ID = StoreGroupId }, transaction: context.Transaction);

        async Task<StoreGroupModel> IStoreGroupCommands.InsertStoreGroupAsync(IMeldadexTransactionContext context, StoreGroupModel storeGroup)
        {
            // If no row is returned, the ID is set to 0.
            var ids = await context.Connection.QueryAsync<int>(SqlInsertStoreGroup, storeGroup, transaction: context.Transaction);
            storeGroup.ID = ids.FirstOrDefault();            
            return storeGroup;
        }

        async Task IStoreGroupCommands.UpdateStoreGroupAsync(IMeldadexTransactionContext context, StoreGroupModel storeGroup)
        {
            await context.Connection.ExecuteAsync(SqlUpdateStoreGroup, storeGroup, transaction: context.Transaction);          
        }

        /// <summary>
        /// Reconciles the items in dsStoreGroup with the database and must run after the group has
        /// an ID. For group 5, an item with StoreGroupID 0, Status true and StoreID 3 becomes link
        /// (5,3). An item with StoreGroupID 5, Status false and StoreID 4 deletes link (5,4). An
        /// item with StoreGroupID 7 is left as it is, and so is an item with StoreGroupID 0 and
        /// Status false.
        /// </summary>
        async Task<StoreGroupModel> IStoreGroupCommands.InsertStoreGroupListAsync(IMeldadexTransactionContext context, StoreGroupModel storeGroup)
        {
            int rowIndex = 0;
            // If dsStoreGroup is null, the foreach throws a NullReferenceException.
            foreach (var item in storeGroup.dsStoreGroup)
            {
                if (item.StoreGroupID == 0)
                {
                    // Every unlinked item gets a new SyncGuid, even an item that is not inserted
                    // because its Status is false.
                    item.SyncGuid = Guid.NewGuid();
                    if(item.Status == true)
                    {
                        // Setting StoreGroupID on the item itself makes Dapper bind the new
                        // group's ID as @StoreGroupID, and it leaves the item marked as linked in
                        // the returned model.
                        item.StoreGroupID = storeGroup.ID;
                        await context.Connection.QueryAsync<int>(SqlInsertStoreGroupList, item, transaction: context.Transaction);                        
                    }                    
                }else if(item.StoreGroupID != 0 && storeGroup.ID == item.StoreGroupID && item.Status == false)
                {
                    var storeGroupID = item.StoreGroupID;
                    var storeId = item.StoreID;
                    await this.DeleteStoreGroupListAsync(context, storeGroupID, storeId);

                }
                rowIndex++;
            }
            // Returns the same instance that was passed in, with its items changed in place: new
            // SyncGuids and StoreGroupIDs on the rows that were inserted.
            return storeGroup;
        }

        /// <summary>
        /// Deletes every link row matching this group and store pair, so duplicate links are all
        /// removed.
        /// </summary>
        public Task DeleteStoreGroupListAsync(IMeldadexTransactionContext context, int StoreGroupID, int StoreID)
            => context.Connection.ExecuteAsync(SqlDeleteStoreGroupList, new { StoreGroupID = StoreGroupID, StoreID = StoreID }, transaction: context.Transaction);

        /// <summary>
        /// Inserts one link row with a new SyncGuid for each call.
        /// </summary>
        public Task AssignStoreGroupListAsync(IMeldadexTransactionContext context, int StoreGroupID, int StoreID)
            => context.Connection.ExecuteAsync(SqlInsertStoreGroupList, new { SyncGuid = Guid.NewGuid(), StoreGroupID = StoreGroupID, StoreID = StoreID }, transaction: context.Transaction);
    }
}
