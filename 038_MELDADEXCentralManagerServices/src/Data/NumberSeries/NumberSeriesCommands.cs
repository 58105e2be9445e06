/*
 * Inserts and partially updates RR_NumberSeries rows on the caller's transaction. An insert
 * returns the model with the database-generated ID. An update reads the stored row, asks the
 * partial update manager which fields differ, and writes only those columns. Neither operation
 * calls the distributed data operation manager or the miscellaneous queries it receives.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
namespace MELDADEX.Central.Manager.Services.Data.NumberSeries
{
    public sealed class NumberSeriesCommands : INumberSeriesCommands
    {
        private IDistributedDataOperationManager _jobs;
        private IMiscellaneousQueries _miscQueries;
        private readonly IPartialUpdateManager _partialUpdate;
        #region Construction

        public NumberSeriesCommands(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries, IPartialUpdateManager partialUpdate)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _partialUpdate = partialUpdate;
        }

        #endregion


        #region INumberSeries Commands Members
        async Task<NumberSeriesModel> INumberSeriesCommands.InsertNumberSericesAsync(
            IMeldadexTransactionContext context, NumberSeriesModel NumSerices)
        {
            // The batch ends with SELECT CAST(SCOPE_IDENTITY() AS int), so the one value returned
            // is the new ID, or 0 if none comes back. That ID is written into the model passed in.
            var ids = await context.Connection.QueryAsync<int>(SqlInsertNumSeries,
                                    NumSerices , context.Transaction);

            NumSerices.ID = ids.FirstOrDefault();
            return NumSerices;
        }

        async Task INumberSeriesCommands.UpdateNumberSericesAsync(
                IMeldadexTransactionContext context, NumberSeriesModel NumSerices)
        {
            var existingNumSeries = await context.Connection.QueryFirstOrDefaultAsync<NumberSeriesModel>(sqlSelectNumSerById,
                    new { ID = NumSerices.ID }, context.Transaction);

            // An unknown ID returns without writing anything.
            if (existingNumSeries == null)
                return;

            var changedFields = _partialUpdate
                .GetGettersOfTheChangedFields(existingNumSeries, NumSerices);

            // With no changed fields, no SQL runs. Otherwise {UPDATED_FIELDS} becomes the SET list
            // for just the changed columns, and the full model supplies @ID and the values.
            if (changedFields.Count > 0)
            {
                await context.Connection.ExecuteAsync(sqlUpdateNumSer
            .Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()),
                    NumSerices, context.Transaction);
            }
        }

        #endregion
        #region DB commands

        private const string sqlSelectNumSerById = "Select * from RR_NumberSeries where ID=@ID";

        private const string SqlInsertNumSeries =

            @"
                INSERT INTO [dbo].[RR_NumberSeries]
                ([Code], [Name], [Inactive],[Prefix], [NoOfDigit],[LastUsed],[SyncGuid])
            VALUES (@Code, @Name, @Inactive,@Prefix,@NoOfDigit,@LastUsed, @SyncGuid);
                SELECT CAST(SCOPE_IDENTITY() AS int)";


        const string sqlUpdateNumSer = "UPDATE RR_NumberSeries SET {UPDATED_FIELDS} WHERE ID = @ID";



        #endregion
    }
}
