/*
 * Brings the GlobalCatalog entries for one record, identified by SyncGuid and table name, into
 * line with a list of store IDs, inside the caller's transaction. It builds one SQL batch with an
 * upsert for each listed store. The batch ends with a DELETE that removes entries for stores not
 * in the list, or every entry for the record when the list is null or empty. The SyncGuid and
 * store IDs are written into the SQL text; the table name and timestamps are passed as parameters.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups;
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class EntityStoreGroupsCommands : IEntityStoreGroupsCommands
    {
        /// <summary>
        /// primaryModelName is stored in the TableName column.
        /// </summary>
        async Task IEntityStoreGroupsCommands.InsertGlobalCatalogAsync(IMeldadexTransactionContext context, string primaryModelName, Guid currentRecGuid,
            IEnumerable<int> selectedStores)
        {
            await createGCEntry(context, primaryModelName, selectedStores, currentRecGuid);
        }

        private static async Task createGCEntry(IMeldadexTransactionContext context, String sourceTableName, IEnumerable<int> selectedStores, Guid syncGuid)
        {
            var queryBuilder = GetQueryUpdateGC(syncGuid, selectedStores);
            // Both timestamps come from separate DateTime.Now calls in local time, so they may
            // differ by a few ticks.
            await context.Connection.ExecuteAsync(queryBuilder.ToString(), new
            {
                updatedOn = DateTime.Now,
                createdOn = DateTime.Now,
                tableName = sourceTableName
            }, context.Transaction);
        }

        private static StringBuilder GetQueryUpdateGC(Guid syncGuid, IEnumerable<int> storeList)
        {
            var queryBuilder = new StringBuilder();
            // A null store list is treated as empty, so no upserts are built.
            foreach (var storeId in storeList ?? Enumerable.Empty<int>())
            {
                // An existing row only gets its UpdatedOn refreshed; its CreatedOn and IsActive
                // stay as they are. A missing row is inserted with IsActive 1.
                string sql = $@"BEGIN IF EXISTS(SELECT * FROM [dbo].[GlobalCatalog] WHERE [SyncGuid]=N'{syncGuid}' AND 
                [StoreId]={storeId} AND [TableName]=@tableName)
                UPDATE[dbo].[GlobalCatalog] SET[UpdatedOn]=@updatedOn WHERE[SyncGuid]=N'{syncGuid}' AND[StoreId]={storeId} AND[TableName]=@tableName
                ELSE
                INSERT INTO[dbo].[GlobalCatalog]
                ([SyncGuid]
                ,[StoreId]
                ,[TableName]
                ,[CreatedOn]
                ,[IsActive])
                VALUES
                (N'{syncGuid}',
                {storeId},
                @tableName,
                @createdOn, 
                1 )
                END;";
                queryBuilder.Append(sql);
                queryBuilder.AppendLine();
            }
            // With no stores, every entry for this SyncGuid and table is removed.
            if (storeList == null || storeList.Count() == 0)
            {
                queryBuilder.Append($@"DELETE FROM GLOBALCATALOG WHERE [SyncGuid]=N'{syncGuid}'
                AND[TableName] = @tableName");
                queryBuilder.AppendLine();
            }
            else
            {
                queryBuilder.AppendLine();
                // Aggregate joins the IDs with commas, so [3, 7] becomes "3,7". Aggregate with no
                // seed throws on an empty sequence, which this else branch never reaches.
                queryBuilder.Append($@"DELETE FROM GLOBALCATALOG WHERE [SyncGuid]=N'{syncGuid}'
                AND [TableName] = @tableName
                AND [StoreId] NOT IN ({storeList.Select(s => s.ToString()).ToArray().Aggregate((a, b) => $"{a},{b}")})");
            }
            return queryBuilder;
        }
    }
}
