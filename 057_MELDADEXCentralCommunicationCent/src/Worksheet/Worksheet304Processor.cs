/*
 * Processes worksheet style 304 price rows from Worksheet_ItemPrice, joined to Item for the item
 * sync guid and stamped with the database's current time as LastUpdated. OnBuildJobs reads the
 * WS304DoesNotChangeCentralData option into NotUpdateItemPrice before the base class builds jobs.
 * OnGetUpdateHQDatabaseQuery then writes each row's price into ItemDynamic for its store, and also
 * into Item unless that flag is set. All of these statements go out as a single BEGIN…END command.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Configuration;
using MELDADEX.Central.Models.Configuration;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using System.Data.SqlClient;
using MELDADEX.Framework.Helpers;
using System.Data;
using MELDADEX.Central.Communication.Helpers;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet304Processor : WorksheetProcessorBase<Worksheet251Model>
    {
        public override int WorksheetStyle { get { return 304; } }
        public override string TableName { get { return "Worksheet_ItemPrice"; } }

        /// <summary>
        /// This flag is set from configuration on each OnBuildJobs call and read by the HQ update
        /// step, so OnBuildJobs has to run first.
        /// </summary>
        public bool NotUpdateItemPrice { get; set; }

        protected override string SelectQuery
        {
            get
            {
                return @"
                            SELECT [Worksheet_ItemPrice].*, [Item].[SyncGuid] AS ItemSyncGuid,
                            getdate() as [LastUpdated]
                            FROM  [Worksheet_ItemPrice], [Item] WITH (NOLOCK)
                            WHERE [Worksheet_ItemPrice].[ItemID] = [Item].[ID]";
            }
        }
        protected override Task<List<WorksheetModelExt<Worksheet251Model>>> OnBuildJobs(List<Worksheet251Model> models, SqlConnection connection)
        {
            // The async option read is run synchronously here, once per batch, before any job is
            // built.
            NotUpdateItemPrice = AsyncHelper.RunSync(() => CentralConfigurationHelper.GetOptionsValue(connection, CentralConfigurationOptions.WS304DoesNotChangeCentralData));
            return base.OnBuildJobs(models, connection);
        }
        protected override List<SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<Worksheet251Model>> models, SqlConnection connection)
        {
            // An empty list returns no command, because an empty BEGIN END block is not valid
            // T-SQL.
            if (models.Count == 0)
            {
                return new List<SqlCommand>();
            }
            var queries = @"
                                BEGIN";
            foreach (var model in models.Select(o => o.Model))
            {
                // When the option is set, the Item price and its LastUpdated value are left
                // unchanged, and only the store-level price is written.
                if (!NotUpdateItemPrice)
                {
                    queries += $@"
                            UPDATE  [Item] SET 
                                    [Price] = '{model.Price.ToSQLString()}'
                                    ,[LastUpdated]= '{model.LastUpdated.ToSQLString()}'
                            WHERE   [ID] = {model.ItemID};";
                }
                // Both Price and SnapShotPrice take the worksheet price, and only for the row's
                // ItemID and StoreID.
                queries += $@"
                            UPDATE  [ItemDynamic] SET 
                                    [Price] = '{model.Price.ToSQLString()}'
                                    ,[SnapShotPrice] = '{model.Price.ToSQLString()}'
                            WHERE   [ItemID] = {model.ItemID}
                                AND [StoreID] = {model.StoreID};";
            }
            queries += @"
                            END ";
            return new List<SqlCommand> { new SqlCommand(queries) };
        }
    }
}
