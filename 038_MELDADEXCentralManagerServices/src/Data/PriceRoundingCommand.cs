/*
 * Inserts and partially updates PriceRounding rows inside a caller-supplied transaction context,
 * using Dapper on the context's connection. An insert sends the model's fields as parameters and
 * reads back the new identity, which is written into the model's ID. An update first loads the
 * stored row by ID. The injected partial-update manager compares the stored row with the incoming
 * model, and only the changed fields go into the SET clause.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class PriceRoundingCommand : IPriceRoundingCommand
    {
        private readonly IPartialUpdateManager _partialUpate;

        public PriceRoundingCommand(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate)
        {
            _partialUpate = partialUpate;
        }

        async Task<int> IPriceRoundingCommand.InsertPriceRoundingValues(IMeldadexTransactionContext context, PriceRoundingModel PriceRounding)
        {            
            try
            {
                // The insert SQL ends with SELECT @@IDENTITY, so the query yields one value.
                // Dapper reads it as the new key.
                var rows =
                (
                    await context.Connection.QueryAsync<int>
                    (
                        insertPriceRounding,
                        PriceRounding,
                        context.Transaction
                    ).ConfigureAwait(false)
                );
                // If the query yields no rows, FirstOrDefault gives 0, and that becomes the
                // model's ID.
                PriceRounding.ID = rows.FirstOrDefault();               
                return PriceRounding.ID;
            }
            catch (Exception)
            {                
                throw;
            }
        }

        async Task IPriceRoundingCommand.UpdatePriceRoundingValues(IMeldadexTransactionContext context, PriceRoundingModel PriceRounding)
        {
            var existingModel = await context.Connection.QueryFirstOrDefaultAsync<PriceRoundingModel>
            (
                       sqlSelectPriceRoundingById,
                       new { PriceRounding.ID },
                       context.Transaction
            ).ConfigureAwait(false);
            // No row with this ID means nothing to compare against, so the update quietly does
            // nothing.
            if (existingModel == null) return;
            var gettersOfChangedFields = _partialUpate.GetGettersOfTheChangedFields(existingModel, PriceRounding);
            // With no changed fields, no UPDATE statement is sent at all.
            if (gettersOfChangedFields.Count > 0)
            {
                // The {UPDATED_FIELDS} placeholder is replaced by the SET text that
                // GenerateUpdateSql builds from the changed getters. The whole model supplies the
                // parameters, including @ID for the WHERE clause.
                await context.Connection.ExecuteAsync
               (
                   sql: sqlUpdateIntoPriceRounding.Replace("{UPDATED_FIELDS}", gettersOfChangedFields.GenerateUpdateSql()),
                   param: PriceRounding,
                   transaction: context.Transaction
               ).ConfigureAwait(false);
            }           
        }

        const string sqlSelectPriceRoundingById = @"Select * from PriceRounding where ID=@ID";
        const string insertPriceRounding = @"INSERT INTO PriceRounding(PriceFrom,PriceTo,UseMultipleOfRule,MultipleOf,UseEndsInRule,EndsIn,SyncGuid)
        VALUES(@PriceFrom, @PriceTo, @UseMultipleOfRule, @MultipleOf, @UseEndsInRule, @EndsIn, @SyncGuid);SELECT @@IDENTITY";        
        const string sqlUpdateIntoPriceRounding = @"UPDATE PriceRounding SET {UPDATED_FIELDS} WHERE ID = @ID";
    }
}
