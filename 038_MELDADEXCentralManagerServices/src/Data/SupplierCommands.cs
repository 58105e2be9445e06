/*
 * Writes supplier records inside a transaction context supplied by the caller, and reports each
 * write to the distributed data operation manager so it can be synchronized. Every supplier has a
 * companion POA_Supplier row with the same ID. Inserts and updates handle both rows, and the POA
 * row is linked to its parent through a foreign-key map keyed "ID" that carries the supplier's
 * SyncGuid. Currency references are sent as sync GUIDs looked up through the miscellaneous
 * queries. Updates are partial: the stored row is read back and compared, and only the changed
 * columns are written and reported. All SQL runs on context.Connection with context.Transaction,
 * so commit and rollback stay with the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class SupplierCommands : ISupplierCommands
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IPartialUpdateManager _partialUpdates;

        /// <summary>
        /// Runs inside the update's transaction, so the comparison sees the current row, including
        /// changes made earlier in that same transaction.
        /// </summary>
        private const string sqlSelectSupplierByRecId = "Select * from Supplier where ID=@ID";

        private const string sqlUpdateSupplier = @"Update Supplier SET {UPDATED_FIELDS} WHERE ID = @ID";

        /// <summary>
        /// The trailing SELECT SCOPE_IDENTITY() returns the identity value generated by this
        /// insert, which InsertSupplierAsync reads back as the new supplier ID.
        /// </summary>
        private const string SqlInsertSupplier = @"
          INSERT INTO [dbo].[Supplier]
           ([Country]
           ,[HQID]
           ,[LastUpdated]
           ,[State]
           ,[SupplierName]
           ,[ContactName]
           ,[Address1]
           ,[Address2]
           ,[City]
           ,[Zip]
           ,[EmailAddress]
           ,[WebPageAddress]
           ,[Code]
           ,[AccountNumber]
           ,[TaxNumber]
           ,[CurrencyID]
           ,[PhoneNumber]
           ,[FaxNumber]
           ,[CustomText1]
           ,[CustomText2]
           ,[CustomText3]
           ,[CustomText4]
           ,[CustomText5]
           ,[CustomNumber1]
           ,[CustomNumber2]
           ,[CustomNumber3]
           ,[CustomNumber4]
           ,[CustomNumber5]
           ,[CustomDate1]
           ,[CustomDate2]
           ,[CustomDate3]
           ,[CustomDate4]
           ,[CustomDate5]
           ,[Notes]
           ,[Terms]
           ,SyncGuid)
     VALUES
           (@Country
           ,@HQID
           ,@LastUpdated
           ,@State
           ,@SupplierName
           ,@ContactName
           ,@Address1
           ,@Address2
           ,@City
           ,@Zip
           ,@EmailAddress
           ,@WebPageAddress
           ,@Code
           ,@AccountNumber
           ,@TaxNumber
           ,@CurrencyID
           ,@PhoneNumber
           ,@FaxNumber
           ,@CustomText1
           ,@CustomText2
           ,@CustomText3
           ,@CustomText4
           ,@CustomText5
           ,@CustomNumber1
           ,@CustomNumber2
           ,@CustomNumber3
           ,@CustomNumber4
           ,@CustomNumber5
           ,@CustomDate1
           ,@CustomDate2
           ,@CustomDate3
           ,@CustomDate4
           ,@CustomDate5
           ,@Notes
           ,@Terms
           ,@SyncGuid)
            SELECT SCOPE_IDENTITY()";

        private const string SqlDeleteSupplier = @"DELETE FROM Supplier WHERE (ID = @ID)";

        /// <summary>
        /// ID is not generated here; it must already hold the parent supplier's ID when this runs.
        /// </summary>
        private const string SqlInserPOASupplier = @"
INSERT INTO [dbo].[POA_Supplier]
           ([ID]
           ,[ExtCode]
           ,[GroupID]
           ,[TaxGroupID]
           ,[PurchaserID]
           ,[ShipViaID]
           ,[PayTermID]
           ,[MinOrderValue]
           ,[Inactive]
           ,[HQId]
           ,[SyncGuid])
     VALUES
           (@ID
           ,@ExtCode
           ,@GroupID
           ,@TaxGroupID
           ,@PurchaserID
           ,@ShipViaID
           ,@PayTermID
           ,@MinOrderValue
           ,@Inactive
           ,@HQId
           ,@SyncGuid)";

        private const string SqlUpdatePOASupplier = @"UPDATE [dbo].[POA_Supplier]
   SET [TaxGroupID] = @TaxGroupID
      ,[MinOrderValue] = @MinOrderValue   
 WHERE ID=@ID";


        /// <summary>
        /// Finds another supplier with the same code while ignoring the supplier being edited. For
        /// example, with ID 5 and code A1, a row with ID 7 and code A1 is found, but row 5 is
        /// skipped.
        /// </summary>
        private const string SqlCheckExistedCode = @"SELECT * FROM Supplier WHERE (Code = @Code AND (ID <> @ID))";

        public SupplierCommands(
            IDistributedDataOperationManager jobs,
            IMiscellaneousQueries miscQueries,
            IPartialUpdateManager partialUpdateManager)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _partialUpdates = partialUpdateManager;
        }

        /// <summary>
        /// Order matters here. The supplier row is inserted first so its new identity can be copied
        /// into the POA row, and each sync record is written only after its row exists. Returns the
        /// same instance with ID and POASupplier filled in.
        /// </summary>
        async Task<SupplierModel> ISupplierCommands.InsertSupplierAsync(IMeldadexTransactionContext context, SupplierModel supplier)
        {
            // Stamped before the insert so the stored row and the synchronized entity carry the
            // same time.
            supplier.LastUpdated = DateTime.Now;
            var r = await context.Connection.QueryAsync<int>(
              SqlInsertSupplier, supplier, context.Transaction);
            // FirstOrDefault gives 0 if the insert returned no identity value.
            supplier.ID = r.FirstOrDefault();
            // The currency foreign key is sent as the currency row's sync GUID rather than its
            // local ID.
            var forigenkeys = await GetForeignKeysAsync(context, supplier.CurrencyID);
            await _jobs.InsertSynchronizableEntityAsyncV2(context, supplier, Destination.None, forigenkeys);

            // insert to POA Supplier
            supplier.POASupplier.ID = supplier.ID;
            // The POA row takes the parent's ID and store delegate, and its external code is
            // always blank on insert.
            supplier.POASupplier.ExtCode = string.Empty;
            supplier.POASupplier.Stores = supplier.Stores;

            var poaSupDictionary = new Dictionary<string, Guid>();
            // The "ID" entry points the POA sync record at the parent supplier through its
            // SyncGuid.
            poaSupDictionary["ID"] = supplier.SyncGuid;

            await context.Connection.ExecuteAsync(SqlInserPOASupplier, supplier.POASupplier, context.Transaction);
            await _jobs.InsertSynchronizableEntityAsyncV2<POA_SupplierModel>(context, supplier.POASupplier, Destination.None, poaSupDictionary);

            return supplier;
        }

        /// <summary>
        /// Does nothing when no supplier row has the given ID. Otherwise the supplier is sent to
        /// sync even when no field changed, with an empty change list. The POA branch then either
        /// inserts or updates the companion row.
        /// </summary>
        async Task ISupplierCommands.UpdateSupplierAsync(IMeldadexTransactionContext context, SupplierModel supplier)
        {
            // Set before the comparison below, so the new timestamp is among the incoming values
            // compared against the stored row.
            supplier.LastUpdated = DateTime.Now;

            var dbSupplier = await context.Connection.QueryFirstOrDefaultAsync<SupplierModel>(sqlSelectSupplierByRecId, new { ID = supplier.ID }, context.Transaction);

            if (dbSupplier == null)
            {
                return;
            }

            // Compares stored and incoming values. The result drives both the SET list and the
            // change list sent with the sync update.
            var changedFields = _partialUpdates.GetGettersOfTheChangedFields(dbSupplier, supplier);

            if (changedFields.Count > 0)
            {
                // The SQL update runs only when at least one field differs.
                await context.Connection.ExecuteAsync(
                    sqlUpdateSupplier.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()), supplier, context.Transaction);
            }

            var forigenkeys = await GetForeignKeysAsync(context, supplier.CurrencyID);

            await _jobs.UpdateSynchronizableEntityAsyncV2(context, supplier, Destination.None, forigenkeys, -1, changedFields);

            // update to POA Supplier            
            if (supplier.POASupplier.ID == 0)
            {
                // A POA ID of 0 means no POA row exists yet; GetSupplierByIdAsync supplies a blank
                // POA model in that case. The row is then inserted the same way
                // InsertSupplierAsync does it.
                supplier.POASupplier.ID = supplier.ID;
                supplier.POASupplier.ExtCode = string.Empty;
                supplier.POASupplier.Stores = supplier.Stores;
                var poaSupDictionary = new Dictionary<string, Guid>();
                poaSupDictionary["ID"] = supplier.SyncGuid;
                await context.Connection.ExecuteAsync(SqlInserPOASupplier, supplier.POASupplier, context.Transaction);
                await _jobs.InsertSynchronizableEntityAsyncV2<POA_SupplierModel>(context, supplier.POASupplier, Destination.None, poaSupDictionary);
            }
            else
            {
                // Loaded by the POA model's own ID, before that ID is overwritten with the
                // supplier's ID below.
                var dbPOSSup = await context.Connection.QueryFirstOrDefaultAsync<POA_SupplierModel>("SELECT * FROM POA_SUPPLIER WHERE ID=@ID", new { ID = supplier.POASupplier.ID }, context.Transaction);

                if (dbPOSSup == null)
                {
                    // A missing POA row ends the method here, so the store-group step at the end
                    // does not run.
                    return;
                }

                var changedFieldsPOASupp = _partialUpdates.GetGettersOfTheChangedFields(dbPOSSup, supplier.POASupplier);
                // Set after the comparison and before the UPDATE, whose WHERE ID=@ID binds to this
                // value.
                supplier.POASupplier.ID = supplier.ID;
                if (changedFieldsPOASupp.Count > 0)
                {
                    await context.Connection.ExecuteAsync(
                        "UPDATE POA_SUPPLIER SET " + changedFieldsPOASupp.GenerateUpdateSql() + " WHERE ID=@ID", supplier.POASupplier, context.Transaction);
                }

                var pOASupFK = new Dictionary<string, Guid>();
                pOASupFK["ID"] = supplier.SyncGuid;
                supplier.POASupplier.Stores = supplier.Stores;
                // The POA sync update carries only its own changed fields, with the parent's
                // SyncGuid as its "ID" key.
                await _jobs.UpdateSynchronizableEntityAsyncV2(context, supplier.POASupplier, Destination.None, pOASupFK, -1, changedFieldsPOASupp);
            }

            // Stores is a delegate evaluated here; a null delegate passes null as the store list.
            IEnumerable<int> stores = supplier.Stores?.Invoke();
            var storegroupEntities = new List<Tuple<Guid, string>>();
            storegroupEntities.Add(new Tuple<Guid, string>(supplier.SyncGuid, "Supplier"));
            // The supplier is identified to the store-group step by its SyncGuid and the table
            // name Supplier, together with the store IDs, inside the same transaction.
            await DeactiveStoreGroup(storegroupEntities, stores, context.Transaction);
        }

        Task ISupplierCommands.DeleteSupplierAsync(IMeldadexTransactionContext context, int supplierId)
        {
            // Only the Supplier row is deleted by this method; no POA_Supplier row is deleted and
            // no sync job is written.
            return context.Connection.ExecuteAsync(SqlDeleteSupplier, new { ID = supplierId }, context.Transaction);
        }

        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, int currencyID)
        {
            // Keys are case-insensitive, so a lookup of currencyid finds the CurrencyID entry.
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);

            dict["CurrencyID"] = await _miscQueries.GetSyncGuidAsync(context, "Currency", currencyID);

            return dict;
        }

        private async Task DeactiveStoreGroup(List<Tuple<Guid, string>> entities, IEnumerable<int> storesInStoreGroup, SqlTransaction transaction = null)
        {
            await _jobs.DeactiveStoreGroup(entities, storesInStoreGroup, transaction);
        }

        async Task<object> ISupplierCommands.CheckExistedCode(IMeldadexTransactionContext context, int supplierId, string code)
        {
            // Returns the first conflicting row as a dynamic object, or null when no other
            // supplier uses the code.
            return await context.Connection.QueryFirstOrDefaultAsync(
                SqlCheckExistedCode, new { ID = supplierId, Code = code }, context.Transaction);
        }
    }
}
