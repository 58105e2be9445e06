/*
 * Writes Currency rows inside the caller's transaction context. Insert and update also queue a
 * synchronizable-entity job with Destination.None. Delete runs only its SQL.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class CurrencyCommands : ICurrencyCommands
    {
        /// <summary>
        /// The trailing SELECT returns the identity generated in this scope, which is read back as
        /// the new ID.
        /// </summary>
        private const string SqlInsertCurrency = @"INSERT INTO Currency (Description,Code,ExchangeRate,LocaleID, HQID, SyncGuid) 
                                                                 VALUES (@Description,@Code,@ExchangeRate,@LocaleID, @HQID, @SyncGuid);
SELECT CAST(SCOPE_IDENTITY() AS int)";

        /// <summary>
        /// SyncGuid is not in the SET list, so an update keeps the GUID given at insert time.
        /// </summary>
        private const string SqlUpdateCurrency = @"UPDATE Currency SET 
                                                   Description = @Description,
                                                   Code = @Code,
                                                   ExchangeRate = @ExchangeRate,
                                                   LocaleID = @LocaleID,
                                                   HQID = @HQID
                                                   WHERE ID=@ID";

        private const string SqlDeleteCurrency = "DELETE FROM Currency WHERE ID=@ID";

        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;

        public CurrencyCommands(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
        }

        async Task<CurrencyModel> ICurrencyCommands.InsertCurrencyAsync(IMeldadexTransactionContext context,
            CurrencyModel Currency)
        {
            // QueryAsync reads the SCOPE_IDENTITY value selected after the INSERT. FirstOrDefault
            // gives 0 if nothing came back.
            var result =
                await
                    context.Connection.QueryAsync<int>(SqlInsertCurrency, Currency, context.Transaction);
            // The ID is set before the sync job runs, so the job sees the database key.
            Currency.ID = result.FirstOrDefault();

            await
                _jobs.InsertSynchronizableEntityAsyncV2<CurrencyModel>(context, Currency,
                    Destination.None, null, -1, null);

            // Returns the same instance that was passed in, now carrying its ID.
            return Currency;
        }

        async Task ICurrencyCommands.UpdateCurrencyAsync(IMeldadexTransactionContext context, CurrencyModel Currency)
        {
            await context.Connection.ExecuteAsync(SqlUpdateCurrency, Currency, context.Transaction);

            await
                _jobs.UpdateSynchronizableEntityAsyncV2<CurrencyModel>(context, Currency,
                    Destination.None, null, -1, null);
        }

        Task ICurrencyCommands.DeleteCurrencyAsync(IMeldadexTransactionContext context, int CurrencyId)
        {
            // Returns Dapper's task directly. The affected-row count is not checked, so deleting
            // an unknown ID completes without error.
            return context.Connection.ExecuteAsync(SqlDeleteCurrency, new {ID = CurrencyId}, context.Transaction);
        }
    }
}
