/*
 * Processes worksheet style 303 rows from Worksheet_SupplierList, joined to SupplierList for the
 * item, supplier and sync guid. For each row, OnBuildJob loads or creates the POA_ITEM record for
 * the row's item and sets its TaxGroupID from the row's TaxRate. It queues a central update job
 * for that record next to the base jobs and keeps the record in poaItem.
 * OnGetUpdateHQDatabaseQuery later turns every kept record into an update-or-insert on POA_Item,
 * so it must run after the jobs for the same batch are built.
 */
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Framework;
using MELDADEX.Framework.Helpers;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.Central.Communication.Helpers;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet303Processor : WorksheetProcessorBase<Worksheet303Model>
    {
        public override int WorksheetStyle { get { return 303; } }
        public override string TableName { get { return "Worksheet_SupplierList"; } }

        /// <summary>
        /// This dictionary is shared between job building and the HQ update step, and maps each
        /// worksheet row to the POA_ITEM record built for it. Dictionary.Add throws if an equal row
        /// key is added twice before the next Clear.
        /// </summary>
        private readonly Dictionary<Worksheet303Model, POA_ItemModel> poaItem = new Dictionary<Worksheet303Model, POA_ItemModel>();

        protected override string SelectQuery
        {
            get
            {
                // The inner join drops worksheet rows whose SupplierListID matches no SupplierList
                // row. The SupplierList SyncGuid is aliased to keep it apart from any same-named
                // column returned by the star.
                return @"
                            SELECT [SupplierList].[ItemID],[SupplierList].[SupplierID], [Worksheet_SupplierList].*, [SupplierList].[SyncGuid] AS [SupplierListSyncGuid]
                            FROM [Worksheet_SupplierList] WITH (NOLOCK) INNER JOIN [SupplierList] ON [SupplierList].[Id] = [Worksheet_SupplierList].[SupplierListID]";
            }
        }


        protected override Task<List<WorksheetModelExt<Worksheet303Model>>> OnBuildJobs(List<Worksheet303Model> models, SqlConnection connection) 
        {
            // Entries from an earlier batch would otherwise be written again by the HQ step, and
            // they could collide with Add.
            poaItem.Clear();
            return base.OnBuildJobs(models, connection);
        }

        protected override async Task<BusinessObject> OnBuildJob(Worksheet303Model model, SqlConnection connection, WorkSheetJobGenerator generator)
        {
            // load item from central database in order to get SyncGuid of item
            var poa = (await connection.Map<POA_ItemModel>($"SELECT TOP(1) * FROM POA_ITEM WITH (NOLOCK) WHERE ID={model.ItemID}")).FirstOrDefault();
            // If no POA_ITEM row exists, a new record is built with the item ID, a fresh sync
            // guid, the current local time and an empty ExtCode. Its other fields keep their
            // defaults, and the HQ step will INSERT it.
            if (poa is null)
                poa = new POA_ItemModel()
                {
                    ID = model.ItemID,
                    SyncGuid = SyncGuidHelpers.GenerateSyncGuid(0),
                    LastUpdated = System.DateTime.Now,
                    ExtCode = string.Empty
                };

            // TaxRate overrides TaxGroupID on both loaded and new records before the record is
            // queued and stored.
            poa.TaxGroupID = model.TaxRate;

            poaItem.Add(model, poa);
            // The POA jobs are appended after the base jobs, so they come last in
            // businessObject.Jobs.
            var jobPoa = generator.GenerateJob(RuleFile, JobOperation.Update, Destination.Central, poa);
            var businessObject = await base.OnBuildJob(model, connection, generator);
            // The null-conditional comparison is false when jobPoa or its Jobs list is null, so
            // nothing is appended in that case.
            if (jobPoa?.Jobs?.Count > 0)
                businessObject.Jobs.AddRange(jobPoa.Jobs);
            return businessObject;
        }


        protected override List<SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<Worksheet303Model>> models, SqlConnection connection)
        {
            var result = base.OnGetUpdateHQDatabaseQuery(models, connection);

            var query = string.Empty;
            // This loop iterates poaItem rather than models, so it writes exactly the records
            // collected by OnBuildJob. The UPDATE leaves the stored SyncGuid alone, while the
            // INSERT writes the record's SyncGuid.
            foreach (var poa in poaItem)
                query += $@"
                            IF EXISTS(SELECT TOP(1) * FROM POA_ITEM WITH (NOLOCK)  WHERE ID={poa.Key.ItemID})
                                UPDATE [POA_Item] SET
                                    [LastUpdated] = '{poa.Value.LastUpdated.ToSQLString()}'
                                    ,[ExtCode] = '{poa.Value.ExtCode?.Replace("'", "''")}'
                                    ,[ChildReorder] = '{SqlText(poa.Value.ChildReorder)}'
                                    ,[PurchaseUOM] = '{SqlText(poa.Value.PurchaseUOM)}'
                                    ,[PurchQtyUOM1] = '{SqlText(poa.Value.PurchQtyUOM1)}'
                                    ,[PurchQtyUOM2] = '{SqlText(poa.Value.PurchQtyUOM2)}'
                                    ,[PurchQtyUOM3] = '{SqlText(poa.Value.PurchQtyUOM3)}'
                                    ,[HQId] = '{SqlText(poa.Value.HQId)}'
                                    ,[TaxGroupID] = '{SqlText(poa.Value.TaxGroupID)}'
                                    ,[UnitOfMeasure] = '{SqlText(poa.Value.UnitOfMeasure)}'
                                    ,[PurchUOMID1] = '{SqlText(poa.Value.PurchUOMID1)}'
                                    ,[PurchUOMID2] = '{SqlText(poa.Value.PurchUOMID2)}'
                                    ,[PurchUOMID3] = '{SqlText(poa.Value.PurchUOMID3)}'
                                    ,[ID] =  '{SqlText(poa.Value.ID)}'
                                WHERE ID={poa.Key.ItemID}
                            ELSE
                                INSERT INTO [POA_Item] ([LastUpdated], [ExtCode], [ChildReorder], [PurchaseUOM], [PurchQtyUOM1], [PurchQtyUOM2], [PurchQtyUOM3], [HQId], [SyncGuid], [TaxGroupID], [UnitOfMeasure], [PurchUOMID1], [PurchUOMID2], [PurchUOMID3], [ID]) 
                                    VALUES ('{poa.Value.LastUpdated.ToSQLString()}'
                                    , '{poa.Value.ExtCode?.Replace("'", "''")}'
                                    , '{SqlText(poa.Value.ChildReorder)}'
                                    , '{SqlText(poa.Value.PurchaseUOM)}'
                                    , '{SqlText(poa.Value.PurchQtyUOM1)}'
                                    , '{SqlText(poa.Value.PurchQtyUOM2)}'
                                    , '{SqlText(poa.Value.PurchQtyUOM3)}'
                                    , '{SqlText(poa.Value.HQId)}'
                                    , '{SqlText(poa.Value.SyncGuid)}'
                                    , '{SqlText(poa.Value.TaxGroupID)}'
                                    , '{SqlText(poa.Value.UnitOfMeasure)}'
                                    , '{SqlText(poa.Value.PurchUOMID1)}'
                                    , '{SqlText(poa.Value.PurchUOMID2)}'
                                    , '{SqlText(poa.Value.PurchUOMID3)}'
                                    ,'{SqlText(poa.Value.ID)}')";
            // When poaItem is empty, the string stays empty and only the base commands are
            // returned.
            if (!string.IsNullOrEmpty(query))
                result.Add(new SqlCommand(query));
            return result;

        }

        /// <summary>
        /// This helper doubles single quotes so the value fits inside a quoted literal, turning
        /// it's into it''s. Null returns null, which interpolation renders as nothing, so the
        /// column receives ''.
        /// </summary>
        private static string SqlText(object value)
        {
            return value?.ToString().Replace("'", "''");
        }

    }
}
