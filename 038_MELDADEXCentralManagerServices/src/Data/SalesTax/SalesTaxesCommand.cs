/*
 * Writes sales tax rows within a caller-supplied connection and transaction and registers each
 * write with the distributed data operation manager under the "Tax" table name. An insert runs the
 * INSERT and reads back the new identity in one batch. It stores that identity on the model before
 * the sync entry is created. An update compares the stored row with the incoming model and writes
 * only the changed columns. It then passes the same change set to the sync manager.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.SalesTax
{
    public class SalesTaxesCommand : ISalesTaxesCommand
    {
        /// <summary>
        /// Records inserts and updates for distribution in the caller's transaction.
        /// </summary>
        private readonly IDistributedDataOperationManager _jobs;
        /// <summary>
        /// Diffs the stored and incoming models to find the changed properties.
        /// </summary>
        private readonly IPartialUpdateManager _partialUpdate;

        const string sqlSelectSalesTaxRecById = "Select * from Tax where ID=@ID";

        const string sqlInsertIntoSalesTax = @"INSERT INTO TAX (FixedAmount,Description,Percentage,UsePartialDollar,ItemMaximum,IncludePreviousTax,Bracket00,
        Bracket01,Bracket02,Bracket03,Bracket04,Bracket05,Bracket06,Bracket07,Bracket08,Bracket09,Bracket10,Code,ItemMinimum,ApplyOverMinimum,Bracket11,Bracket12,
        Bracket13,Bracket14,Bracket15,Bracket16,Bracket17,Bracket18,Bracket19,Bracket20,Bracket21,Bracket22,Bracket23,Bracket24,Bracket25,Bracket26,Bracket27,
        Bracket28,Bracket29,Bracket30,BracketValue01,BracketValue02,BracketValue03,BracketValue04,BracketValue05,BracketValue06,BracketValue07,BracketValue08,
        BracketValue09,BracketValue10,BracketValue11,BracketValue12,BracketValue13,BracketValue14,BracketValue15,BracketValue16,BracketValue17,BracketValue18,
        BracketValue19,BracketValue20,BracketValue21,BracketValue22,BracketValue23,BracketValue24,BracketValue25,BracketValue26,BracketValue27,BracketValue28,
        BracketValue29,BracketValue30,SyncGuid)
        VALUES(@FixedAmount,@Description,@Percentage,@UsePartialDollar,@ItemMaximum,@IncludePreviousTax,@Bracket00,@Bracket01,@Bracket02,@Bracket03,@Bracket04,
        @Bracket05,@Bracket06,@Bracket07,@Bracket08,@Bracket09,@Bracket10,@Code,@ItemMinimum,@ApplyOverMinimum,@Bracket11,@Bracket12,@Bracket13,
        @Bracket14,@Bracket15,@Bracket16,@Bracket17,@Bracket18,@Bracket19,@Bracket20,@Bracket21,@Bracket22,@Bracket23,@Bracket24,@Bracket25,@Bracket26,@Bracket27,
        @Bracket28,@Bracket29,@Bracket30,@BracketValue01,@BracketValue02,@BracketValue03,@BracketValue04,@BracketValue05,@BracketValue06,@BracketValue07,@BracketValue08,
        @BracketValue09,@BracketValue10,@BracketValue11,@BracketValue12,@BracketValue13,@BracketValue14,@BracketValue15,@BracketValue16,@BracketValue17,@BracketValue18,
        @BracketValue19,@BracketValue20,@BracketValue21,@BracketValue22,@BracketValue23,@BracketValue24,@BracketValue25,@BracketValue26,@BracketValue27,@BracketValue28,
        @BracketValue29,@BracketValue30,@SyncGuid);SELECT @@IDENTITY";

        /// <summary>
        /// {UPDATED_FIELDS} is replaced at run time with a SET list built from the changed fields.
        /// </summary>
        const string sqlUpdateIntoSalesTax = "UPDATE TAX SET {UPDATED_FIELDS} WHERE ID = @ID";

        public SalesTaxesCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate)
        {
            _jobs = jobs;
            _partialUpdate = partialUpate;
        }

        async Task<SalesTaxModel> ISalesTaxesCommand.InsertSalesTaxAsync(IMeldadexTransactionContext context, SalesTaxModel salesTaxes)
        {
            // The identity value arrives as a one-row result set, which QueryAsync reads as an int
            // sequence.
            var id = await context.Connection.QueryAsync<int>(sqlInsertIntoSalesTax, salesTaxes, context.Transaction);
            // Mutates the caller's model; FirstOrDefault yields 0 if no row came back.
            salesTaxes.ID = id.FirstOrDefault();
            // Runs after the ID is set, so the sync record carries the new key.
            await _jobs.InsertSynchronizableEntityAsyncV2<SalesTaxModel>(context, salesTaxes, Destination.None, null, -1, "Tax");
            return salesTaxes;
        }

        async Task ISalesTaxesCommand.UpdateSalesTax(IMeldadexTransactionContext context, SalesTaxModel salesTaxes)
        {
            // Reads inside the same transaction, so the comparison sees this transaction's own
            // uncommitted changes.
            SalesTaxModel onDBsalesTaxes = await context.Connection.QueryFirstOrDefaultAsync<SalesTaxModel>(sqlSelectSalesTaxRecById, new { ID = salesTaxes.ID }, context.Transaction);
            // A missing row ends the call silently, with no UPDATE and no sync entry.
            if (onDBsalesTaxes == null)
            {
                return;
            }
            var changedFields = _partialUpdate.GetGettersOfTheChangedFields(onDBsalesTaxes, salesTaxes);
            if (changedFields.Count > 0)
            {
                // Values for the SET clause and @ID are bound from the incoming model's
                // properties.
                await context.Connection.ExecuteAsync(
                    sqlUpdateIntoSalesTax.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()), salesTaxes, context.Transaction
                    );
            }
            // Runs even when nothing changed, passing an empty change set.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, salesTaxes, Destination.None, null, -1, changedFields, "Tax");
        }

    }
}
