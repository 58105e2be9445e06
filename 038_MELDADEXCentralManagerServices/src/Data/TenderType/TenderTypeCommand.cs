/*
 * Writes tender types to the Tender table and their denominations to TenderDenominations, and
 * queues a matching insert, update or delete job with the distributed data operation manager for
 * each change. Insert runs one INSERT, reads back the identity, and stamps each denomination with
 * the new tender ID and a fresh SyncGuid before it queues the job. Update loads the stored row,
 * compares it with the incoming model and writes only the columns that changed. Denominations are
 * replaced as a whole set per tender. Every statement runs on the caller's connection and
 * transaction.
 */
using Dapper;
using Newtonsoft.Json;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Framework;
using MELDADEX.Framework.SQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.TenderType
{
    public class TenderTypeCommand : ITenderTypeCommand
    {
        readonly IPartialUpdateManager _partialUpdate;
        readonly IDistributedDataOperationManager _jobs;
        readonly ITenderTypeQueries _tenderTypeQueries;

        public TenderTypeCommand(IDistributedDataOperationManager jobs, ITenderTypeQueries tenderTypeQueries, IPartialUpdateManager partialUpate)
        {
            _jobs = jobs;
            _tenderTypeQueries = tenderTypeQueries;
            _partialUpdate = partialUpate;
        }

        /// <summary>
        /// Loads the stored row so that UpdateTenderTypeAsync can compare it field by field with
        /// the incoming model.
        /// </summary>
        private const string sqlSelectTenderTypeRecById = "Select * from Tender where ID=@ID";

        private const string SqlInsertTenderTypes = @"INSERT INTO Tender (HQID, PreventOverTendering, VerificationType, VerifyViaEDC, Description, AdditionalDetailType, 
            PrinterValidation, ValidationLine1, ValidationLine2, ValidationLine3, GLAccount,ScanCode, RoundToValue, Code, MaximumAmount, DoNotPopCashDrawer, 
            CurrencyID, DisplayOrder, ValidationMask, SignatureRequired,AllowMultipleEntries, DebitSurcharge, SupportCashBack, CashBackLimit, CashBackFee, 
            Inactive,SyncGuid)VALUES(@HQID, @PreventOverTendering, @VerificationType, @VerifyViaEDC, @Description, @AdditionalDetailType, @PrinterValidation, @ValidationLine1, 
            @ValidationLine2, @ValidationLine3,@GLAccount, @ScanCode, @RoundToValue, @Code, @MaximumAmount, @DoNotPopCashDrawer, @CurrencyID, @DisplayOrder, 
            @ValidationMask, @SignatureRequired,@AllowMultipleEntries, @DebitSurcharge, @SupportCashBack, @CashBackLimit, @CashBackFee, @Inactive,@SyncGuid);SELECT @@IDENTITY";

        /// <summary>
        /// {UPDATED_FIELDS} is replaced at run time by assignments for the changed columns only.
        /// </summary>
        private const string SqlUpdateTenderTypes = @"UPDATE Tender SET {UPDATED_FIELDS} WHERE ID = @ID";

        private const string SqlInsertTenderDenomination = @"INSERT INTO TenderDenominations(TenderID, Description, Value,SyncGuid) VALUES
                (@TenderID, @Description, @Value,@SyncGuid);SELECT @@IDENTITY";

        private const string SqlUpdateTenderDenomination = @"UPDATE TenderDenominations SET TenderID = @TenderID, Description = @Description, Value = @Value WHERE (ID = @ID)";

        /// <summary>
        /// Removes every denomination of the tender, with no per-row condition.
        /// </summary>
        private const string SqlDeleteTenderDenomination = @"DELETE TenderDenominations WHERE TenderID = @TenderID";

        async Task<TenderModel> ITenderTypeCommand.InsertTenderTypeAsync(IMeldadexTransactionContext context, TenderModel tenderType)
        {
            var ret = await context.Connection.QueryAsync<int>(SqlInsertTenderTypes, tenderType, context.Transaction);

            // FirstOrDefault gives 0 if the statement returned no row.
            tenderType.ID = ret.FirstOrDefault();

            // In this method the denominations only receive TenderID and a new SyncGuid; no
            // TenderDenominations row is written here.
            if (tenderType.tenderDenomination != null && tenderType.tenderDenomination.Any())
            {
                foreach (var item in tenderType.tenderDenomination)
                {
                    item.TenderID = tenderType.ID;
                    item.SyncGuid = SyncGuidGenerator.GenerateSyncGuid();
                }
            }

            var foreignKeys = await GetForeignKeysAsync(context, tenderType);
            await _jobs.InsertSynchronizableEntityAsyncV2(context, tenderType, Destination.None, tableName: "Tender");

            return tenderType;
        }

        /// <summary>
        /// Maps the property name CurrencyID to the SyncGuid of the referenced Currency row. The
        /// comparer ignores case, so lookups by "currencyid" also match.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, TenderModel tenderType)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict[nameof(tenderType.CurrencyID)] = await _tenderTypeQueries.GetSyncGuidAsync(context, "Currency", tenderType.CurrencyID);
            return dict;
        }

        async Task ITenderTypeCommand.UpdateTenderTypeAsync(IMeldadexTransactionContext context, TenderModel tenderType)
        {
            // If no Tender row has this ID, the method returns without writing to the table or
            // queueing a job.
            var itemEntry = await context.Connection.QueryFirstOrDefaultAsync<TenderModel>(sqlSelectTenderTypeRecById, new { ID = tenderType.ID }, context.Transaction);

            if (itemEntry == null)
                return ;


            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(itemEntry, tenderType);
            // tenderDenomination is a collection on the model, not a Tender column. Removing it
            // keeps it out of the generated SET clause and out of the changed-field list passed to
            // the job.
            changedFields.Remove("tenderDenomination");
            if (changedFields.Count > 0)
            {
                // The SET values come from tenderType's properties, bound by name, with @ID in the
                // WHERE clause.
                await context.Connection.ExecuteAsync(SqlUpdateTenderTypes.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()) , tenderType, context.Transaction);
            }

            if (tenderType.tenderDenomination != null && tenderType.tenderDenomination.Any())
            {
                foreach (var item in tenderType.tenderDenomination)
                {
                    item.TenderID = tenderType.ID;

                    // Denominations that already have a SyncGuid keep it, and only new ones
                    // (Guid.Empty) get one generated. This keeps their identity stable across
                    // updates.
                    if (item.SyncGuid == Guid.Empty)
                        item.SyncGuid = SyncGuidGenerator.GenerateSyncGuid();
                }
            }

            var foreignKeys = await GetForeignKeysAsync(context, tenderType);
            // The update job is queued even when no column changed, and it carries the changed
            // getters and the currency foreign key.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, tenderType, Destination.None, foreignKeys, -1, changedFields, "Tender");
            
        }

        /// <summary>
        /// Replaces the tender's whole denomination set. It deletes all rows for ID, queues a
        /// delete per incoming denomination and per old one missing from it, inserts the incoming
        /// list in one statement, then queues an insert for each.
        /// </summary>
        async Task ITenderTypeCommand.UpdateTenderDenominationAsync(IMeldadexTransactionContext context, IEnumerable<TenderDenominationsModel> denominations, int ID, IEnumerable<int> stores)
        {

            // Each Stores is a delegate that returns the stores argument. It is evaluated whenever
            // it is called, not copied into a list at this point.
            foreach (var item in denominations) item.Stores = () => stores;

            // The old SyncGuids are read before the delete; once the rows are gone they could no
            // longer be found to queue deletions for them.
            var oldDenominations = (await context.Connection.QueryAsync<Guid>("SELECT [SyncGuid] FROM [TenderDenominations] WHERE [TenderID] = @TenderID", new { TenderID = ID }, context.Transaction)).ToList();


            await context.Connection.ExecuteAsync(SqlDeleteTenderDenomination, new { TenderID = ID }, context.Transaction);

            foreach (var item in denominations)
            {
                // The delete is queued by each incoming denomination ahead of the matching insert
                // below; old rows missing from the incoming list queue their own delete after.
                await _jobs.DeleteSynchronizableEntityAsyncV2(context, item, Destination.None, tableName: "TenderDenominations");
            }

            // Example: old {A, B} and incoming {B, C} queue one extra delete, for A only. B and C
            // already got their deletes in the loop above.
            foreach (var oldGuid in oldDenominations.Where(g => !denominations.Any(d => d.SyncGuid == g)))
            {
                await _jobs.DeleteSynchronizableEntityAsyncV2(context, new TenderDenominationsModel { TenderID = ID, SyncGuid = oldGuid, Stores = () => stores }, Destination.None, tableName: "TenderDenominations");
            }

            // With an empty list no INSERT runs, and the tender is left with no denominations.
            if (denominations != null && denominations.Any())
            {
                // Description is bound as a parameter named Description0, Description1 and so on.
                // TenderID, Value and SyncGuid are written as literals, so two items give
                // "(5,@Description0,...),(5,@Description1,...)". TenderID comes from each item,
                // not from the ID argument, so callers must set it.
                var parameters = new DynamicParameters();
                var query = "INSERT INTO [TenderDenominations] (TenderID, Description, Value, SyncGuid) VALUES ";
                 query += String.Join(",", 
                            denominations.Select((a, i) =>
                            {
                                parameters.Add("Description" + i, a.Description);
                                return $"({a.TenderID},@Description{i},{DecimalHelper.ToSQLString(a.Value)},'{a.SyncGuid}')";
                            }));

                await context.Connection.ExecuteAsync(query, parameters, context.Transaction);
            }

            // Insert jobs are queued only after the rows exist, following the deletes queued
            // above.
            foreach (var item in denominations)
            {
                await _jobs.InsertSynchronizableEntityAsyncV2(context, item, Destination.None, tableName: "TenderDenominations");
            }
        }
        /// <summary>
        /// Exposes the job manager to derived classes.
        /// </summary>
        protected IDistributedDataOperationManager DistributedDataOperationManager => _jobs;
    }
}
