/*
 * Processes worksheet style 320 item tax rows from Worksheet_ItemTax, joined to Item and, through
 * a left join, to ItemTax for the tax sync guid. OnGetUpdateHQDatabaseQuery builds one BEGIN…END
 * command. For each row, that command sets TaxID and SnapShotTaxID in ItemDynamic for the row's
 * item and store. When a tax sync guid is present, it also updates or inserts the matching
 * GlobalCatalog entry.
 */
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using System.Data.SqlClient;
using MELDADEX.Framework.Helpers;
using System.Data;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet320Processor : WorksheetProcessorBase<Worksheet320Model>
    {
        public override int WorksheetStyle { get { return 320; } }
        public override string TableName { get { return "Worksheet_ItemTax"; } }
        protected override string SelectQuery
        {
            get
            {
                // The LEFT JOIN keeps worksheet rows whose TaxID matches no ItemTax row, and
                // TaxSyncGuid is NULL for those rows.
                return @"
                            SELECT [Worksheet_ItemTax].*, [Item].[SyncGuid] AS ItemSyncGuid, [ItemTax].[SyncGuid] AS TaxSyncGuid
                            FROM   [Item], [Worksheet_ItemTax] WITH (NOLOCK)
                                LEFT JOIN [ItemTax] ON [Worksheet_ItemTax].[TaxID] = [ItemTax].[ID]
                            WHERE  [Worksheet_ItemTax].[ItemID] = [Item].[ID]";
            }
        }
        protected override List<SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<Worksheet320Model>> models, SqlConnection connection)
        {
            // No rows means no command, which avoids sending an empty BEGIN END block.
            if (models.Count == 0)
            {
                return new List<SqlCommand>();
            }
            // Every row's statements are concatenated into this one string and sent as a single
            // command.
            var queries = @"
                                BEGIN";
            foreach (var model in models.Select(o => o.Model))
            {
                // TaxID goes through SqlText, so a null TaxID writes '' into both columns.
                queries += $@"
                            UPDATE [ItemDynamic] SET 
                                   [TaxID] = '{SqlText(model.TaxID)}'
                                  ,[SnapShotTaxID] = '{SqlText(model.TaxID)}'
                            WHERE [ItemID] = {model.ItemID}
                            AND [StoreID] = {model.StoreID}";
                // Refreshes UpdatedOn when the store already has a GlobalCatalog entry for this
                // tax. Otherwise it inserts an active entry. A TaxID with no ItemTax row has no
                // tax to mark.
                if (model.TaxSyncGuid != System.Guid.Empty)
                queries += $@"
                            IF EXISTS(SELECT * FROM [dbo].[GlobalCatalog] WHERE [SyncGuid]=N'{SqlText(model.TaxSyncGuid)}' AND [StoreId]={model.StoreID} AND [TableName]='Tax')
                                UPDATE [dbo].[GlobalCatalog] SET [UpdatedOn]=GETDATE() WHERE [SyncGuid]=N'{SqlText(model.TaxSyncGuid)}' AND [StoreId]={model.StoreID} AND [TableName]='Tax'
                            ELSE
                                INSERT INTO [dbo].[GlobalCatalog] ([SyncGuid], [StoreId], [TableName], [CreatedOn], [IsActive]) VALUES (N'{SqlText(model.TaxSyncGuid)}', {model.StoreID}, 'Tax', GETDATE(), 1 )";
            }
            queries += @"
                            END ";
            return new List<SqlCommand> { new SqlCommand(queries) };
        }

        /// <summary>
        /// This helper doubles single quotes for use inside a quoted literal. It returns null for
        /// null, which interpolation renders as empty.
        /// </summary>
        private static string SqlText(object value)
        {
            return value?.ToString().Replace("'", "''");
        }
    }
}
