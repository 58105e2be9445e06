/*
 * Writes POA_Charge rows through the caller's connection and transaction, and passes each insert
 * or update to the distributed data operation manager for synchronization. Both paths stamp
 * LastUpdated and look up the tax group's sync GUID as a foreign key before recording the change.
 * Deletes only remove the row.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Dapper;
    using Extensions;
    using Models.Item;
    using MELDADEX.Communication.Core.Models;
    using Central.Manager.Interfaces;
    using Central.Manager.Interfaces.Data;

    public sealed class ChargesCommands : IChargesCommands
    {
        private readonly IDistributedDataOperationManager _jobs;
        private const string sqlInsertCharges = @"INSERT INTO POA_Charge (Code,ExtCode,Description,ExtendedDescription,TaxGroupID,Priority,Assignment,Inactive,SyncGuid)
                    VALUES (@Code,@ExtCode,@Description,@ExtendedDescription,@TaxGroupID,@Priority,@Assignment,@Inactive,@SyncGuid);SELECT @@IDENTITY";

        /// <summary>
        /// SyncGuid is not in the SET list, so an update keeps the row's existing sync GUID
        /// whatever the model carries.
        /// </summary>
        private const string sqlUpdateCharges = @"UPDATE POA_Charge SET Code = @Code,ExtCode = @ExtCode,Description = @Description,ExtendedDescription = @ExtendedDescription,
			        TaxGroupID = @TaxGroupID,Priority = @Priority,Assignment = @Assignment,Inactive = @Inactive where (ID = @ID)";

        private const string SqlDeleteCharges = @"Delete FROM POA_Charge WHERE (ID = @ID)";

        private IItemTaxesQueries _itemTaxesQueries;

        public ChargesCommands(IDistributedDataOperationManager jobs, IItemTaxesQueries itemTaxesQueries)
        {
            _jobs = jobs;
            _itemTaxesQueries = itemTaxesQueries;
        }

        Task IChargesCommands.DeleteChargesAsync(IMeldadexTransactionContext context, int chargesId)
        {
            // No synchronization job is recorded here, unlike in insert and update.
            return context.Connection.ExecuteAsync(SqlDeleteCharges, new { ID = chargesId }, context.Transaction);
        }

        async Task IChargesCommands.UpdateChargesAsync(IMeldadexTransactionContext context, ChargesModel charges)
        {
            await context.Connection.ExecuteAsync(sqlUpdateCharges, charges, context.Transaction);

            // LastUpdated is not a column in the UPDATE statement, so this timestamp only reaches
            // the synchronization record.
            charges.LastUpdated = DateTime.Now;
            var foreignKeys = await GetForeignKeysAsync(context, charges);
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, charges, Destination.None, foreignKeys, -1, tableName: "POA_Charge");
        }

        async Task<ChargesModel> IChargesCommands.InsertChargesAsync(IMeldadexTransactionContext context, ChargesModel charges)
        {
            // Dapper maps the single @@IDENTITY result to an int sequence.
            var id = await context.Connection.QueryAsync<int>(sqlInsertCharges, charges, context.Transaction);
            // If no row comes back, FirstOrDefault leaves the ID at 0.
            charges.ID = id.FirstOrDefault();

            charges.LastUpdated = DateTime.Now;
            var foreignKeys = await GetForeignKeysAsync(context, charges);
            // Must run after the ID is assigned, so the recorded entity carries the new row's key.
            await _jobs.InsertSynchronizableEntityAsyncV2(context, charges, Destination.None, foreignKeys, -1, "POA_Charge");

            return charges;
        }

        #region Foreign keys
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, ChargesModel charges)
        {
            // Holds one case-insensitive entry that maps "TaxGroupID" to the sync GUID of the
            // ItemTax row whose ID equals the charge's TaxGroupID.
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase) { { nameof(charges.TaxGroupID), await _itemTaxesQueries.GetSyncGuidAsync(context, "ItemTax", charges.TaxGroupID) }, };
            return dict;
        }

        #endregion
    }
}
