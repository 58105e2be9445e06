/*
 * Processes worksheet style 308 restock rows from Worksheet_ItemRestock, joined to Item for the
 * item sync guid. OnProcess reads the WS308UsesCurrentDataInCentralDatabase option and the store
 * ID before base processing runs, and SelectQuery depends on both values. With the option off,
 * ReorderPoint and RestockLevel come from the worksheet, and the HQ step copies them into
 * ItemDynamic. With it on, both values are read from ItemDynamic for the store being processed,
 * and no HQ commands are produced.
 */
using System;
using MELDADEX.Central.Communication.Configuration;
using MELDADEX.Central.Models.Configuration;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using System.Data.SqlClient;
using MELDADEX.Framework.Helpers;
using System.Data;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet308Processor : WorksheetProcessorBase<Worksheet308Model>
    {
        /// <summary>
        /// Holds the store passed to the last OnProcess call and is 0 until then.
        /// </summary>
        private int StoreID;
        public override int WorksheetStyle { get { return 308; } }
        public override string TableName { get { return "Worksheet_ItemRestock"; } }
        public bool UsesCurrentCentralData { get; set; }
        protected override string SelectQuery
        {
            get
            {
                // This branch takes ReorderPoint and RestockLevel from ItemDynamic for the
                // processed store, so the values sent are the ones the central database already
                // holds.
                if (UsesCurrentCentralData)
                {
                    return $@"
                            SELECT [{TableName}].[ID], [{TableName}].[WorksheetID], [{TableName}].[ItemID], [{TableName}].[DBTimeStamp], [{TableName}].[SyncGuid],
                            [ItemDynamic].[ReorderPoint], [ItemDynamic].[RestockLevel], [ItemDynamic].[StoreID] AS ItemStoreID, [Item].[SyncGuid] AS ItemSyncGuid,
                            getdate() as [LastUpdated]
                            FROM  [{TableName}] WITH (NOLOCK)
                            INNER JOIN [Item] ON [{TableName}].[ItemID] = [Item].[ID]
                            INNER JOIN [ItemDynamic] ON [{TableName}].[ItemID] = [ItemDynamic].[ItemID]
                            WHERE [ItemDynamic].[StoreID] = {StoreID}";
                }
                // The comma join with an equality WHERE drops rows whose ItemID has no Item row.
                return $@"
                            SELECT [{TableName}].*, [Item].[SyncGuid] AS ItemSyncGuid,
                            getdate() as [LastUpdated]
                            FROM  [{TableName}], [Item] WITH (NOLOCK)
                            WHERE [{TableName}].[ItemID] = [Item].[ID]";
            }
        }
        protected override async Task<bool> OnProcess(int storeID, SqlConnection connection)
        {
            UsesCurrentCentralData = AsyncHelper.RunSync(() => CentralConfigurationHelper.GetOptionsValue(connection, CentralConfigurationOptions.WS308UsesCurrentDataInCentralDatabase));
            // This is set before base.OnProcess so that SelectQuery filters on this store.
            StoreID = storeID;
            return await base.OnProcess(storeID, connection);
        }
        protected override List<SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<Worksheet308Model>> models, SqlConnection connection)
        {
            // When current central data is used, the values already came from ItemDynamic, so
            // writing them back is skipped.
            if (models.Count == 0 || UsesCurrentCentralData)
            {
                return new List<SqlCommand>();
            }
            var queries = @"
                                BEGIN";
            foreach (var model in models.Select(o => o.Model))
            {
                // Each value is written to both its live column and its SnapShot column.
                queries += $@"
                            UPDATE  [ItemDynamic] SET 
                                    [ReorderPoint] = '{model.ReorderPoint.ToSQLString()}'
                                    ,[SnapShotReorderPoint] = '{model.ReorderPoint.ToSQLString()}'
                                    ,[RestockLevel] = '{model.RestockLevel.ToSQLString()}'
                                    ,[SnapShotRestockLevel] = '{model.RestockLevel.ToSQLString()}'
                            WHERE   [ItemID] = {model.ItemID}
                                AND [StoreID] = {model.StoreID};";
            }
            queries += @"
                            END ";
            return new List<SqlCommand> { new SqlCommand(queries) };
        }
    }
}
